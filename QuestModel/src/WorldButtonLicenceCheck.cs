/*
 * Opens a module's world-map popup if the licence permits it, and otherwise shows the activation
 * popup with that module number.
 */
using UnityEngine;
using System.Collections.Generic;

public class WorldButtonLicenceCheck : MonoBehaviour
{
    public List<GameObject> WorldPopups;

    public void CheckLicenceAndOpenModule(int moduleNumber)
    {
        AlvaLor.Singleton<GeneralAudio>.instance.PlayButtonPop();

        // -1 stands for the whole module and meets every level limit in AllowOpenModuleOrLevel.
        if (AlvaLor.Singleton<LicenceManager>.instance.AllowOpenModuleOrLevel(moduleNumber, -1))
        {
            OpenModule(moduleNumber, 1);
        }
        else
        {
            AlvaLor.Singleton<LicenceManager>.instance.ShowActivationPopup("WorldButton", moduleNumber, -1);
        }
    }

    public void OpenModule(int moduleNumber, int popupNumber)
    {
        AlvaLor.Singleton<BackgroundAudio>.instance.ChangeBackgroundAudio(moduleNumber);

        // WorldPopups holds each module's first popup, indexed from module 1. Popups 2 and 3 are
        // the next one and two siblings under the same parent, so module 2, popup 3 opens the
        // sibling two places after WorldPopups[1].
        if (popupNumber == 1)
        {
            WorldPopups[moduleNumber - 1].SetActive(true);
        }
        else if (popupNumber == 2)
        {
            int idx = WorldPopups[moduleNumber - 1].transform.GetSiblingIndex();
            GameObject second = WorldPopups[moduleNumber - 1].transform.parent.GetChild(idx + 1).gameObject;
            second.SetActive(true);
        }
        else if (popupNumber == 3)
        {
            int idx = WorldPopups[moduleNumber - 1].transform.GetSiblingIndex();
            GameObject second = WorldPopups[moduleNumber - 1].transform.parent.GetChild(idx + 2).gameObject;
            second.SetActive(true);
        }
    }
}

/*
 * Helpers shared by the screens: getting the cloud service from the ServiceContainer singleton,
 * showing message boxes, and a counted screen lock. A message box is either awaited inside a
 * coroutine or shown without waiting. The lock counts, so nested operations keep the blocking
 * overlay up until the last one ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DojoCloudAbstractScreen : MonoBehaviour
{
    [Header("GUI- message box references")]
    public Transform messageBoxLayer = null;
    public GameObject guiScreenLock = null;
    public MessageBox messageBoxPrefab = null;

    protected int screenLocks = 0;
    protected MessageBox.MessageBoxButton messageBoxResult;



    protected DojoCloudService GetDojoCloudService()
    {
        return AlvaLor.Singleton<ServiceContainer>.instance.GetDojoCloudService();
    }


    /// <summary>
    /// A coroutine can't return a value, so the chosen button is left in messageBoxResult for the
    /// caller to read after yielding this. Reading Value is safe because WaitUntilResult ends only
    /// once a result is set.
    /// </summary>
    protected IEnumerator WaitMessageBox(string title, string message, MessageBox.MessageBoxButtons buttons, float delay = 0)
    {
        yield return new WaitForSeconds(delay);

        // create message box prefab
        MessageBox messageBox = Instantiate(messageBoxPrefab.gameObject, messageBoxLayer).GetComponent<MessageBox>();
        messageBox.Show(title, message, buttons);

        // wait until it's result
        yield return messageBox.WaitUntilResult();
        messageBoxResult = messageBox.GetResult().Value;

        Destroy(messageBox.gameObject);
    }

    /// <summary>
    /// This box isn't awaited: the caller gets it back to subscribe to its events, and it destroys
    /// its own GameObject when hidden.
    /// </summary>
    protected MessageBox DisplayMessageBox(string title, string message, MessageBox.MessageBoxButtons buttons)
    {
        // create message box prefab
        GameObject msgBoxGO = Instantiate(messageBoxPrefab.gameObject, messageBoxLayer);
        MessageBox msgBox = msgBoxGO.GetComponent<MessageBox>();
        msgBox.Show(title, message, buttons);
        msgBox.onHide.AddListener(() => {
            Destroy(msgBoxGO);
        });

        return msgBox;
    }

    protected void LockScreen()
    {
        screenLocks++;
        guiScreenLock.SetActive(true);
    }

    /// <summary>
    /// Clamped at 0 so extra unlocks can't go negative. For example, two locks and one unlock leave
    /// screenLocks at 1 and the overlay shown.
    /// </summary>
    protected void UnlockScreen()
    {
        screenLocks = Mathf.Max(screenLocks - 1, 0);
        if(screenLocks == 0)
        {
            guiScreenLock.SetActive(false);
        }
    }
}

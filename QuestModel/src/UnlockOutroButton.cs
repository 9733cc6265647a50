/*
 * Makes the button clickable only when the module numbered by the module count, the last one, is
 * finished; the check runs once, in Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnlockOutroButton : MonoBehaviour
{
    void Awake()
    {

        if (ResultsManager.instance.IsModuleFinished(ResultsManager.instance.LevelCountInModules.Length))
        {
            GetComponent<Button>().interactable = true;
        }
        else
        {
            GetComponent<Button>().interactable = false;
        }
    }
}

/*
 * Manages the row of licence code boxes: each box takes up to four characters, focus jumps forward
 * when a box fills and back when it empties. The activate button becomes interactable only when
 * every box holds four characters and the delay manager is not locked. ActivationDelayManager
 * calls ValueChanged(0) to force this check when its lock changes.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using AlvaLor;
using System.Collections.Generic;
using System.Collections;

public class LicenceInputFieldsController : MonoBehaviour
{
    public List<InputField> fields;
    public GameObject ActivateGameButtonObject;
    public GameObject ActivationPopupMessage;
    public ActivationDelayManager DelayManager;
    public Button ActivateGameButton;
    /// <summary>
    /// Cached text length of each field, indexed like fields; the sum decides whether the activate
    /// button is enabled.
    /// </summary>
    private int[] CharacterCounters;

    void Start()
    {
        CharacterCounters = new int[fields.Count];
        fields[0].Select();
    }

    void OnEnable()
    {
        // Runs on every enable, so a reopened popup starts with empty boxes and a disabled button.
        ResetInputFields();
        ActivateGameButton = ActivateGameButtonObject.GetComponent<Button>();
        ActivateGameButton.interactable = false;
    }

    /// <summary>
    /// param is the index of the field that changed, as wired in the scene; only that field is
    /// re-read and the others use their cached counts.
    /// </summary>
    public void ValueChanged(int param)
    {
        CharacterCounters[param] = fields[param].text.Length;
        int TotalCharacterCounter=0;
        for (int i = 0;i< CharacterCounters.Length;i++)
        {
            TotalCharacterCounter = TotalCharacterCounter + CharacterCounters[i];
        }
        // For example, four fields need 16 characters in total; the button also stays off during
        // an activation delay.
        if (TotalCharacterCounter == fields.Count * 4 && !DelayManager.locked )
        {
            ActivateGameButton.interactable = true;
        }
        else
        {
            ActivateGameButton.interactable = false;
        }
        if (fields[param].text.Length == 4)
        {
            // The last field does not move focus anywhere when full.
            if (param < (fields.Count) - 1)
            {
                fields[param + 1].Select();
            }
        }
        else if (fields[param].text.Length == 0 && param > 0)
        {
            fields[param].DeactivateInputField();
            fields[param - 1].ActivateInputField();
            // The caret is moved a frame later, when the reactivated field is ready, so that it
            // lands after the existing text.
            StartCoroutine(MoveTextEnd_NextFrame(fields[param - 1]));
        }
    }

    IEnumerator MoveTextEnd_NextFrame(InputField f)
    {
        yield return 0; // Skip the first frame in which this is called.
        f.MoveTextEnd(false); // Do this during the next frame.
    }

    public void EndEdit(int param)
    {

    }

    private void ResetInputFields()
    {
        foreach(InputField i in fields)
        {
            i.text = string.Empty;
        }
    }
}

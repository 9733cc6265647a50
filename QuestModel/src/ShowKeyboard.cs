using UnityEngine;
using UnityEngine.UI;

public class ShowKeyboard : MonoBehaviour
{
    private InputField[] inputFields;
    private bool previousState = false;
    private int counter = 0;

    // the delay between checks of the window property
    public int checkModeRate = 60;

    // the currently focused input field
    private InputField currentInputFieldFocused;

    // Use this for initialization
    void OnEnable()
    {
        // Fields are collected once on enable, so children added later are not watched.
        inputFields = GetComponentsInChildren<InputField>();
        // Starting at the rate makes the first Update run a check immediately.
        counter = checkModeRate;
    }

    // Update is called once per frame
    void Update()
    {
        counter++;

        // Checks run once every checkModeRate frames, so the default of 60 means one check per 60
        // frames.
        if (counter >= checkModeRate)
        {
            counter = 0;

            if (DetectMode.isTouchScreen())
            {
                // The keyboard is only managed on touch screens that are in tablet mode or
                // undocked.
                if (DetectMode.isTabletMode() || !DetectMode.isDocked())
                {
                    // Key board needs to be opened
                    if (IsAnyInputFieldFocused() && previousState == false)
                    {
                        WindowsVirtualKeyboard.ShowTouchKeyboard();

                        // A MoveInputField must exist in the scene, or this call fails.
                        FindObjectOfType<MoveInputField>().MoveInputFieldUp();

                        previousState = true;
                    }

                    // Key board has been closed from some reason
                    else if (!IsAnyInputFieldFocused() && previousState == true)
                    {
                        previousState = false;
                        WindowsVirtualKeyboard.HideTouchKeyboard();

                        FindObjectOfType<MoveInputField>().MoveInputFieldDown();

                    }
                }
            }
        }
    }

    private bool IsAnyInputFieldFocused()
    {
        foreach (InputField i in inputFields)
        {
            if (i.isFocused)
            {
                if (i != currentInputFieldFocused)
                {
                    currentInputFieldFocused = i;
                }

                return true;
            }
        }

        return false;
    }
}

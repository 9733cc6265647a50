/*
 * Lets the player pick between two scan-button layouts by highlighting the chosen side's
 * background and remembering the choice. It writes the choice to the account preference only when
 * save() is called; ButtonPositionSetter reads the same preference key.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonsPositionPanel : MonoBehaviour {

    public Image leftBackground;
    public Image rightBackground;

    private int chosenConfiguration;

    public Color ActiveColor;

    /// <summary>
    /// Values other than 0 or 1 are still stored for save() but leave both background colors as
    /// they were.
    /// </summary>
    public void chooseConfiguration(int version)
    {
        chosenConfiguration = version;
        if (version == 0)
        {
            leftBackground.color = ActiveColor;
            rightBackground.color = Color.white;
        }
        else
        {
            if (version == 1)
            {
                rightBackground.color = ActiveColor;
                leftBackground.color = Color.white;
            }
        }
    }

    void OnEnable()
    {
        // Shows the saved choice and starts chosenConfiguration from it, so save() without a pick
        // keeps it.
        chosenConfiguration = PreferenceManager.instance.GetAccountPref("ScanButtonsPositionsIndex");
        // Applies the same 0/1 highlighting as chooseConfiguration, but to the stored value.
        if (PreferenceManager.instance.GetAccountPref("ScanButtonsPositionsIndex") == 0)
        {
            leftBackground.color = ActiveColor;
            rightBackground.color = Color.white;
        }
        else
        {
            if (PreferenceManager.instance.GetAccountPref("ScanButtonsPositionsIndex") == 1) {
                rightBackground.color = ActiveColor;
                leftBackground.color = Color.white;
            }
        }
    }

    public void save() {
        PreferenceManager.instance.SetAccountPref("ScanButtonsPositionsIndex", chosenConfiguration);
    }
}

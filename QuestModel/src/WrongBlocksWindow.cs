/*
 * Fills the wrong-blocks popup with a localized message each time it is enabled. The template's
 * {ActualGameVer}, {GameType} and {GameVersion} placeholders are replaced with values chosen by
 * game version; LABYRINTH leaves {ActualGameVer} as is and blanks {GameType}, and any other
 * version replaces nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;


public class WrongBlocksWindow : MonoBehaviour
{
    public Text textField;

    private void OnEnable()
    {
        ShowMessage();
    }

    public void ShowMessage()
    {
        string text = ScriptLocalization.Get("Popup/WrongBlocks", false);

        if (GameConfigManager.instance.GameConfig.GameVersion == GameConfig.GameVersions.EDU)
        {
            text = text.Replace("{ActualGameVer}", ScriptLocalization.Activation.SydaVikEdu);
            text = text.Replace("{GameType}", ScriptLocalization.Popup.EduVer);
            text = text.Replace("{GameVersion}", "Scottie Go!");

        }
        else if (GameConfigManager.instance.GameConfig.GameVersion == GameConfig.GameVersions.HOME)
        {
            text = text.Replace("{ActualGameVer}", ScriptLocalization.Activation.SydaVikHome);
            text = text.Replace("{GameType}", ScriptLocalization.Popup.HomeVer);
            text = text.Replace("{GameVersion}", "Scottie Go! Edu");
        }
        else if (GameConfigManager.instance.GameConfig.GameVersion == GameConfig.GameVersions.LABYRINTH)
        {
            text = text.Replace("{GameType}", string.Empty);
            text = text.Replace("{GameVersion}", "Scottie Go! Edu");
        }

        // Fix RTL
        text = LocalizationManager.FixRTL_IfNeeded(text, 65, false);
        textField.text = text;
        textField.alignment = LocalizationManager.IsRight2Left ? TextAnchor.MiddleRight : TextAnchor.MiddleLeft;
    }
}

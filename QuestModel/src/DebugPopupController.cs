/*
 * Shows a diagnostics popup that lists build, platform, config, licence, language and account
 * details. ShowPopup rebuilds the text before it activates the content, so each opening shows the
 * current state. The text is read from a GameVersionManager found in the scene and from the
 * singleton managers, and all of them must exist by then.
 */
using AlvaLor;
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class DebugPopupController : MonoBehaviour
{
    [SerializeField]
    public Transform content;
    [SerializeField]
    public Text text;

    public void ShowPopup()
    {
        SetText();
        content.gameObject.SetActive(true);
    }

    void SetText()
    {
        string resultText = string.Empty;
        GameVersionManager gameVersionManager = FindObjectOfType<GameVersionManager>();
        var version = Assembly.GetExecutingAssembly().GetName().Version;

        // The build time comes from the assembly version: Build counts whole days and Revision
        // counts two-second steps, both added to a fixed base date. For example, Build 100 and
        // Revision 1800 give 100 days plus one hour.
        var buildTime = new DateTime(2000, 1, 1).Add(new TimeSpan(version.Build * TimeSpan.TicksPerDay + version.Revision * 2 * TimeSpan.TicksPerSecond));

        // The build line joins the game version, the assembly's build and revision numbers, and
        // the build time in the sortable "s" format.
        resultText += "\nBuild: " + gameVersionManager.GameVersion.ToString() + "." + version.Build + "." + version.Revision + " " + string.Format("{0:s}", buildTime);

        resultText += "\nGame version: " + gameVersionManager.GameVersion.ToString();
        resultText += "\nApplication version: " + Application.version;
        resultText += "\nApplication bundle id: " + Application.identifier;
        resultText += "\nProduct name: " + Application.productName;
        resultText += "\nApplication platform: " + Application.platform.ToString();
        resultText += "\nUnity version: " + Application.unityVersion;
        resultText += "\nScene count: " + SceneManager.sceneCountInBuildSettings;

        resultText += "\nGame config: " + GameConfigManager.instance.GameConfig.ToString() + " " + GameConfigManager.instance.GameConfig.GameVersion.ToString();
        resultText += "\nLicence version: " + LicenceManager.instance.LicenceVersion.ToString();
        resultText += "\nFirst activation popup date: " + EncryptedPlayerPrefs.GetString("DateFromFirstActivationPopup", "null");
        resultText += "\nDevice id: " + SystemInfo.deviceUniqueIdentifier;
        resultText += "\nOperating system: " + SystemInfo.operatingSystem;

        resultText += "\nLanguage config: " + GameConfigManager.instance.LanguageConfig.ToString() + " " + GameConfigManager.instance.LanguageConfig.languageConfig.Count;

        // Appends the block config's name and the sizes of its three lists.
        resultText += "\nBlocks config: " + GameConfigManager.instance.BlockConfig.ToString() + " " + GameConfigManager.instance.BlockConfig.blockConfig.Count + " " + GameConfigManager.instance.BlockConfig.languageBlockConfig.Count + " " + GameConfigManager.instance.BlockConfig.baseBlockImageConfig.Count;
        resultText += "\nTranslator: " + Translator.instance.blocksManager.ToString();
        resultText += "\nLanguage: " + I2.Loc.LocalizationManager.CurrentLanguage;
        resultText += "\nAccounts: " + AccountsManager.instance.accounts.accounts.Count;

        text.text = resultText;
    }
}

/*
 * Decides which licence tier the game runs under and asks a licence server to check or register
 * this device. On start, unless the version is DOJO, a coroutine loads the stored tier, asks the
 * server for the device's status, stores the answer, and then shows or hides the activation button
 * and prompt. Registration posts the typed key, compares the tier the server returns with the
 * current one, and reports the outcome on the activation popup. AllowOpenModuleOrLevel is the gate
 * other code calls before opening a module or level.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System;
using I2.Loc;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class LicenceManager : AlvaLor.Singleton<LicenceManager>
{
    /// <summary>
    /// ACTIVATED_KEY lives in plain PlayerPrefs, is read only as an offline or failure fallback,
    /// and is deleted at the end of each status check; the tier itself is stored under
    /// LICENCE_VERSION_KEY in EncryptedPlayerPrefs.
    /// </summary>
    private const string ACTIVATED_KEY = "GameActivated";
    private const string LICENCE_VERSION_KEY = "LicenceVersion";
    private const string DISABLE_PROMPT_ON_START_KEY = "DisablePromptOnStart";

    public LicenceVersions LicenceVersion;

    /// <summary>
    /// Codes from the server's "result" field; 0 and 1 are set locally when no request could be
    /// sent or it failed.
    /// </summary>
    public enum Codes
    {
        NoInternetConnection = 0,
        ServerIsNotResponding = 1,
        NoOperation = 10,
        BadRequestType = 11,
        RequiredFieldsMissing = 12,
        EmptyArguments = 13,
        IncorrectGameVersion = 14,
        GameIsNotActivated = 15,
        GameIsActivated = 16,
        IncorrectLicenceCode = 17,
        GameWasAlreadyActivated = 18,
        GameActivationComplete = 19,
        IncorrectLicenceCodeWithDelay = 20
    };

    /// <summary>
    /// Stored by name and read back by ReadLicenceTypeFromParam. The server sends the tier as an
    /// int that is cast to this enum, so member order must match the server's numbering.
    /// </summary>
    public enum LicenceVersions
    {
        SAMPLE, FULL, STARTER, BASIC
    };

    public bool BlockModulesWhenNotActivated;
    public bool locked;
    public DateTime unlockTime;

    public GameObject ActivationButton;

    [SerializeField]
    private WindowsUpdateManager windowsUpdateManager;

    public int daysDelaying = 3;
    /// <summary>
    /// Seconds to wait before re-enabling the Activate button after a registration attempt that
    /// leaves it usable again.
    /// </summary>
    public float ButtonClickDelay = 0.7f;
    private string ServerURL = "https://licence-server.example/api/api.php/";

    protected override void OnAwake()
    {
        base.OnAwake();
        if (AlvaLor.Singleton<GameConfigManager>.instance.GameConfig.GameVersion != GameConfig.GameVersions.DOJO)
        {
            StartCoroutine(CheckMyActivationStatusOnServer());
        }
    }

    private void ReadLicenceTypeFromPrefs()
    {
        string licence = EncryptedPlayerPrefs.GetString(LICENCE_VERSION_KEY, LicenceVersions.SAMPLE.ToString());
        ReadLicenceTypeFromParam(licence);
    }

    /// <summary>
    /// Maps a tier name to LicenceVersion by exact string match; any other text logs a warning and
    /// falls back to SAMPLE.
    /// </summary>
    private void ReadLicenceTypeFromParam(string licence)
    {
        if (licence == LicenceVersions.FULL.ToString()) LicenceVersion = LicenceVersions.FULL;
        else if (licence == LicenceVersions.STARTER.ToString()) LicenceVersion = LicenceVersions.STARTER;
        else if (licence == LicenceVersions.BASIC.ToString()) LicenceVersion = LicenceVersions.BASIC;
        else if (licence == LicenceVersions.SAMPLE.ToString()) LicenceVersion = LicenceVersions.SAMPLE;
        else
        {
            Debug.LogWarning("Unexpected licence version: " + licence);
            LicenceVersion = LicenceVersions.SAMPLE;
        }
    }

    public void WriteLicenceTypeToPrefs()
    {
        EncryptedPlayerPrefs.SetString(LICENCE_VERSION_KEY, LicenceVersion.ToString());
        EncryptedPlayerPrefs.Save();
    }

    /// <summary>
    /// When offline or when the request fails, a true flag under ACTIVATED_KEY upgrades the device
    /// to FULL; otherwise the stored tier stays. A reply sets the tier from license_type on
    /// GameIsActivated, resets it to SAMPLE on GameIsNotActivated, and leaves it unchanged for any
    /// other code.
    /// </summary>
    private IEnumerator CheckMyActivationStatusOnServer()
    {
        int result = -1;

        ReadLicenceTypeFromPrefs();

        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            result = ((int)Codes.NoInternetConnection);
            if (PlayerPrefs.HasKey(ACTIVATED_KEY) && Convert.ToBoolean(PlayerPrefs.GetInt(ACTIVATED_KEY, 0)))
            {
                LicenceVersion = LicenceVersions.FULL;
                WriteLicenceTypeToPrefs();
            }
        }
        else
        {
            GameConfig.GameVersions ver = AlvaLor.Singleton<GameConfigManager>.instance.GameConfig.GameVersion;
            // The body is built by string concatenation from the device id and the game version
            // name, e.g. {"dev-id":"<id>", "ver":"HOME"}.
            string jsonString = "{\"dev-id\":\"" + SystemInfo.deviceUniqueIdentifier + "\", \"ver\":\"" + ver + "\"}";
            UTF8Encoding encoding = new System.Text.UTF8Encoding();
            Dictionary<string, string> header = new Dictionary<string, string>();
            header.Add("Content-Type", "application/json");
            WWW www = new WWW(ServerURL + "check", encoding.GetBytes(jsonString), header);
            yield return www;

            if (www.error != null)
            {
                Debug.LogError("LicenceManager: Check activation status request error: " + www.error);
                result = ((int)Codes.ServerIsNotResponding);
                if (PlayerPrefs.HasKey(ACTIVATED_KEY) && Convert.ToBoolean(PlayerPrefs.GetInt(ACTIVATED_KEY, 0)))
                {
                    LicenceVersion = LicenceVersions.FULL;
                    WriteLicenceTypeToPrefs();
                }
            }
            else
            {
                var res = I2.Loc.SimpleJSON.JSON.Parse(www.text);
                result = res["result"].AsInt;
                if (result == ((int)Codes.GameIsActivated))
                {
                    // The int is cast and turned into its name so that ReadLicenceTypeFromParam
                    // validates it: 1 becomes "FULL", and a number outside the enum becomes a
                    // digit string that falls back to SAMPLE.
                    string gotLicence = ((LicenceVersions)res["license_type"].AsInt).ToString();
                    ReadLicenceTypeFromParam(gotLicence);
                    WriteLicenceTypeToPrefs();
                }
                else if (result == ((int)Codes.GameIsNotActivated))
                {
                    LicenceVersion = LicenceVersions.SAMPLE;
                    WriteLicenceTypeToPrefs();
                }
            }
        }

        // The flag is cleared whatever the outcome, so the fallback can apply only once; a FULL
        // tier written from it then persists through the encrypted prefs.
        if (PlayerPrefs.HasKey(ACTIVATED_KEY))
        {
            PlayerPrefs.DeleteKey(ACTIVATED_KEY);
        }

        // SAMPLE shows the Activation button and opens the popup unless the player turned the
        // prompt off or a popup already exists; any other tier hides the button and enables the
        // update manager.
        if (LicenceVersion == LicenceVersions.SAMPLE)
        {
            if (PlayerPrefs.GetInt(DISABLE_PROMPT_ON_START_KEY, 0) == 0 && FindObjectOfType<LicenceActivationPopupController>() == null)
            {
                ShowActivationPopup("LicenceManager", -1, -1);
            }

            ActivationButton.SetActive(true);
        }
        else
        {
            ActivationButton.SetActive(false);
            windowsUpdateManager.enabled = true;
        }
    }

    /// <summary>
    /// Disables the Activate button during the request. It is re-enabled after ButtonClickDelay
    /// unless the server answered GameActivationComplete, GameWasAlreadyActivated or
    /// IncorrectLicenceCodeWithDelay.
    /// </summary>
    private IEnumerator RegisterLicenceOnServer(string licence)
    {
        int result = -1;

        FindObjectOfType<LicenceInputFieldsController>().ActivateGameButton.interactable = false;

        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            result = ((int)Codes.NoInternetConnection);
            ShowActivationError(ScriptLocalization.Activation.ActivationCantConnectServer);
        }
        else
        {
            GameConfig.GameVersions ver = AlvaLor.Singleton<GameConfigManager>.instance.GameConfig.GameVersion;
            // Unlike the status check, this body also carries the operating system string and the
            // entered key.
            string jsonString = "{\"dev-id\":\"" + SystemInfo.deviceUniqueIdentifier + "\", \"dev-os\":\"" + SystemInfo.operatingSystem + "\", \"ver\":\"" + ver + "\", \"license-key\":\"" + licence + "\"}";
            UTF8Encoding encoding = new System.Text.UTF8Encoding();
            Dictionary<string, string> header = new Dictionary<string, string>();
            header.Add("Content-Type", "application/json");
            WWW www = new WWW(ServerURL + "register", encoding.GetBytes(jsonString), header);
            yield return www;

            if (www.error != null)
            {
                Debug.LogError("LicenceManager: Register licence request error: " + www.error);
                result = ((int)Codes.ServerIsNotResponding);
                ShowActivationError(ScriptLocalization.Activation.ActivationServerIsNotResponding);
            }
            else
            {
                var res = I2.Loc.SimpleJSON.JSON.Parse(www.text);
                result = res["result"].AsInt;
                if (result == ((int)Codes.GameActivationComplete) || result == ((int)Codes.GameWasAlreadyActivated))
                {
                    string gotLicence = ((LicenceVersions)res["license_type"].AsInt).ToString();

                    // Rejects a key that would not raise the current tier. The same STARTER or
                    // BASIC tier reports "equal", and anything but FULL on a FULL licence, or
                    // STARTER on BASIC, reports "lesser". For example, current BASIC with STARTER
                    // returned hits the second branch, while current STARTER with BASIC returned
                    // is accepted.
                    if ((LicenceVersion == LicenceVersions.STARTER && gotLicence == LicenceVersions.STARTER.ToString()) ||
                        (LicenceVersion == LicenceVersions.BASIC && gotLicence == LicenceVersions.BASIC.ToString()))
                    {
                        ShowActivationError(ScriptLocalization.Activation.ActivationInsertedKeyIsEqual);
                    }
                    else if ((LicenceVersion == LicenceVersions.FULL && gotLicence != LicenceVersions.FULL.ToString()) ||
                        (LicenceVersion == LicenceVersions.BASIC && gotLicence == LicenceVersions.STARTER.ToString()))
                    {
                        ShowActivationError(ScriptLocalization.Activation.ActivationInsertedKeyIsLesser);
                    }
                    else
                    {
                        ShowActivationConfirmationMessage(ScriptLocalization.Activation.ActivationDeviceRegistered);

                        // Needs a LicenceActivationPopupController in a loaded scene; the activate
                        // button controller is optional.
                        FindObjectOfType<LicenceActivationPopupController>().DisableActivationPopup();

                        ActivateButtonController activateButton = FindObjectOfType<ActivateButtonController>();
                        if (activateButton != null)
                        {
                            activateButton.DisableActivateButton();
                        }

                        ReadLicenceTypeFromParam(gotLicence);
                        WriteLicenceTypeToPrefs();
                    }
                }
                else if (result == ((int)Codes.IncorrectLicenceCode))
                {
                    ShowActivationError(ScriptLocalization.Activation.ActivationLicenceCodeError);
                }
                else if (result == ((int)Codes.IncorrectLicenceCodeWithDelay))
                {
                    // The server's delay is raised by one before it is passed on, so 30 becomes
                    // 31.
                    int delay = res["delay"].AsInt + 1;
                    FindObjectOfType<ActivationDelayManager>().SetDelay(delay);
                }
                else
                {
                    Debug.LogWarning("Unexpected result code: " + result + ".\t" + www.text);
                }
            }
        }

        if (result != ((int)Codes.GameActivationComplete) &&
            result != ((int)Codes.GameWasAlreadyActivated) &&
            result != ((int)Codes.IncorrectLicenceCodeWithDelay))
        {
            yield return new WaitForSeconds(ButtonClickDelay);
            FindObjectOfType<LicenceInputFieldsController>().ActivateGameButton.interactable = true;
        }
    }

    /// <summary>
    /// The Canvas-tagged object must hold the popup controller, which may be inactive because
    /// inactive children are searched. MainPanel is hidden only while a scene named MainMenu is
    /// loaded.
    /// </summary>
    public void ShowActivationPopup(string context, int moduleNumber, int levelNumber)
    {
        GameObject canvas = GameObject.FindGameObjectWithTag("Canvas");

        LicenceActivationPopupController activationPopUp = canvas.GetComponentInChildren<LicenceActivationPopupController>(true);
        activationPopUp.ResetActivationPopup(context, moduleNumber, levelNumber);

        for (int i = 0; i < SceneManager.sceneCount; i++)
        {
            if (SceneManager.GetSceneAt(i).name.Equals("MainMenu"))
            {
                canvas.transform.Find("MainPanel").gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Joins the first four fields with hyphens, adds the fifth only for HOME and LABYRINTH, and
    /// upper-cases the result, so "ab","cd","ef","gh","ij" in HOME give "AB-CD-EF-GH-IJ". A fresh
    /// status check is started together with the registration.
    /// </summary>
    public void CheckCodeAndActivateGame(InputField input1, InputField input2, InputField input3, InputField input4, InputField input5)
    {
        string licence = input1.text + "-" + input2.text + "-" + input3.text + "-" + input4.text;
        if (AlvaLor.Singleton<GameConfigManager>.instance.GameConfig.GameVersion == GameConfig.GameVersions.HOME ||
            AlvaLor.Singleton<GameConfigManager>.instance.GameConfig.GameVersion == GameConfig.GameVersions.LABYRINTH)
        {
            licence = licence + "-" + input5.text;
        }
        licence = licence.ToUpper();

        StartCoroutine(CheckMyActivationStatusOnServer());
        StartCoroutine(RegisterLicenceOnServer(licence));
    }

    /// <summary>
    /// Both message methods find the ActivationPopup-tagged object and its LicenceCodeErrorText
    /// child by name, so renaming either in the scene breaks them.
    /// </summary>
    public void ShowActivationError(string message)
    {
        Debug.Log("Activation error: " + message);
        GameObject canvas = GameObject.FindGameObjectWithTag("ActivationPopup");

        Transform errorText = canvas.transform.Find("LicenceCodeErrorText");
        errorText.GetComponent<Text>().text = message;
    }

    private void ShowActivationConfirmationMessage(string message)
    {
        GameObject canvas = GameObject.FindGameObjectWithTag("ActivationPopup");

        Transform errorText = canvas.transform.Find("LicenceCodeErrorText");
        errorText.GetComponent<Text>().text = string.Empty;

        Transform confirmationText = canvas.transform.Find("LicenceCodeOKText");
        confirmationText.GetComponent<Text>().text = message;
    }

    public void SetLocked(DateTime time)
    {
        locked = true;
        unlockTime = time;
    }

    public void Unlock()
    {
        locked = false;
    }

    /// <summary>
    /// Read by the status check, which skips the automatic popup once this is 1.
    /// </summary>
    public void DisableActivationPromptOnStart()
    {
        PlayerPrefs.SetInt(DISABLE_PROMPT_ON_START_KEY, 1);
    }

    /// <summary>
    /// True when any clause holds: blocking is off, the tier is FULL, a tier allowance matches, the
    /// version is DOJO, a LABYRINTH allowance matches, or the request is module 1 up to level 4.
    /// Level -1 from the world map passes every level limit, so BASIC can open module 3 from the
    /// map. Because &amp;&amp; binds tighter than ||, STARTER on HOME allows all of module 1 and
    /// module 2 up to level 4.
    /// </summary>
    public bool AllowOpenModuleOrLevel(int module, int level)
    {
        if (!BlockModulesWhenNotActivated ||
            LicenceVersion == LicenceVersions.FULL ||
            (LicenceVersion == LicenceVersions.BASIC && (module == 1 || module == 2 || ((module == 3) && level <= 4))) ||
            (LicenceVersion == LicenceVersions.STARTER && AlvaLor.Singleton<GameConfigManager>.instance.GameConfig.GameVersion == GameConfig.GameVersions.HOME && (module == 1 || module == 2 && level <= 4)) ||
            (LicenceVersion == LicenceVersions.STARTER && AlvaLor.Singleton<GameConfigManager>.instance.GameConfig.GameVersion == GameConfig.GameVersions.DOJO && (module == 1 || module == 2 && level <= 2)) ||
            AlvaLor.Singleton<GameConfigManager>.instance.GameConfig.GameVersion == GameConfig.GameVersions.DOJO ||
            (AlvaLor.Singleton<GameConfigManager>.instance.GameConfig.GameVersion == GameConfig.GameVersions.LABYRINTH) && module == 1 && level <= 6 ||
            (AlvaLor.Singleton<GameConfigManager>.instance.GameConfig.GameVersion == GameConfig.GameVersions.LABYRINTH) && module == 2 && level <= 1 ||
            (module == 1 && level <= 4))
        {
            return true;
        }

        return false;
    }
}

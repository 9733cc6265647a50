/*
 * Handles the new player popup: the typed name is checked on every change and the Yes button is
 * enabled only for a valid, free name, and the player picks a starting module. Some slash-prefixed
 * names are commands: they pass validation, and CreateNewAccount runs the matching action instead
 * of creating an account. Otherwise AccountsManager creates the account with the selected module
 * index.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;
using AlvaLor;

public class NewAccountPopup : MonoBehaviour
{
    public GameObject Step1;
    public GameObject Step2;

    public InputField input;
    
    public Button yesButton;
    public GameObject InfoMessage;

    public GameObject[] ModuleButtons;
    public string[] EduModuleNames;
    public string[] HomeModuleNames;
    private int SelectedModule;

    /// <summary>
    /// Checked as substrings of the whole name after the per-character pass in
    /// TextContainsBannedSymbols.
    /// </summary>
    private string[] bannedCharacters = new string[] {"~", "%", "&", "*", "{", "}", "\\", ":", ";", "<", ">", "?", "+", "|", "\"", "'", ".", ",", "^", "!", "`", "$", "@", "=", "(", ")", "-", "[", "]"};
    /// <summary>
    /// A name may contain spaces and underscores but must not start with either.
    /// </summary>
    private string[] bannedCharactersOnStart = new string[] { " ", "_" };

    public Button CreateAccountButton;

    /// <summary>
    /// Keys are lowercase; lookups lowercase the input, so the commands are case-insensitive.
    /// </summary>
    Dictionary<string, Action> commands = new Dictionary<string, Action>();

    private void Awake()
    {
        // Revalidates the name on every edit, which also toggles the Yes button.
        input.onValueChanged.AddListener(delegate { CheckNewAccountName(); });

        commands.Add("/synci2loc", SyncWithI2LocSpreadsheet);
        commands.Add("/activateplaceholder", ActivateGame);
        commands.Add("/debug", OpenDebugPopup);
    }

    private void OnEnable()
    {
        SetStartingModulesTexts();

        if (Step1 != null)
        {
            Step1.SetActive(true);
        }
        if(Step2 != null)
        {  
            Step2.SetActive(false);
        }

        // Resets the highlight to the first module each time the popup opens.
        ChooseStartingModule(0);

        input.text = string.Empty;
        UnityEngine.EventSystems.EventSystem.current.SetSelectedGameObject(input.gameObject, null);
        // The synthetic click puts the input field into editing mode so the player can type at
        // once.
        input.OnPointerClick(new UnityEngine.EventSystems.PointerEventData(UnityEngine.EventSystems.EventSystem.current));
        yesButton.interactable = false;
    }

    private void SetStartingModulesTexts()
    {
        // Labyrinth keeps the scene's module buttons unchanged; any non-EDU version uses
        // HomeModuleNames.
        if (Singleton<GameConfigManager>.instance.GameConfig.GameVersion != GameConfig.GameVersions.LABYRINTH)
        {
            string[] ModuleNames = Singleton<GameConfigManager>.instance.GameConfig.GameVersion == GameConfig.GameVersions.EDU ? EduModuleNames : HomeModuleNames;
            for (int i = 0; i < ModuleButtons.Length; i++)
            {
                if (i < Singleton<ResultsManager>.instance.LevelCountInModules.Length)
                {
                    ModuleButtons[i].SetActive(true);
                    // Module numbers are 1-based, so button i asks about module i + 1, level 1.
                    ModuleButtons[i].GetComponent<Button>().interactable = Singleton<LicenceManager>.instance.AllowOpenModuleOrLevel(i + 1, 1);
                    ModuleButtons[i].GetComponentInChildren<Text>().text = ScriptLocalization.MainMenu.NewPlayerStartingModule.Replace("{moduleName}", ScriptLocalization.Get(ModuleNames[i])).Replace("{moduleNumber}", (i + 1).ToString());
                }
                else
                {
                    ModuleButtons[i].SetActive(false);
                }
            }
        }
    }

    public void ChooseStartingModule(int index)
    {
        // Out-of-range indices are ignored and the current selection stays highlighted.
        if (index < ModuleButtons.Length) 
        {
            // The previous button is reset to white before the new one gets the highlight colour.
            ModuleButtons[SelectedModule].GetComponent<Image>().color = Color.white;
            SelectedModule = index;
            ModuleButtons[SelectedModule].GetComponent<Image>().color = new Color(0.707f, 0.969f, 0.875f);
        }
    }

    private void CheckNewAccountName()
    {
        // Checks run in this order and the first that fails decides the message, e.g. "ab.c"
        // passes the empty, length and reserved checks and then shows the banned characters
        // message.
        if (TextIsEmpty())
        {
            yesButton.interactable = false;
            InfoMessage.SetActive(false);
        }
        else if (TextIsTooLong())
        {
            yesButton.interactable = false;
            InfoMessage.SetActive(true);
            InfoMessage.GetComponent<Text>().text = ScriptLocalization.MainMenu.NewPlayerNameIsTooLong;
        }
        else if(TextIsReserved())
        {
            yesButton.interactable = false;
            InfoMessage.SetActive(true);
            InfoMessage.GetComponent<Text>().text = ScriptLocalization.MainMenu.NewPlayerNameIsReserved;
        }
        else if (TextContainsBannedSymbols())
        {
            yesButton.interactable = false;
            InfoMessage.SetActive(true);
            InfoMessage.GetComponent<Text>().text = ScriptLocalization.MainMenu.NewPlayerNameContainsBannedCharacters;
        }
        else if (TextStartsWithBannedSymbols())
        {
            yesButton.interactable = false;
            InfoMessage.SetActive(true);
            InfoMessage.GetComponent<Text>().text = ScriptLocalization.MainMenu.NewPlayerNameStartsWithBannedSymbols;
        }
        else if((Singleton<AccountsManager>.instance.CheckIfNameIsAvailable(input.text)) || (commands.ContainsKey(input.text.ToLower())))
        {
            yesButton.interactable = true;
            InfoMessage.SetActive(false);
        }
        else
        {
            yesButton.interactable = false;
            InfoMessage.SetActive(true);
            InfoMessage.GetComponent<Text>().text = ScriptLocalization.MainMenu.NewPlayerNameTaken;
        }
    }

    public void CreateNewAccount()
    {
        if(commands.ContainsKey(input.text.ToLower()))
        {
            commands[input.text.ToLower()]();
        }
        else
        {
            Singleton<AccountsManager>.instance.CreateNewAccount(input.text, SelectedModule);
        }
    }

    public void SkipStep2IfCreatingTeacherAccount()
    {
        // A name ending with AccountsManager's secondPartOfPassword, compared case-insensitively,
        // or a command skips the module choice by clicking the create button straight away.
        if ((input.text.EndsWith(Singleton<AccountsManager>.instance.secondPartOfPassword, System.StringComparison.OrdinalIgnoreCase)) || commands.ContainsKey(input.text.ToLower()))
        {
            CreateAccountButton.onClick.Invoke();
        }
    }

    private bool TextIsEmpty()
    {
        if (input.text == string.Empty)
        {
            return true;
        }
        return false;
    }

    private bool TextIsTooLong()
    {
        // Up to 20 characters are allowed; 21 is rejected.
        if (input.text.Length > 20)
        {
            return true;
        }
        return false;
    }

    private bool TextIsReserved()
    {
        // Passing false here and true in TextContainsBannedSymbols makes the two checks differ in
        // how '#' is handled.
        var IsTeachersPassword = Singleton<AccountsManager>.instance.CheckIfStringEqualsToTeacherNameInAnyLanguage(input.text, false);

        if (IsTeachersPassword)
        {
            return true;
        }
        return false;
    }

    private bool TextContainsBannedSymbols()
    {
        //For teacher passwords adding # and ## is allowed
        var IsTeachersPassword = Singleton<AccountsManager>.instance.CheckIfStringEqualsToTeacherNameInAnyLanguage(input.text, true);

        // This pass rejects only '#' (unless the name matches a teacher name with '#' allowed) and
        // '/' (unless the whole name is a command); other symbols are left to the list below.
        foreach (char c in input.text)
        {
            if (!char.IsLetterOrDigit(c) && !(c == ' ') && !(c == '_'))
            {
                if (c == '#' && !IsTeachersPassword)
                {
                    return true;
                }
                else if (c == '/' && !commands.ContainsKey(input.text.ToLower()))
                {
                    return true;
                }
            }
        }

        // Characters not in this list and not rejected above, such as other symbols, are allowed.
        foreach (string character in bannedCharacters)
        {
            if (input.text.Contains(character))
            {
                return true;
            }
        }

        return false;
    }

    private bool TextStartsWithBannedSymbols()
    {
        foreach (string character in bannedCharactersOnStart)
        {
            if (input.text.StartsWith(character))
            {
                return true;
            }
        }

        return false;
    }

    void SyncWithI2LocSpreadsheet()
    {
        Debug.Log("Syncing with spreadsheet!");
        // Imports the first I2 Localization source from its Google spreadsheet.
        LocalizationManager.Sources[0].Import_Google(true, false);
    }

    void ActivateGame()
    {
        // The licence is set to FULL and written to prefs.
        Singleton<LicenceManager>.instance.LicenceVersion = LicenceManager.LicenceVersions.FULL;
        Singleton<LicenceManager>.instance.WriteLicenceTypeToPrefs();
    }


    void OpenDebugPopup()
    {
        UnityEngine.Object.FindObjectOfType<DebugPopupController>().ShowPopup();
    }
}

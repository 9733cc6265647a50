using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

/// <summary>
/// Shows the current account name, and only in the EDU version while teacher mode is on.
/// </summary>
public class TeacherMode : MonoBehaviour
{
    // Text where name of Curremt Account should be displayed
    public Text accountName;

    void Awake()
    {
        LocalizationManager.OnLocalizeEvent += SetAccountText;
    }

    void OnDestroy()
    {
        LocalizationManager.OnLocalizeEvent -= SetAccountText;
    }

    /// <summary>
    /// switchAccount runs before SetAccountText so the name shown comes from the account just
    /// switched to.
    /// </summary>
    void Start()
    {
        // First set the name of an account
        if(GameConfigManager.instance.GameConfig.GameVersion == GameConfig.GameVersions.EDU && ResultsManager.instance.TeacherMode == true)
        {
            ResultsManager.instance.switchAccount(AccountsManager.instance.currentAccountName);
            SetAccountText();
        }
        else
        {
            // Outside teacher mode no account is set, so name should not appear with proper text
            Destroy(gameObject);
        }

    }

    private void SetAccountText()
    {
        // The teacher account is matched in any language and shown under its localized name, so it
        // follows a language change.
        if (AccountsManager.instance.CheckIfStringEqualsToTeacherNameInAnyLanguage(AccountsManager.instance.currentAccountName, true))
        {
            accountName.text = ScriptLocalization.TeacherAccountName;
        }
        else
        {
            accountName.text = ResultsManager.instance.currentAccountName;
        }
    }

}

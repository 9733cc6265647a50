/*
 * Runs the overall cloud flow. On Start it subscribes to the login, logout, token-validation and
 * sync screens. It then either validates the stored session and enters the logged-in state, or
 * shows the login screen. Once logged in, timers run token validation every 30 seconds and refresh
 * the quest sync button every 1.5 seconds. The Perform methods open their screens only after their
 * checks pass.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class DojoCloudController : MonoBehaviour
{
    [Header("Screens")]
    public DojoCloudLoginScreen loginScreen = null;
    public DojoCloudLogoutScreen logoutScreen = null;
    public DojoCloudQuestSyncScreen questSyncScreen = null;
    public DojoCloudTokenValidationScreen tokenValidationScreen = null;

    [Header("GUI references")]
    public Button questSyncButton = null;

    [Header("Events")]
    public UnityEvent onLoggedIn = null;
    public UnityEvent onLoggedOut = null;
    public UnityEvent onSyncCompleted = null;
    public UnityEvent onSyncFailed = null;
    public UnityEvent onSyncAborted = null;

    protected int screenLocks = 0;
    protected MessageBox.MessageBoxButton messageBoxResult;


    private void Start()
    {
        // assign screens events
        loginScreen.onLoggedIn.AddListener(() => OnLoggedIn());
        logoutScreen.onLoggedOut.AddListener(() => onLoggedOut.Invoke());
        tokenValidationScreen.onTokenDestroyed.AddListener(() => onLoggedOut.Invoke());
        questSyncScreen.onSyncCompleted.AddListener(() => RefreshQuestSyncButton());

        // check if we are already logged in
        if(GetDojoCloudService().IsLoggedIn())
        {
            // Validation starts before OnLoggedIn schedules its immediate repeat. The IsValidating
            // check keeps that repeat from showing the screen a second time.
            PerformTokenValidation();
            OnLoggedIn();
        }
        else // logout
        {
            PerformLogin();
        }
    }


    public void PerformLogin()
    {
        loginScreen.Show();
    }

    public void PerformLogout()
    {
        logoutScreen.Show();
    }

    /// <summary>
    /// Returns early while a validation is running or nobody is logged in, so the 30-second timer
    /// can call it freely.
    /// </summary>
    public void PerformTokenValidation()
    {
        if(tokenValidationScreen.IsValidating())
        {
            return;
        }

        if (GetDojoCloudService().IsLoggedIn() == false)
        {
            return;
        }

        tokenValidationScreen.Show();
        RefreshQuestSyncButton();
    }

    /// <summary>
    /// Opens only when no sync is running, a user is logged in and the service reports that a sync
    /// is required.
    /// </summary>
    public void PerformQuestSync()
    {
        if(questSyncScreen.IsSyncing())
        {
            return;
        }
        if(GetDojoCloudService().IsLoggedIn() == false)
        {
            return;
        }
        if (GetDojoCloudService().IsRepositorySyncRequired() == false)
        {
            return;
        }

        questSyncScreen.Show();
    }

    public void ReloadMainMenu()
    {
        AlvaLor.Singleton<LoadingSceneManager>.instance.LoadMainMenu(0.5f);
    }


    protected void OnLoggedIn()
    {
        // perform login
        loginScreen.Hide();
        onLoggedIn.Invoke();

        // InvokeRepeating finds these methods by name, so renaming PerformTokenValidation or
        // RefreshQuestSyncButton quietly stops the timers.
        InvokeRepeating("PerformTokenValidation", 0f, 30f);
        InvokeRepeating("RefreshQuestSyncButton", 0f, 1.5f);
    }


    protected void RefreshQuestSyncButton()
    {
        if(GetDojoCloudService().IsLoggedIn() == false)
        {
            questSyncButton.interactable = false;
            return;
        }

        questSyncButton.interactable = GetDojoCloudService().IsRepositorySyncRequired();
    }


    protected DojoCloudService GetDojoCloudService()
    {
        return AlvaLor.Singleton<ServiceContainer>.instance.GetDojoCloudService();
    }
}

/*
 * Login screen. Credentials from either the manual or the QR auth screen start LoginCoroutine,
 * which calls the cloud service synchronously and branches on the result. Success waits half a
 * second, fires onLoggedIn and unlocks. Each failure shows a message box and waits for it to close
 * before unlocking. A device conflict asks Yes/No and, on Yes, retries with a forced logout of the
 * other device. A counted screen lock blocks input for the whole attempt.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class DojoCloudLoginScreen : MonoBehaviour
{
    [Header("Auth methods screens")]
    public DojoCloudAuthWithDataScreen authDataScreen = null;
    public DojoCloudAuthQRScreen authQRScreen = null;

    [Header("GUI- message box references")]
    public Transform messageBoxLayer = null;
    public GameObject guiScreenLock = null;
    public MessageBox messageBoxPrefab = null;

    [Header("GUI- links references")]
    public Button registerOnlineLink = null;
    public Button privacyPolicyLink = null;
    public Button termsAndConditionsLink = null;

    [Header("Events")]
    public UnityEvent onLoggedIn = null;

    protected int screenLocks = 0;
    protected MessageBox.MessageBoxButton messageBoxResult;


    /// <summary>
    /// Each link opens a localized URL, so the address can differ per language.
    /// </summary>
    private void Awake()
    {
        // links
        registerOnlineLink.onClick.AddListener(() =>
        {
            Application.OpenURL(I2.Loc.ScriptLocalization.Dojo_MainMenuScene_LoginScreen.RegisterOnlineURL);
        });

        privacyPolicyLink.onClick.AddListener(() =>
        {
            Application.OpenURL(I2.Loc.ScriptLocalization.Dojo_MainMenuScene_LoginScreen.PrivacyPolicyURL);
        });

        termsAndConditionsLink.onClick.AddListener(() =>
        {
            Application.OpenURL(I2.Loc.ScriptLocalization.Dojo_MainMenuScene_LoginScreen.TermsAndConditionsURL);
        });

        // screens events
        authDataScreen.onAuthDataEntered.AddListener((DojoCloudService.DojoAuthData authData) => OnLoginRequest(authData));
        authQRScreen.onAuthDataEntered.AddListener((DojoCloudService.DojoAuthData authData) => OnLoginRequest(authData));
    }


    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }


    /// <summary>
    /// Starts a new coroutine on each call, so a retry from inside LoginCoroutine runs as a
    /// separate attempt with its own lock.
    /// </summary>
    protected void OnLoginRequest(DojoCloudService.DojoAuthData authData, bool forceLogoutOnOtherDevice = false)
    {
        StartCoroutine(LoginCoroutine(authData, forceLogoutOnOtherDevice)); 
    }

    protected IEnumerator LoginCoroutine(DojoCloudService.DojoAuthData authData, bool force)
    {
        // Taken before the service call and released on every branch below. Because screenLocks
        // counts, overlapping attempts keep the overlay up until the last one finishes.
        LockScreen();

        // attempt to authenticate us
        DojoCloudService.LoginResult result = GetDojoCloudService().Login(authData, force);
        switch(result)
        {
            case DojoCloudService.LoginResult.Success:
           
                // we login successfully - inform listeners about logging in into the cloud
                yield return new WaitForSecondsRealtime(0.5f);
                // Listeners hear about the login only after a half-second realtime wait, which
                // isn't affected by Time.timeScale.
                onLoggedIn.Invoke();

                UnlockScreen();

                // Only this special offline user triggers Import_Google on the first localization
                // source, and this happens after the screen is unlocked.
                if(GetDojoCloudService().GetUser().IsSpecialOfflineUser())
                {
                    I2.Loc.LocalizationManager.Sources[0].Import_Google(true, false);
                }
                yield break;


            case DojoCloudService.LoginResult.NetworkFailure:
                yield return WaitMessageBox(
                    I2.Loc.ScriptLocalization.Dojo_MainMenuScene_LoginScreen_MsgBox.NoInternetConnectionTitle, 
                    I2.Loc.ScriptLocalization.Dojo_MainMenuScene_LoginScreen_MsgBox.NoInternetConnectionDesc,
                    MessageBox.MessageBoxButtons.OK, 0.5f);
                UnlockScreen();
                yield break;


            case DojoCloudService.LoginResult.InvalidCredentials:
                yield return WaitMessageBox(
                    I2.Loc.ScriptLocalization.Dojo_MainMenuScene_LoginScreen_MsgBox.InvalidCredentialsTitle,
                    I2.Loc.ScriptLocalization.Dojo_MainMenuScene_LoginScreen_MsgBox.InvalidCredentialsDesc,
                    MessageBox.MessageBoxButtons.OK, 0.5f);
                UnlockScreen();
                yield break;


            case DojoCloudService.LoginResult.UnknownError:
                yield return WaitMessageBox(
                    I2.Loc.ScriptLocalization.Dojo_MainMenuScene_LoginScreen_MsgBox.UnknownErrorTitle,
                    I2.Loc.ScriptLocalization.Dojo_MainMenuScene_LoginScreen_MsgBox.UnknownErrorDesc,
                    MessageBox.MessageBoxButtons.OK, 0.5f);
                UnlockScreen();
                yield break;


            case DojoCloudService.LoginResult.LoggedInOnAnotherDevice:
                yield return WaitMessageBox(
                    I2.Loc.ScriptLocalization.Dojo_MainMenuScene_LoginScreen_MsgBox.LoggedInOnAnotherDeviceTitle,
                    I2.Loc.ScriptLocalization.Dojo_MainMenuScene_LoginScreen_MsgBox.LoggedInOnAnotherDeviceDesc,
                    MessageBox.MessageBoxButtons.YesNo, 0.5f);
                
                // Example: on Yes, the retry's LockScreen runs at once inside StartCoroutine and
                // raises screenLocks from 1 to 2. The UnlockScreen below then leaves it at 1, so
                // the overlay stays up for the retry.
                if(messageBoxResult == MessageBox.MessageBoxButton.Yes)
                {
                    OnLoginRequest(authData, true);
                }

                UnlockScreen();
                yield break;
        }
    }


    protected DojoCloudService GetDojoCloudService()
    {
        return AlvaLor.Singleton<ServiceContainer>.instance.GetDojoCloudService();
    }

    /// <summary>
    /// A coroutine can't return a value, so the button is kept in messageBoxResult, and the
    /// LoggedInOnAnotherDevice branch reads it right after yielding this. Reading Value is safe
    /// because WaitUntilResult ends only once a result is set.
    /// </summary>
    protected IEnumerator WaitMessageBox(string title, string message, MessageBox.MessageBoxButtons buttons, float delay = 0)
    {
        // This delay uses scaled time, unlike the realtime wait on success.
        yield return new WaitForSeconds(delay);

        // create message box prefab
        MessageBox messageBox = Instantiate(messageBoxPrefab.gameObject, messageBoxLayer).GetComponent<MessageBox>();
        messageBox.Show(title, message, buttons);

        // wait until it's result
        yield return messageBox.WaitUntilResult();
        messageBoxResult = messageBox.GetResult().Value;

        Destroy(messageBox.gameObject);
    }

    /// <summary>
    /// Shown without waiting: the box destroys its own GameObject when hidden.
    /// </summary>
    protected MessageBox DisplayMessageBox(string title, string message, MessageBox.MessageBoxButtons buttons)
    {
        // create message box prefab
        GameObject msgBoxGO = Instantiate(messageBoxPrefab.gameObject, messageBoxLayer);
        MessageBox msgBox = msgBoxGO.GetComponent<MessageBox>();
        msgBox.Show(title, message, buttons);
        msgBox.onHide.AddListener(() => {
            Destroy(msgBoxGO);
        });

        return msgBox;
    }

    protected void LockScreen()
    {
        screenLocks++;
        guiScreenLock.SetActive(true);
    }

    /// <summary>
    /// Clamped at 0 so extra unlocks can't go negative. The overlay hides only when the count
    /// returns to 0; for example, two locks and one unlock leave it shown.
    /// </summary>
    protected void UnlockScreen()
    {
        screenLocks = Mathf.Max(screenLocks - 1, 0);
        if(screenLocks == 0)
        {
            guiScreenLock.SetActive(false);
        }
    }
}

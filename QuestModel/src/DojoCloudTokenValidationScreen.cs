/*
 * Checks the stored user token when Show is called and, on any result other than Success, explains
 * the problem in a message box. A Retry answer calls Show again, which validates once more and
 * starts a fresh coroutine while the old one ends. When the user gives up, or the result offers no
 * retry, the user is logged out if still logged in and onTokenDestroyed fires.
 */
using I2.Loc;
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

public class DojoCloudTokenValidationScreen : DojoCloudAbstractScreen
{
    [Header("Events")]
    public UnityEvent onTokenDestroyed;

    /// <summary>
    /// Set while a problem is being shown; only Hide clears it.
    /// </summary>
    protected bool isValidating = false;

    public void Show()
    {
        // Validation runs synchronously, before the screen becomes active, so a valid token never
        // shows the screen.
        DojoCloudService.TokenValidationResult validationResult = GetDojoCloudService().ValidateUserToken();

        // the token is valid, don't show anything
        if (validationResult == DojoCloudService.TokenValidationResult.Success)
        {
            Hide();
            return;
        }

        isValidating = true;
        gameObject.SetActive(true);
        StartCoroutine(ValidationCoroutine(validationResult));
    }

    public void Hide()
    {
        isValidating = false;
        gameObject.SetActive(false);
    }

    public bool IsValidating()
    {
        return isValidating;
    }

    protected IEnumerator ValidationCoroutine(DojoCloudService.TokenValidationResult validationResult)
    {
        switch (validationResult)
        {
            case DojoCloudService.TokenValidationResult.Success:
                Hide();
                yield break;
            case DojoCloudService.TokenValidationResult.OnlineValidationRequired:
                yield return WaitMessageBox(
                  ScriptLocalization.Dojo_MainMenuScene_TokenValidationScreen_MsgBox.OnlineValidationRequiredTitle,
                  ScriptLocalization.Dojo_MainMenuScene_TokenValidationScreen_MsgBox.OnlineValidationRequiredDesc,
                  MessageBox.MessageBoxButtons.RetryCancel
                );

                // Waits one unscaled second after the box closes before retrying or logging out.
                yield return new WaitForSecondsRealtime(1.0f);

                // Retry restarts the whole check, and this coroutine stops so that only the new
                // one acts.
                if (messageBoxResult == MessageBox.MessageBoxButton.Retry)
                {
                    Show();
                    yield break;
                }
                break;
            case DojoCloudService.TokenValidationResult.AccountBlocked:
                yield return WaitMessageBox(
                  ScriptLocalization.Dojo_MainMenuScene_TokenValidationScreen_MsgBox.AccountBlockedTitle,
                  ScriptLocalization.Dojo_MainMenuScene_TokenValidationScreen_MsgBox.AccountBlockedDesc,
                  MessageBox.MessageBoxButtons.RetryCancel
                );

                yield return new WaitForSecondsRealtime(1.0f);

                if (messageBoxResult == MessageBox.MessageBoxButton.Retry)
                {
                    Show();
                    yield break;
                }

                // Cancelling on a blocked account logs out with different flags than the common
                // exit below; that exit then runs only if the session still reports logged in.
                GetDojoCloudService().Logout(true, false);
                break;
            case DojoCloudService.TokenValidationResult.AccountRemoved:
                // Account removal and login on another device offer only OK, so they go straight
                // to the exit below.
                yield return WaitMessageBox(
                  ScriptLocalization.Dojo_MainMenuScene_TokenValidationScreen_MsgBox.AccountRemoveTitle,
                  ScriptLocalization.Dojo_MainMenuScene_TokenValidationScreen_MsgBox.AccountRemoveDesc,
                  MessageBox.MessageBoxButtons.OK
                );
                break;
            case DojoCloudService.TokenValidationResult.LoggedInOnAnotherDevice:
                yield return WaitMessageBox(
                  ScriptLocalization.Dojo_MainMenuScene_TokenValidationScreen_MsgBox.LoggedInOnAnotherDeviceTitle,
                  ScriptLocalization.Dojo_MainMenuScene_TokenValidationScreen_MsgBox.LoggedInOnAnotherDeviceDesc,
                  MessageBox.MessageBoxButtons.OK
                );
                break;
            case DojoCloudService.TokenValidationResult.UnknownError:
                yield return WaitMessageBox(
                  ScriptLocalization.Dojo_MainMenuScene_TokenValidationScreen_MsgBox.UnknownErrorTitle,
                  ScriptLocalization.Dojo_MainMenuScene_TokenValidationScreen_MsgBox.UnknownErrorDesc,
                  MessageBox.MessageBoxButtons.RetryCancel
                );

                yield return new WaitForSecondsRealtime(1.0f);

                if (messageBoxResult == MessageBox.MessageBoxButton.Retry)
                {
                    Show();
                    yield break;
                }
                break;
        }

        // Every path reaching here ends the session: the user is logged out if still logged in,
        // then listeners are told.
        if (GetDojoCloudService().IsLoggedIn())
        {
            GetDojoCloudService().Logout(true, true);
        }

        onTokenDestroyed.Invoke();
    }
}

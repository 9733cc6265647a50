/*
 * Runs the sign-out flow as a coroutine started by Show. The user confirms first and is warned
 * when there is no internet access. When online and the repository needs syncing, a quest sync is
 * run through the controller and polled until it ends. Logout happens only after every step
 * passes: any No answer, or a sync result other than Completed, hides the screen without logging
 * out. onLoggedOut fires after Logout and before the screen hides.
 */
using I2.Loc;
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

public class DojoCloudLogoutScreen : DojoCloudAbstractScreen
{
    public DojoCloudController dojoCloudController;

    [Header("Events")]
    public UnityEvent onLoggedOut;

    private void Awake()
    {
    }

    public void Show()
    {
        gameObject.SetActive(true);
        StartCoroutine(LogoutCoroutine());
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// messageBoxResult is read after each WaitMessageBox yield, so it holds the button chosen in
    /// the box that just closed.
    /// </summary>
    protected IEnumerator LogoutCoroutine()
    {
        // confirmation dialog
        yield return WaitMessageBox(
          ScriptLocalization.Dojo_MainMenuScene_LogoutScreen_MsgBox.LogoutConfirmationTitle,
          ScriptLocalization.Dojo_MainMenuScene_LogoutScreen_MsgBox.LogoutConfirmationDesc,
          MessageBox.MessageBoxButtons.YesNo
        );

        if (messageBoxResult == MessageBox.MessageBoxButton.No)
        {
            Hide();
            yield break;
        }

        // show offline warning if forbidden
        if (!GetDojoCloudService().HasInternetAccess())
        {
            yield return WaitMessageBox(
              ScriptLocalization.Dojo_MainMenuScene_LogoutScreen_MsgBox.OfflineLogoutWarningTitle,
              ScriptLocalization.Dojo_MainMenuScene_LogoutScreen_MsgBox.OfflineLogoutWarningDesc,
              MessageBox.MessageBoxButtons.YesNo,
              0.5f
            );

            if (messageBoxResult == MessageBox.MessageBoxButton.No)
            {
                Hide();
                yield break;
            }
        }

        // start quest repository synchronization
        if (GetDojoCloudService().HasInternetAccess() && GetDojoCloudService().IsRepositorySyncRequired())
        {
            dojoCloudController.PerformQuestSync();

            // Polls every quarter second of real time. The sync screen clears its flag and sets
            // its result in the same step, so the check below sees the final result.
            while (dojoCloudController.questSyncScreen.IsSyncing())
            {
                yield return new WaitForSecondsRealtime(0.25f);
            }

            // if sync failed, abort the process
            if (dojoCloudController.questSyncScreen.GetLastSyncResult() != DojoCloudQuestSyncScreen.QuestSyncResult.Completed)
            {
                Hide();
                yield break;
            }
        }

        GetDojoCloudService().Logout(true, false);
        onLoggedOut.Invoke();
        Hide();
    }
}

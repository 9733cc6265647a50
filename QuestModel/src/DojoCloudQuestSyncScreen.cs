/*
 * Mirrors the local XML quest repository onto the remote cloud repository while showing progress.
 * Show resets the last result, closes at once when no sync is required, and otherwise starts
 * SyncCoroutine. Callers such as the logout flow poll IsSyncing and then read GetLastSyncResult.
 * Each exit of SyncCoroutine calls Hide before firing one of the three events, and the listeners
 * added in Start turn that event into lastSyncResult, so the flag and the result change in the
 * same step. The user can abort between quests through the message box, and exceptions from the
 * remote service end the run as Failed.
 */
using I2.Loc;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

using QuestModel;

public class DojoCloudQuestSyncScreen : DojoCloudAbstractScreen
{
    public enum QuestSyncResult
    {
        None,
        Completed,
        Failed,
        Aborted
    };

    [Header("GUI references")]
    public MessageBox syncMessageBox;
    public ProgressBar progressBar;

    [Header("Events")]
    public UnityEvent onSyncCompleted;
    public UnityEvent onSyncAborted;
    public UnityEvent onSyncFailed;

    protected bool isSyncing = false;
    /// <summary>
    /// Stays None when Show finds nothing to sync, since no event fires on that path.
    /// </summary>
    protected QuestSyncResult lastSyncResult = QuestSyncResult.None;

    void Start()
    {
        onSyncCompleted.AddListener(() => { lastSyncResult = QuestSyncResult.Completed;  });
        onSyncAborted.AddListener(() => { lastSyncResult = QuestSyncResult.Aborted; });
        onSyncFailed.AddListener(() => { lastSyncResult = QuestSyncResult.Failed; });
    }

    public void Show()
    {
        lastSyncResult = QuestSyncResult.None;

        // Nothing needs syncing, so the screen closes without starting the coroutine and IsSyncing
        // stays false.
        if (!GetDojoCloudService().IsRepositorySyncRequired())
        {
            Hide();
            return;
        }

        isSyncing = true;
        syncMessageBox.Hide();
        gameObject.SetActive(true);
        StartCoroutine(SyncCoroutine());
    }

    public void Hide()
    {
        isSyncing = false;
        gameObject.SetActive(false);
    }

    public bool IsSyncing()
    {
        return isSyncing;
    }

    public QuestSyncResult GetLastSyncResult()
    {
        return lastSyncResult;
    }

    protected IEnumerator SyncCoroutine()
    {
        if (!GetDojoCloudService().HasInternetAccess())
        {
            yield return WaitMessageBox(
              ScriptLocalization.Dojo_MainMenuScene_SyncScreen_MsgBox.NoInternetConnectionTitle,
              ScriptLocalization.Dojo_MainMenuScene_SyncScreen_MsgBox.NoInternetConnectionDesc,
              MessageBox.MessageBoxButtons.OK,
              0.5f
            );

            Hide();
            onSyncFailed.Invoke();
            yield break;
        }

        bool error = false;
        bool abort = false;
        progressBar.Hide();
        syncMessageBox.Show();

        // The lambda captures the local abort flag. It is checked only after each quest, so a
        // quest already being sent still finishes.
        syncMessageBox.onAbort.AddListener(() => { abort = true; });
        syncMessageBox.onHide.RemoveAllListeners();

        // get repositories
        XMLFileQuestRepository localRepo = ServiceContainer.instance.GetQuestRepository();
        DojoCloudQuestRepository remoteRepo = null;

        // Any exception while fetching the remote repository is turned into the error path below
        // instead of escaping the coroutine.
        try
        {
            remoteRepo = GetDojoCloudService().GetRemoteQuestRepository();
        }
        catch
        {
            error = true;
        }

        if (error)
        {
            syncMessageBox.Hide();

            yield return WaitMessageBox(
              ScriptLocalization.Dojo_MainMenuScene_SyncScreen_MsgBox.UnknownErrorTitle,
              ScriptLocalization.Dojo_MainMenuScene_SyncScreen_MsgBox.UnknownErrorDesc,
              MessageBox.MessageBoxButtons.OK,
              0.1f
            );

            Hide();
            onSyncFailed.Invoke();
            yield break;
        }

        // find quests to update
        List<Quest> questsToSync = new List<Quest>();

        // Local quests go on the list when they are missing remotely or their last-updated dates
        // differ, and the second loop adds remote-only quests. Example: local A and B, remote B
        // with another date plus C, gives [A, B, C]; a local quest with an equal date remotely is
        // skipped.
        foreach (Quest localQuest in localRepo.GetAll())
        {
            if (!remoteRepo.ExistsById(localQuest.GetId()) || remoteRepo.GetById(localQuest.GetId()).GetLastUpdatedDate() != localQuest.GetLastUpdatedDate())
            {
                questsToSync.Add(localQuest);
            }
        }

        foreach (Quest remoteQuest in remoteRepo.GetAll())
        {
            if (!localRepo.ExistsById(remoteQuest.GetId()))
            {
                questsToSync.Add(remoteQuest);
            }
        }

        progressBar.value = 0;
        // The bar counts quests, so with three quests it runs from 0 to 3 and advances once per
        // finished quest.
        progressBar.maximum = questsToSync.Count;
        progressBar.Show();
        yield return new WaitForSecondsRealtime(0.1f);

        // start synchronization
        foreach (Quest quest in questsToSync)
        {
            try
            {
                // Local is the source of truth: a quest absent locally is removed from the remote
                // repository, and anything else is saved over the remote copy. In the example
                // above, A and B are saved and C is removed.
                if (!localRepo.ExistsById(quest.GetId()))
                {
                    remoteRepo.Remove(quest);
                }
                else
                {
                    remoteRepo.Save(quest, null, true);
                }
            }
            catch
            {
                error = true;
            }

            if (error)
            {
                syncMessageBox.Hide();

                yield return WaitMessageBox(
                  ScriptLocalization.Dojo_MainMenuScene_SyncScreen_MsgBox.UnknownErrorTitle,
                  ScriptLocalization.Dojo_MainMenuScene_SyncScreen_MsgBox.UnknownErrorDesc,
                  MessageBox.MessageBoxButtons.OK,
                  0.1f
                );

                Hide();
                onSyncFailed.Invoke();
                yield break;
            }

            // Abort is checked after error, so a quest that failed reports Failed even if abort
            // was also requested.
            if (abort)
            {
                syncMessageBox.Hide();

                yield return WaitMessageBox(
                  ScriptLocalization.Dojo_MainMenuScene_SyncScreen_MsgBox.SyncAbortedTitle,
                  ScriptLocalization.Dojo_MainMenuScene_SyncScreen_MsgBox.SyncAbortedDesc,
                  MessageBox.MessageBoxButtons.OK,
                  0.1f
                );

                Hide();
                onSyncAborted.Invoke();
                yield break;
            }

            progressBar.value++;
            yield return new WaitForSecondsRealtime(0.1f);
        }

        // so "Done" looks nice in the progress bar :)
        yield return new WaitForSecondsRealtime(0.5f);

        // Marking happens only after every listed quest went through with no error or abort.
        GetDojoCloudService().MarkAsSynced();
        syncMessageBox.Hide();

        Hide();
        onSyncCompleted.Invoke();
    }
}

/*
 * Checks a remote JSON file for a newer GameVersion and shows a window offering to download it or
 * to install an installer that was already downloaded. Start decides whether to check, and
 * checkNewestVersion fetches the file and compares versions. The check leaves the component
 * enabled only when a newer version exists. Update then shows one window and disables itself.
 */
using System;
using System.Collections;
using System.IO;
using UnityEngine;

public class WindowsUpdateManager : MonoBehaviour {
    private const string gameVersionUrl = "http://updates.example/wp-content/uploads/dojogameversion.json";

    /// <summary>
    /// These key names match the literal strings WindowsUpdateDownloader writes, which is how
    /// downloaded installers are found here.
    /// </summary>
    public const string LastVersionCheckDateKey = "LastVersionCheckDate";
    public const string NewestDownloadedVersionKey = "NewestDownloadedVersion";
    public const string NewestDownloadedVersionInstallerKey = "NewestDownloadedVersionInstaller";

    [SerializeField]
    private GameObject NewVersionInfoWindowPrefab;
    [SerializeField]
    private GameObject NewVersionBackgroundDownloadWindowPrefab;
    [SerializeField]
    private GameObject NewVersionInstallWindowPrefab;
    [SerializeField]
    private GameObject Canvas;
    [SerializeField]
    private GameObject PersistentManagers;
    [SerializeField]
    private GameObject WindowsUpdateDownloaderPrefab;

    private bool isNewerVersionAvailable;
    private GameVersion installedVersion;
    private GameVersion newestVersion;

    /// <summary>
    /// Gives the path inside Application.persistentDataPath where the downloader writes installers
    /// and where checkNewestVersion deletes them.
    /// </summary>
    public static string InstallerPath(GameVersion version) {
        return Path.Combine(Application.persistentDataPath, string.Format("Install_SydaVikEdu.exe",
            version.Major, version.Minor, version.Revision));
    }

    void Start() {
        // Example: a check stored yesterday gives true today, and one stored today gives false
        // unless a download is recorded. A recorded download forces a check on every start.
        var shouldCheckForVersion = !PlayerPrefs.HasKey(LastVersionCheckDateKey)
            || (DateTime.Today > Convert.ToDateTime(PlayerPrefs.GetString(LastVersionCheckDateKey)))
            || PlayerPrefs.HasKey(NewestDownloadedVersionKey);
        if (shouldCheckForVersion) {
            installedVersion = GetComponent<GameVersionManager>().GameVersion;
            StartCoroutine(checkNewestVersion());
        }
    }

    private IEnumerator checkNewestVersion() {
        var www = new WWW(gameVersionUrl);
        yield return www;
        // On a network error no date is stored, so the next start checks again, and
        // isNewerVersionAvailable keeps its false default.
        if (string.IsNullOrEmpty(www.error)) {
            PlayerPrefs.SetString(LastVersionCheckDateKey, DateTime.Today.ToString());
            newestVersion = JsonUtility.FromJson<GameVersion>(www.text);
            isNewerVersionAvailable = newestVersion.IsNewerThan(installedVersion);
            // Once the installed version has caught up, the recorded download is obsolete. Its
            // file is deleted before the path key it is read from is removed.
            if (!isNewerVersionAvailable && PlayerPrefs.HasKey(NewestDownloadedVersionKey)) {
                PlayerPrefs.DeleteKey(NewestDownloadedVersionKey);
                File.Delete(PlayerPrefs.GetString(NewestDownloadedVersionInstallerKey));
                PlayerPrefs.DeleteKey(NewestDownloadedVersionInstallerKey);
            }
        }
        // Disabling here stops Update when there is nothing to offer.
        enabled = isNewerVersionAvailable;
    }

    /// <summary>
    /// While the coroutine is still running, isNewerVersionAvailable is false and each frame does
    /// nothing.
    /// </summary>
    void Update() {
        if (isNewerVersionAvailable) {
            // Download is offered when nothing was downloaded or the newest version beats the
            // downloaded one. Otherwise the stored installer is current and the install window is
            // shown.
            var shouldDownloadVersion = !PlayerPrefs.HasKey(NewestDownloadedVersionKey) 
                || newestVersion.IsNewerThan(JsonUtility.FromJson<GameVersion>(PlayerPrefs.GetString(NewestDownloadedVersionKey)));
            if (shouldDownloadVersion) {
                var newVersionInfoWindow = Instantiate(NewVersionInfoWindowPrefab,
                Vector3.zero, Quaternion.identity);
                newVersionInfoWindow.GetComponent<NewVersionInfoWindowBehaviour>().DownloadNowCallback = startDownload;
                newVersionInfoWindow.transform.SetParent(Canvas.transform, false);
                newVersionInfoWindow.SetActive(true);

                // Disabling keeps the window from being created again next frame.
                enabled = false;
            }
            else {
                var newVersionInstallWindow = Instantiate(NewVersionInstallWindowPrefab,
                Vector3.zero, Quaternion.identity);
                newVersionInstallWindow.transform.SetParent(Canvas.transform, false);
                newVersionInstallWindow.SetActive(true);

                enabled = false;
            }
        }
    }

    /// <summary>
    /// Runs through the info window's DownloadNowCallback. The downloader is parented under
    /// PersistentManagers, not Canvas, beside the background window.
    /// </summary>
    private void startDownload() {
        var downloader = Instantiate(WindowsUpdateDownloaderPrefab, Vector3.zero, Quaternion.identity);
        downloader.transform.SetParent(PersistentManagers.transform, false);
        downloader.SetActive(true);
        downloader.GetComponent<WindowsUpdateDownloader>().StartDownload(newestVersion);

        var backgroundDownloadWindow = Instantiate(NewVersionBackgroundDownloadWindowPrefab,
            Vector3.zero, Quaternion.identity);
        backgroundDownloadWindow.transform.SetParent(Canvas.transform, false);
        backgroundDownloadWindow.SetActive(true);
    }
}

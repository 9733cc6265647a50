/*
 * Downloads a given GameVersion's installer in a coroutine. On success it writes the bytes to
 * WindowsUpdateManager.InstallerPath and records that path and the version JSON in PlayerPrefs.
 */
using System.IO;
using UnityEngine;

public class WindowsUpdateDownloader : MonoBehaviour {

    public void StartDownload(GameVersion version) {
        StartCoroutine(download(version));
    }

    private System.Collections.IEnumerator download(GameVersion version) {
        var www = new WWW(version.url);
        yield return www;
        // On error nothing is saved and the object stays alive.
        if (string.IsNullOrEmpty(www.error)) {
            var installerPath = WindowsUpdateManager.InstallerPath(version);
            File.WriteAllBytes(installerPath, www.bytes);
            PlayerPrefs.SetString("NewestDownloadedVersionInstaller", installerPath);
            PlayerPrefs.SetString("NewestDownloadedVersion", JsonUtility.ToJson(version));
            Destroy(gameObject);
        }
    }
}

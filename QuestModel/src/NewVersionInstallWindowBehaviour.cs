/*
 * Starts the installer whose path is stored in PlayerPrefs, requesting elevation through the runas
 * verb, then quits the app; InstallLater only closes the window.
 */
using UnityEngine;
using System.Diagnostics;

public class NewVersionInstallWindowBehaviour : MonoBehaviour
{
    public void InstallNow()
    {
        Process proc = new Process();
        ProcessStartInfo procInfo = new ProcessStartInfo(PlayerPrefs.GetString("NewestDownloadedVersionInstaller"));
        procInfo.Verb = "runas";
        proc.StartInfo = procInfo;
        proc.Start();
        Application.Quit();
    }

    public void InstallLater()
    {
        Destroy(gameObject);
    }

}

using System.Collections;
using UnityEngine;
using System.Runtime.InteropServices;
using System;

public class WindowsOrientationControl : MonoBehaviour {

    //ORIENTATION_PREFERENCE is used to pass the desired orientation to the SetDisplayAutoRotationPreferences function.
    public enum ORIENTATION_PREFERENCE
    {
        /// <summary>
        /// Values are bit flags and combine with OR.
        /// </summary>
        ORIENTATION_PREFERENCE_NONE = 0x0,
        ORIENTATION_PREFERENCE_LANDSCAPE = 0x1,
        ORIENTATION_PREFERENCE_PORTRAIT = 0x2,
        ORIENTATION_PREFERENCE_LANDSCAPE_FLIPPED = 0x4,
        ORIENTATION_PREFERENCE_PORTRAIT_FLIPPED = 0x8
    }

    //a dll that contains the actual function
    //The SetDisplayAutoRotationPreferences function sets the current user's screen auto-rotation preferences.
    //source: https://msdn.microsoft.com/en-us/library/windows/desktop/dd145014(v=vs.85).aspx
    [DllImport("User32.dll")]
    public static extern bool SetDisplayAutoRotationPreferences(int value);

    private string DEFAULT_RES_HEIGHT_KEY = "Screenmanager Resolution Height";
    private string DEFAULT_RES_WIDTH_KEY = "Screenmanager Resolution Width";

    private void Awake()
    {
        SetScreenOrientationToLandscape();

        // GetInt returns 0 for missing keys, so the first launch always switches to 1280x800.
        if (PlayerPrefs.GetInt(DEFAULT_RES_HEIGHT_KEY) != 800 || PlayerPrefs.GetInt(DEFAULT_RES_WIDTH_KEY) != 1280)
        {
            StartCoroutine(ChangeOrientation());
        }

    }

    private IEnumerator ChangeOrientation()
    {
        yield return new WaitForSeconds(1.5f);

        Screen.SetResolution(1280, 800, true);

        // Storing the values lets later launches skip the coroutine.
        PlayerPrefs.SetInt(DEFAULT_RES_HEIGHT_KEY, 800);
        PlayerPrefs.SetInt(DEFAULT_RES_WIDTH_KEY, 1280);

        PlayerPrefs.Save();
    }

    public static void SetScreenOrientationToLandscape()
    {
        if (!isWin8OrHigher())
        {
            return;
        }

        // 0x1 | 0x4 = 0x5 allows both landscape directions and blocks portrait.
        SetDisplayAutoRotationPreferences((int)(ORIENTATION_PREFERENCE.ORIENTATION_PREFERENCE_LANDSCAPE | ORIENTATION_PREFERENCE.ORIENTATION_PREFERENCE_LANDSCAPE_FLIPPED));
    }

    //shows the version of the windows currently running
    //it's based off of the following sources: https://msdn.microsoft.com/en-us/library/windows/desktop/ms724832(v=vs.85).aspx
    private static bool isWin8OrHigher()
    {
        // Expects an 8-character prefix followed by a number and a space. For example, "Windows 10
        // ..." yields 10.
        string version = SystemInfo.operatingSystem;

        version = version.Remove(0, 8);
        version = version.Substring(0, version.IndexOf(' '));

        double checkVersion = Convert.ToDouble(version);

        if (checkVersion >= 8)
        {
            return true;
        }

        return false;
    }
}

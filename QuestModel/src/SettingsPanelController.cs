/*
 * When the settings panel is enabled, its toggles are set from stored preferences, and the upgrade
 * button is shown only for STARTER and BASIC licences.
 */
using AlvaLor;
using UnityEngine;
using UnityEngine.UI;

public class SettingsPanelController : MonoBehaviour {

    [Header("GUI references")]
    public Toggle BackgroundMusicToggle;
    public Toggle BackgroundSoundsToggle;
    public Transform CalibrateCameraButton;
    public Transform UpgradeLicenceButton;

    private void OnEnable()
    {
        // Missing keys default to 1, so music and sound effects start switched on, and any
        // non-zero value counts as on.
        BackgroundMusicToggle.isOn = System.Convert.ToBoolean(PlayerPrefs.GetInt("BackgroundMusic", 1));
        BackgroundSoundsToggle.isOn = System.Convert.ToBoolean(PlayerPrefs.GetInt("SoundEffects", 1));
        if (UpgradeLicenceButton != null)
        {
            if (Singleton<LicenceManager>.instance.LicenceVersion == LicenceManager.LicenceVersions.STARTER || Singleton<LicenceManager>.instance.LicenceVersion == LicenceManager.LicenceVersions.BASIC)
            {
                UpgradeLicenceButton.gameObject.SetActive(true);
            }
            else
            {
                UpgradeLicenceButton.gameObject.SetActive(false);
            }
        }
    }
}

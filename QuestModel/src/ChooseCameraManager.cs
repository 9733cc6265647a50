/*
 * On Awake, when no camera index is saved or the saved index is -1, and at least one WebCamTexture
 * device exists, stores index 0 and the first device's name in PlayerPrefs; CameraPreview later
 * reads that index.
 */
using UnityEngine;

public class ChooseCameraManager : MonoBehaviour {

    public GameObject ChooseCameraPanelGameObject;
    public GameObject MainPanel;
    public GameObject SettingsPanel;

    // Use this for initialization
    void Awake() {
        if (!PlayerPrefs.HasKey(ChooseCameraPanel.CAMERA_INDEX_USER_PREF) ||
	        PlayerPrefs.GetInt(ChooseCameraPanel.CAMERA_INDEX_USER_PREF, -1) == -1) {
            if (WebCamTexture.devices.Length > 0) {
                PlayerPrefs.SetInt(ChooseCameraPanel.CAMERA_INDEX_USER_PREF, 0);
                PlayerPrefs.SetString(ChooseCameraPanel.CAMERA_NAME_USER_PREF, WebCamTexture.devices[0].name);
                PlayerPrefs.Save();
            }
        }
    }
}

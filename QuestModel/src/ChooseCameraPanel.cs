/*
 * Lets the user pick a capture device from a list of buttons, shows it live in a RawImage, and
 * stores the choice and its rotation settings in PlayerPrefs. Awake seeds the rotation keys and
 * initializes the capture library. OnEnable then lists the devices again, restores the saved
 * index, rebuilds one button per device and opens the current one. A button click goes through
 * ChangeCamera, which stops the playing device, moves the highlight and reopens through
 * OpenCamera, while Update pumps the playing device each frame. The field current holds the
 * selected index for all of these and is what SaveCameraToPlayerPrefs writes.
 */
using UnityEngine;
using Dordeno.CamCap.MediaFoundation;
using UnityEngine.UI;

public class ChooseCameraPanel : MonoBehaviour
{
    /// <summary>
    /// PlayerPrefs keys this panel reads and writes; the two rotation keys are given a default in
    /// Awake.
    /// </summary>
    public static string CAMERA_ROT_Y_USER_PREF = "CameraRotationAxisY";
    public static string CAMERA_ROT_Z_USER_PREF = "CameraViewRotation";
    public static string CAMERA_NAME_USER_PREF = "DeviceName";
    public static string CAMERA_INDEX_USER_PREF = "DeviceIndex";
    public static string CAMERA_SYSTEM_USER_PREF = "DeviceSystem";
    public GameObject DeviceButtonPrefab;
    DeviceList devices;
    private Device cameraDevice;
    private const int FRAME_RATE = 30;
    /// <summary>
    /// Selected device index, which is also the index of its button, because buttons are created in
    /// device order; it stays 0 until OnEnable reads a saved value.
    /// </summary>
    private int current;

    [Header("GUI references")]

    public RawImage preview;
    public Vector2 previewResolution = new Vector2(320, 240);
    public Transform ButtonsPanel;

    public GameObject NoDevicesTextGameObject;

    public ImageRotation imageRotation;

    public GameObject BackButton;

    public Button SaveButton;

    public Color SelectedButtonColor = new Color(181f / 255f, 247f / 255f, 223f / 255f);
    public Color NormalButtonColor = Color.white;

    private void Awake()
    {
        // Each rotation key is set to 0 only when absent, so saved rotations survive later
        // launches.
        if (!PlayerPrefs.HasKey(CAMERA_ROT_Z_USER_PREF))
        {
            PlayerPrefs.SetInt(CAMERA_ROT_Z_USER_PREF, 0);
        }
        if (!PlayerPrefs.HasKey(CAMERA_ROT_Y_USER_PREF))
        {
            PlayerPrefs.SetInt(CAMERA_ROT_Y_USER_PREF, 0);
        }
        PlayerPrefs.Save();

        // Awake runs before the first OnEnable, so the library is initialized before any
        // DeviceList is built.
        CamCap.Initialize();
    }

    void OnEnable()
    {
        
        // A new list on every enable picks up devices that appeared or vanished while the panel
        // was hidden.
        devices = new DeviceList();
        devices.Update();

        if (PlayerPrefs.HasKey(CAMERA_INDEX_USER_PREF))
        {
            current = PlayerPrefs.GetInt(CAMERA_INDEX_USER_PREF);
        }

        ClearButtonsContainer();

        // With no devices, the preview's parent is hidden and the message shown instead; no
        // buttons are built.
        if (devices.Length == 0)
        {
            preview.transform.parent.gameObject.SetActive(false);
            NoDevicesTextGameObject.SetActive(true);
        }
        else
        {
            preview.transform.parent.gameObject.SetActive(true);
            NoDevicesTextGameObject.SetActive(false);

            InstantiateDevicesButtons();
            OpenCamera(current);
            
        }
        SaveButton.onClick.RemoveAllListeners();
    }

    private void OnDisable()
    {
        // The device is released only if it is still playing when the panel is disabled.
        if (cameraDevice != null && cameraDevice.State == Device.PlaybackState.Playing)
        {
            cameraDevice.Stop();
            cameraDevice.Disable();
            cameraDevice.Dispose();
        }
    }

    // The library is initialized once, in Awake, so it is finalized only when the panel goes.
    private void OnDestroy()
    {
        CamCap.Finalize();
    }

    // Update is called once per frame
    void Update()
    {
        // Pumping the playing device each frame keeps the texture assigned to the preview current.
        if (cameraDevice != null && cameraDevice.State == Device.PlaybackState.Playing)
        {
            cameraDevice.Update();
        }
    }

    /// <summary>
    /// Gets the Next Button Ready
    /// </summary>
    public void SetupNextButton()
    {
        // Clearing first keeps repeated calls from stacking listeners; the two listeners then hide
        // the settings panel and show the main panel.
        SaveButton.onClick.RemoveAllListeners();
        SaveButton.onClick.AddListener(() =>
        {
            FindObjectOfType<ChooseCameraManager>().SettingsPanel.gameObject.SetActive(false);
        });

        SaveButton.onClick.AddListener(() =>
        {                                    
            FindObjectOfType<ChooseCameraManager>().MainPanel.gameObject.SetActive(true);
        });
    }

    private void ClearButtonsContainer()
    {
        foreach (Transform child in ButtonsPanel)
        {
            Destroy(child.gameObject);
        }
    }

    private void InstantiateDevicesButtons()
    {
        for (int i=0; i<devices.Length; i++)
        {
            GameObject TempButtonPrefabAccess = Instantiate(DeviceButtonPrefab);
            TempButtonPrefabAccess.name = "Device" + i;
            // Passing false keeps the prefab's local layout under the panel instead of its world
            // position.
            TempButtonPrefabAccess.transform.SetParent(ButtonsPanel, false);
            TempButtonPrefabAccess.transform.localPosition = Vector3.zero;

            Button tempButton = TempButtonPrefabAccess.GetComponent<Button>();
            tempButton.onClick.RemoveAllListeners();
            tempButton.onClick.AddListener(() =>
            {
                AlvaLor.Singleton<GeneralAudio>.instance.PlayButtonPop();
            });

            // Copy of the loop index, so each click handler keeps the index of its own button.
            int deviceIndex = i;
            tempButton.onClick.AddListener(() =>
            {
                //Make sure deviceIndex doesn't become i from the for loop.
                ChangeCamera(deviceIndex);
        });

            Text text = tempButton.GetComponentInChildren<Text>();
            // Appends a 1-based number, so device 0's button reads as the prefab's label followed
            // by " 1".
            text.text = text.text + " " + (i+1);

            if (i == current)
            {
                tempButton.GetComponent<Image>().color = SelectedButtonColor;

            } else
            {
                tempButton.GetComponent<Image>().color = NormalButtonColor;
            }


        }
    }

    private void OpenCamera(int index)
    {
        devices.Update();
        // An in-range index opens that device; an out-of-range one, such as a saved -1, falls back
        // to device 0 through ChangeCamera; with no devices the message is shown.
        if (index >= 0 && index < devices.Length)
        {
            current = index;
            cameraDevice = devices[(uint)index];
            cameraDevice.Enable();

            using (StreamFormatList formatList = cameraDevice.StreamFormatList)
            {
                // The first format in the list is the one always applied to the device.
                StreamFormat selectedFormat = formatList[0];
                for (uint j = 0; j < formatList.Count; j++)
                {
                    StreamFormat format = formatList[j];
                }

                using (StreamFormat format = formatList[0])
                {
                    cameraDevice.StreamFormat = format;
                }
            }


            // Every open resets the front-facing flag to false.
            imageRotation.SetCameraFrontFacing(false);

            cameraDevice.Play();
            
            preview.texture = cameraDevice.Texture;

        }
        else if (devices.Length > 0)
        {
            ChangeCamera(0);
        }
        else
        {
            preview.transform.parent.gameObject.SetActive(false);
            NoDevicesTextGameObject.SetActive(true);
        }
    }

    private void ChangeCamera(int index)
    {
        // The old device is stopped and disabled but not disposed before the new one is opened.
        if (cameraDevice != null && cameraDevice.State == Device.PlaybackState.Playing)
        {
            cameraDevice.Stop();
            cameraDevice.Disable();
        }

        // The highlight moves from the old button to the new one, each guarded by the child count.
        if (current >= 0 && current < ButtonsPanel.childCount)
        {
            ButtonsPanel.GetChild(current).GetComponent<Image>().color = NormalButtonColor;
        }
        if (index < ButtonsPanel.childCount)
        {
            ButtonsPanel.GetChild(index).GetComponent<Image>().color = SelectedButtonColor;
        }

        current = index;

        OpenCamera(current);
    }

    public void SaveCameraToPlayerPrefs()
    {
        // A valid selection saves its name, index and both rotations; otherwise the index is
        // stored as -1.
        if (current >=0 && devices.Length>0)
        {
            PlayerPrefs.SetString(CAMERA_NAME_USER_PREF, devices[(uint)current].Name);
            PlayerPrefs.SetInt(CAMERA_INDEX_USER_PREF, current);
            PlayerPrefs.SetInt(CAMERA_ROT_Z_USER_PREF, imageRotation.rotationZ);
            PlayerPrefs.SetInt(CAMERA_ROT_Y_USER_PREF, imageRotation.rotationY);
            PlayerPrefs.Save();
        }

        else
        {
            PlayerPrefs.SetInt(CAMERA_INDEX_USER_PREF, -1);
            PlayerPrefs.Save();
        }
    }

    public void RotateCameraZ()
    {
        AlvaLor.Singleton<GeneralAudio>.instance.PlayButtonPop();

        // Maps 0 to 1 and 1 to 0, so each press toggles the Z rotation preference.
        imageRotation.SetImageRotationZAxisPreference(-1 * imageRotation.rotationZ + 1);
    }

    public void RotateCameraY()
    {
        AlvaLor.Singleton<GeneralAudio>.instance.PlayButtonPop();

        // Same 0/1 toggle, applied to the Y rotation preference.
        imageRotation.SetImageRotationYAxisPreference(-1 * imageRotation.rotationY + 1);

    }

}

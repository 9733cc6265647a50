/*
 * Runs the camera calibration panel. It opens the saved webcam, shows its feed fitted into the
 * preview, and on each new frame runs marker detection to light the begin and end icons when those
 * block ids are seen. In auto mode, once calibration starts, every LineOrder value is tried per
 * frame until the sorted result is one begin id followed by one end id. That order is saved under
 * CalibrationResultKey; if none is found within calibrationTimeLimit seconds, failure is shown.
 * Manual mode saves the user's chosen order under the same key. Detection objects are created in
 * OnEnable only when a camera opens, and disposed in OnDisable.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Dordeno.Markers;
using AlvaLor;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CalibrateCameraPanel : MonoBehaviour
{
    /// <summary>
    /// PlayerPrefs key holding the chosen LineOrder as an int; written by auto success and the
    /// manual buttons, deleted by ResetButtonAction.
    /// </summary>
    public const string CalibrationResultKey = "CalibrationResult";

    [SerializeField]
    private RawImage preview;

    [SerializeField]
    private GameObject noDevicesInfo;

    [SerializeField]
    private GameObject runningInfo;

    [SerializeField]
    private GameObject doneInfo;

    [SerializeField]
    private GameObject failureInfo;

    [SerializeField]
    private GameObject programBeginIcon;

    [SerializeField]
    private GameObject programEndIcon;

    /// <summary>
    /// Requested capture size; the fitting in OnEnable uses the size the webcam actually reports.
    /// </summary>
    [SerializeField]
    private Vector2 resolution = new Vector2(640, 480);

    /// <summary>
    /// Order used for detection in manual mode; SetManualMode reloads it from the saved result.
    /// </summary>
    private LineOrder lineOrder = LineOrder.BottomTop;

    /// <summary>
    /// Seconds an auto calibration may run before failure is shown.
    /// </summary>
    [SerializeField]
    private float calibrationTimeLimit = 10.0f;

    private Color highlightTabColor = new Color(0.965f, 0.882f, 0.48f);

    private Color highlightButtonColor = new Color(0.707f, 0.969f, 0.875f);

    /// <summary>
    /// Preview rect size taken in Awake, the box the camera image is fitted into.
    /// </summary>
    private Vector2 maxSize;

    private WebCamTexture webcam;

    private bool isCalibrating;

    private Transform runningIcon;

    private List<int> beginIds;

    private List<int> endIds;

    /// <summary>
    /// One single-id range per begin and end id, handed to the Detector.
    /// </summary>
    private List<Range> allowedIds;

    private Detector detector;

    private MarkersList detectedMarkers;

    private VectorSorter sorter;

    private MarkersListsList sortedMarkers;

    public Button autoTab;

    public Button manualTab;

    public GameObject autoModeGUI;

    public GameObject manualModeGUI;

    public Button topBottomButton;

    public Button bottomTopButton;

    private DetectionModes mode;

    /// <summary>
    /// Time.time at the calibrate press, compared with calibrationTimeLimit in Update.
    /// </summary>
    private float calibrationStartTime;

    void Awake()
    {
        maxSize = new Vector2(preview.rectTransform.rect.width, preview.rectTransform.rect.height);
        runningIcon = runningInfo.transform.Find("Icon");

        // Ids are looked up by block name, so each block type may map to several marker ids.
        BlocksManager manager = Singleton<Translator>.instance.blocksManager;
        beginIds = manager.getIDListByName(BlockLocalizeConfig.Blocks.BEGIN.ToString());
        endIds = manager.getIDListByName(BlockLocalizeConfig.Blocks.END.ToString());

        allowedIds = new List<Range>();
        allowedIds.AddRange(beginIds.ConvertAll(id => new Range(id, id)));
        allowedIds.AddRange(endIds.ConvertAll(id => new Range(id, id)));
    }

    void OnEnable()
    {
        isCalibrating = false;
        updateStatus();
        // Since mode starts as AUTO, the first enable returns from SetAutoMode without touching
        // the mode GUI; after manual mode it switches back.
        SetAutoMode();

        // Hides the tab bar; it is shown again only when an auto calibration times out.
        autoTab.transform.parent.gameObject.SetActive(false);
        failureInfo.SetActive(false);
        programBeginIcon.SetActive(false);
        programEndIcon.SetActive(false);

        bool noDevicesAvailable = WebCamTexture.devices.Length == 0;
        noDevicesInfo.SetActive(noDevicesAvailable);
        preview.gameObject.SetActive(!noDevicesAvailable);

        if (noDevicesAvailable)
        {
            return;
        }

        // An index beyond the current devices, e.g. 2 with two cameras, falls back to 0.
        int cameraIndex = PlayerPrefs.HasKey(ChooseCameraPanel.CAMERA_INDEX_USER_PREF) ? PlayerPrefs.GetInt(ChooseCameraPanel.CAMERA_INDEX_USER_PREF) : 0;

        if (cameraIndex >= WebCamTexture.devices.Length)
        {
            cameraIndex = 0;
        }

        webcam = new WebCamTexture(WebCamTexture.devices[cameraIndex].name, (int) resolution.x, (int) resolution.y);
        preview.texture = webcam;

        ImageRotation rotation = UnityEngine.Object.FindObjectOfType<ImageRotation>();
        rotation.SetCameraFrontFacing(WebCamTexture.devices[cameraIndex].isFrontFacing);

        webcam.Play();
        // Shrinks one axis so the image keeps its aspect; e.g. maxSize 400x400 and a 640x480
        // camera: 192000 > 256000 fails, so the y scale is 480*400/(640*400) = 0.75.
        preview.transform.localScale = maxSize.x * webcam.height > webcam.width * maxSize.y
                                     ? new Vector3(webcam.width * maxSize.y / (webcam.height * maxSize.x), 1, 1)
                                     : new Vector3(1, webcam.height * maxSize.x / (webcam.width * maxSize.y), 1);

        // With no devices this is skipped and webcam stays null, so Update returns before touching
        // the detector.
        createNativeObjects();
    }

    void OnDisable()
    {
        // Null fields are skipped, so this also works after an enable that found no camera.
        destroyNativeObjects();

        if (webcam != null)
        {
            webcam.Stop();
            webcam = null;
        }
    }

    void Update()
    {
        if (isCalibrating)
        {
            // Spins the running icon at 180 degrees per second.
            runningIcon.localEulerAngles = new Vector3(0, 0, runningIcon.localEulerAngles.z - 180.0f * Time.deltaTime);

            // The time limit applies only in auto mode.
            if (mode == DetectionModes.AUTO && Time.time - calibrationStartTime > calibrationTimeLimit)
            {
                isCalibrating = false;
                autoTab.transform.parent.gameObject.SetActive(true);
                clearStatus();
                failureInfo.SetActive(true);

                return;
            }
        }

        // Detection runs only on frames that brought a new camera image.
        if (webcam == null || (! webcam.didUpdateThisFrame))
        {
            return;
        }

        bool isProgramBeginIconVisible = false;
        bool isProgramEndIconVisible = false;

        if (mode == DetectionModes.AUTO)
        {
            // Every order is tried on the same frame; the first that gives the expected program is
            // saved, so enum order decides when several match.
            foreach (LineOrder order in Enum.GetValues(typeof(LineOrder)))
            {
                detector.Detect(webcam, order, detectedMarkers);

                foreach (int id in detectedMarkers.Ids)
                {
                    isProgramBeginIconVisible |= beginIds.Contains(id);
                    isProgramEndIconVisible |= endIds.Contains(id);
                }

                // Icons accumulate over all orders tried, but sorting and the program check run
                // only while calibrating.
                if (isCalibrating)
                {
                    sorter.Sort(detectedMarkers, sortedMarkers);

                    if (isExpectedProgramDetected(sortedMarkers.Ids))
                    {
                        PlayerPrefs.SetInt(CalibrationResultKey, (int) order);
                        PlayerPrefs.Save();

                        isCalibrating = false;
                        updateStatus();

                        // Returning skips the icon update below for this frame.
                        return;
                    }
                }
            }
        }
        else if (mode == DetectionModes.MANUAL)
        {
            // Manual mode detects with the chosen order only and never sorts or saves.
            detector.Detect(webcam, lineOrder, detectedMarkers);

            foreach (int id in detectedMarkers.Ids)
            {
                isProgramBeginIconVisible |= beginIds.Contains(id);
                isProgramEndIconVisible |= endIds.Contains(id);
            }
        }

        programBeginIcon.SetActive(isProgramBeginIconVisible);
        programEndIcon.SetActive(isProgramEndIconVisible);
    }

    public void ResetButtonAction()
    {
        if (PlayerPrefs.HasKey(CalibrationResultKey))
        {
            PlayerPrefs.DeleteKey(CalibrationResultKey);
            PlayerPrefs.Save();
        }

        // With the key gone, updateStatus hides the done indicator.
        isCalibrating = false;
        updateStatus();
    }

    public void CalibrateButtonAction()
    {
        // Without a camera the press is ignored.
        if (webcam != null)
        {
            calibrationStartTime = Time.time;
            isCalibrating = true;
            failureInfo.SetActive(false);
            updateStatus();
        }
    }

    public void SetAutoMode()
    {
        if (mode == DetectionModes.AUTO)
        {
            return;
        }

        mode = DetectionModes.AUTO;
        manualModeGUI.SetActive(false);
        autoModeGUI.SetActive(true);
        manualTab.GetComponent<Image>().color = Color.white;
        autoTab.GetComponent<Image>().color = highlightTabColor;
    }

    public void SetManualMode()
    {
        if (mode == DetectionModes.MANUAL)
        {
            return;
        }

        mode = DetectionModes.MANUAL;
        autoModeGUI.SetActive(false);
        manualModeGUI.SetActive(true);
        manualTab.GetComponent<Image>().color = highlightTabColor;
        autoTab.GetComponent<Image>().color = Color.white;

        // A saved int that is not a LineOrder value keeps the current lineOrder; no saved key
        // means BottomTop.
        if (PlayerPrefs.HasKey(CalibrationResultKey))
        {
            LineOrder result = (LineOrder) PlayerPrefs.GetInt(CalibrationResultKey);

            if (Enum.IsDefined(typeof(LineOrder), result))
            {
                this.lineOrder = result;
            }
        }
        else
        {
            this.lineOrder = LineOrder.BottomTop;
        }

        // These setters also save the order, so entering manual mode writes the key even if none
        // existed.
        if (lineOrder == LineOrder.TopBottom)
        {
            SetTopBottomManualMode();
        }
        else
        {
            SetBottomTopManualMode();
        }

        clearStatus();
    }

    public void SetTopBottomManualMode()
    {
        this.lineOrder = LineOrder.TopBottom;
        topBottomButton.GetComponent<Image>().color = highlightButtonColor;
        bottomTopButton.GetComponent<Image>().color = Color.white;
        PlayerPrefs.SetInt(CalibrationResultKey, (int) lineOrder);
        PlayerPrefs.Save();
    }

    public void SetBottomTopManualMode()
    {
        this.lineOrder = LineOrder.BottomTop;
        topBottomButton.GetComponent<Image>().color = Color.white;
        bottomTopButton.GetComponent<Image>().color = highlightButtonColor;
        PlayerPrefs.SetInt(CalibrationResultKey, (int) lineOrder);
        PlayerPrefs.Save();
    }

    private void updateStatus()
    {
        // Done shows only when a result is saved and no calibration is running.
        doneInfo.SetActive(PlayerPrefs.HasKey(CalibrationResultKey) && (! isCalibrating));
        runningInfo.SetActive(isCalibrating);
    }

    private void clearStatus()
    {
        doneInfo.SetActive(false);
        runningInfo.SetActive(false);
        failureInfo.SetActive(false);
    }

    private void createNativeObjects()
    {
        detector = new Detector(MarkerType.Aruco, DetectionMode.Negative, allowedIds);
        detectedMarkers = new MarkersList();
        sorter = new VectorSorter();
        sortedMarkers = new MarkersListsList();
    }

    private void destroyNativeObjects()
    {
        disposeAndNullify(ref detector);
        disposeAndNullify(ref detectedMarkers);
        disposeAndNullify(ref sorter);
        disposeAndNullify(ref sortedMarkers);
    }

    /// <summary>
    /// Taking the field by ref lets the helper clear the caller's field itself.
    /// </summary>
    private static void disposeAndNullify<T>(ref T o) where T : class, IDisposable
    {
        if (o != null)
        {
            o.Dispose();
            o = null;
        }
    }

    /// <summary>
    /// Passes only for two groups of one id each, begin first: [[b],[e]] passes, [[b,e]] and
    /// [[e],[b]] fail.
    /// </summary>
    private bool isExpectedProgramDetected(IList<IList<int>> ids)
    {
        return ids.Count == 2
            && ids[0].Count == 1 && beginIds.Contains(ids[0][0])
            && ids[1].Count == 1 && endIds.Contains(ids[1][0]);
    }

    private enum DetectionModes
    {
        AUTO,
        MANUAL
    }
}

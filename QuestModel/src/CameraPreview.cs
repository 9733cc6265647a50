/*
 * Runs a live camera preview, detects markers in each frame and turns them into a block program in
 * Translator.instance.Program. StartPreview reads the saved preferences, opens the camera, sizes
 * the preview and builds the detector, sorter and merger, then sets display so Update starts
 * working. Each frame, Update runs the detector and records its return value in a ten-slot ring; a
 * full ring sum opens the wrong-blocks popup. Photo mode smooths the detections over buffered
 * frames and draws overlay markers; Video mode merges sorted lines across frames and shows them
 * live. The button handlers freeze or restart the camera, store or parse the program, and dispose
 * the pipeline through StopCameraPreview.
 */
using UnityEngine;
using UnityEngine.UI;
using Dordeno.CamCap.MediaFoundation;
using Dordeno.Markers;
using System.Linq;
using System;
using I2.Loc;
using System.Collections.Generic;

public class CameraPreview : MonoBehaviour {
    private enum ScanningMode { Photo, Video }

    /// <summary>
    /// The buffer and merger are reset only on a real mode change, and only if they exist; they are
    /// still null when StartPreview calls switchMode before InitializeDetector, and again after
    /// StopCameraPreview.
    /// </summary>
    private ScanningMode CurrentScanningMode {
        get { return currentScanningMode; }
        set {
            if (currentScanningMode != value) {
                if (detectedMarkersBuffer != null) {
                    detectedMarkersBuffer.Reset();
                }

                if (merger != null) {
                    merger.Reset();
                }
            }
            currentScanningMode = value;
        }
    }

    // Objects references
    public RawImage image;

    public BlocksVisualizer visualizer;

    public GameObject ScanModePanel;
	public GameObject WindowFrame;
	public GameObject WindowFrameBackgroundColor;

	[Header("Buttons references")]
    public Button takePhotoButton;
    public Button executeButton;
    public Button retakeButton;
    public Button cancelButton;
	public Button acceptFunctionButton;
	public Button stopVideoButton;

    [Header("Popups")]
    public GameResultPanelController popup;
    public GameObject wrongBlocksPopup;

	[Header("Mode arrows")]
	public GameObject cameraArrow;
	public GameObject photoArrow;

	[Header("Marker instantiating")]
	public GameObject markerContainer;
	public GameObject markerPrefab;

	[Header("Controllers")]
	public FunctionController functionController;
	public ImageRotation imageRotation;

	[Header("Requested camera frame size")]
    public Vector2 reqFrameSize = new Vector2(800,600);
    /// <summary>
    /// Pixel size of the camera stream; CalculatePreviewSize derives the aspect ratio and
    /// previewScale from it.
    /// </summary>
    private Vector2 finalFrameSize;
    /// <summary>
    /// previewOffset and previewScale map camera-pixel coordinates onto the canvas, as set by
    /// CalculatePreviewSize.
    /// </summary>
    private Vector2 previewOffset = new Vector2(0,0);
    private Vector2 previewScale = new Vector2(0,0);
    private readonly int previewPadding = 0;

    /// <summary>
    /// Passed to every Detect call; StartPreview replaces it with the calibrated value when a
    /// defined one is stored.
    /// </summary>
    private LineOrder lineOrder = LineOrder.BottomTop;

    // Detector
    [HideInInspector]
    public bool display;

    private IDetector detector;
    private MarkersList detectedMarkers;
    /// <summary>
    /// Holds up to 8 frames of detections; used in Photo mode, and reset together with the merger.
    /// </summary>
    private CyclicBuffer detectedMarkersBuffer;

    private ISorter sorter;
    private MarkersListsList sortedMarkers;

    /// <summary>
    /// Accumulates lines across frames in Video mode until resetVideoMemory or a mode change resets
    /// it.
    /// </summary>
    private IMerger merger;
    private MarkersListsList mergedMarkers;

    private Device cameraDevice;
    private IList<Range> coreIDs;

	/// <summary>
	/// Ring of the last HISTORY_LENGTH values returned by detector.Detect, written at
	/// forbiddenMarkersIterator and summed each frame.
	/// </summary>
	private List<int> detectedForbidenMarkersHistory;
	private int forbiddenMarkersIterator;
	const int HISTORY_LENGTH = 10;

	private ScanningMode currentScanningMode;
    
	/// <summary>
	/// Number of marker objects created under markerContainer so far; it never shrinks, and
	/// children past the current frame's count are hidden.
	/// </summary>
	private int maxMarkerCount;
	private int currentFrameMarkerCount;

	// Calculating variables
	private float x;
	private float y;
	private float size;

	private float temp; //temp X to use in calculations

	/// <summary>
	/// Loaded from PlayerPrefs in StartPreview; a value of 1 turns on the matching flip in
	/// CalculateDeviceOrientationsAndUserPreferences.
	/// </summary>
	private int UserPrefRotationZ;
	private int UserPrefRotationY;


	/// <summary>
	/// Paired with CamCap.Finalize in OnDestroy.
	/// </summary>
	void Awake() {
        CamCap.Initialize();
    }

    private void Update() {
        if (display) {
            // Advancing the device refreshes cameraDevice.Texture, which the detector reads next.
            if (cameraDevice != null && cameraDevice.State == Device.PlaybackState.Playing) {
                cameraDevice.Update();
            }

            try
            {
                // Detect fills detectedMarkers for this frame, and its integer result goes into
                // the current history slot.
                detectedForbidenMarkersHistory[forbiddenMarkersIterator] = detector.Detect(cameraDevice.Texture, lineOrder, detectedMarkers);
            }
            catch (Exception e)
            {
                Debug.LogError("Detect Error: " + e.ToString() + " " + e.Message);
                throw new Exception(e.ToString());
            }

            // Wraps the slot index, so after slot 9 the next frame writes slot 0.
            forbiddenMarkersIterator = (forbiddenMarkersIterator + 1) % HISTORY_LENGTH;

            // Example: if Detect returns 1 on ten frames in a row, the sum reaches 10. The popup
            // clears display, so this fires once per freeze.
            if ( detectedForbidenMarkersHistory.Sum() >= HISTORY_LENGTH ) {
				showWrongBlocksPopUp();
			}

            switch (CurrentScanningMode) {
            case ScanningMode.Photo:
                // Add stores this frame, then Best overwrites detectedMarkers from the buffer, so
                // both the overlay and TakePhotoButton's sort use the smoothed set.
                detectedMarkersBuffer.Add(detectedMarkers);
                detectedMarkersBuffer.Best(detectedMarkers);
                drawDetectedMarkers(detectedMarkers.Vertices);
                break;

            case ScanningMode.Video:

                // Lines are sorted for this frame and then folded into mergedMarkers, which keeps
                // growing across frames.
                sorter.Sort(detectedMarkers, sortedMarkers);
                merger.Merge(sortedMarkers, mergedMarkers);

                int[][] program = mergedMarkers.Ids.Select(l => l.ToArray()).ToArray();
                // Passes false, while TakePhotoButton passes true for Photo mode.
                visualizer.visualizeProgram(program, false);
                break;
            }
        }
    }

    void OnDisable() {
        // Undoes StartPreview's SetAsLastSibling and hides the frame background.
        WindowFrame.transform.SetAsFirstSibling();
		WindowFrameBackgroundColor.SetActive(false);

		// Stop has to come first so that the Stopped check below passes and the device is disabled
		// and disposed; clearing the field makes the next InitializeCameraDevice open a fresh
		// device.
		if (cameraDevice != null && cameraDevice.State == Device.PlaybackState.Playing)
        {
            cameraDevice.Stop();
        }
        if (cameraDevice != null && cameraDevice.State == Device.PlaybackState.Stopped)
        {
            cameraDevice.Disable();
            cameraDevice.Dispose();
        }
        cameraDevice = null;
    }

    private void OnDestroy() {
        CamCap.Finalize();
    }

    /// <summary>
    /// Freezes the camera and detection, and leaves only retake, cancel and a non-interactable
    /// execute button; RetakeButton and CancelButton make execute interactable again and hide the
    /// popup.
    /// </summary>
    private void showWrongBlocksPopUp() {
        display = false;
        cameraDevice.Stop();
        ScanModePanel.SetActive(false);

        takePhotoButton.gameObject.SetActive(false);
		stopVideoButton.gameObject.SetActive(false);
        retakeButton.gameObject.SetActive(true);
        cancelButton.gameObject.SetActive(true);
        executeButton.gameObject.SetActive(true);
        executeButton.interactable = false;

        wrongBlocksPopup.SetActive(true);
        


    }
   
   
	 
	/// <summary>
	/// Keeps a pool of marker objects that only grows. Example: a frame with 3 markers creates
	/// children 0 to 2; a later frame with 1 marker shows child 0 and hides children 1 and 2.
	/// </summary>
	private void drawDetectedMarkers(IList<Vector2[]> vertices) {

		currentFrameMarkerCount = vertices.Count;

		if (maxMarkerCount < currentFrameMarkerCount)
		{
			for (int i = maxMarkerCount; i < currentFrameMarkerCount; i++)
			{
				GameObject instance = Instantiate(markerPrefab);
				instance.transform.SetParent(markerContainer.transform);
			}
			maxMarkerCount = currentFrameMarkerCount;
		}


		// Iterator sets a marker in every single block in a currently read image
		for (int i = 0; i < vertices.Count; i++)
		{
			// Child index i assumes markerContainer holds these instances in creation order.
			Transform marker = markerContainer.transform.GetChild(i);
			marker.gameObject.SetActive(true);

			// this loop is used for calculating centers of block's markers
			// calculations give coordinates for every single marker
			x = 0.0f;
			y = 0.0f;
			// The centre is the mean of the four corners. Example: corners (0,0), (10,0), (10,10),
			// (0,10) give (5,5); with previewScale 0.5 and previewOffset (100,0) that becomes
			// (102.5, 2.5).
			for (int j = 0; j < 4; j++)
			{
				x += vertices[i][j].x;
				y += vertices[i][j].y;
			}
			x /= 4;
			y /= 4;
			x *= previewScale.x;
			y *= previewScale.y;
			x += previewOffset.x;
			y += previewOffset.y;

			// Turns canvas units into a world position before the screen-based flips are applied.
			x *= image.rectTransform.lossyScale.x;
			y *= image.rectTransform.lossyScale.y;

			CalculateDeviceOrientationsAndUserPreferences();

			// after calculations calculated values are being set in the required marker
			marker.transform.position = new Vector2(x, y);
			// Marker size comes from the corner 0 to corner 2 diagonal. Example: a 100-pixel
			// diagonal at previewScale 1 gives localScale 1.
			size = Vector2.Distance(vertices[i][0], vertices[i][2]);
			marker.transform.localScale = new Vector2((size * previewScale.x) / 100, (size * previewScale.y) / 100);
		}

		// Iterator sets markers from currentFrameMarkerCount to maxMarkerCount as inactive
		//
		// markers that are outside from the current frame's markers range are still active
		// and show results from the previous detection
		// because of that we need to make them inactive and not visible to the user
		for (int i = currentFrameMarkerCount; i < maxMarkerCount; i++)
		{
			Transform marker = markerContainer.transform.GetChild(i);
			marker.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Both flips can apply. With Z and Y both set to 1, x goes to width - x and then back to x,
	/// while y ends up as height - y.
	/// </summary>
	private void CalculateDeviceOrientationsAndUserPreferences()
	{
		if (UserPrefRotationZ == 1)
		{
			FlipVerticalAndHorizontal();
		}

		if (UserPrefRotationY == 1)
		{
			FlipVertical();
		}
		
	}

	/// <summary>
	/// Mirrors x across the screen width.
	/// </summary>
	private void FlipVertical()
	{
		x = Screen.width - x;
	}

	/// <summary>
	/// Mirrors y across the screen height.
	/// </summary>
	private void FlipHorizontal()
	{
		y = Screen.height - y;
	}

	private void FlipVerticalAndHorizontal()
	{
		x = Screen.width - x;
		y = Screen.height - y;
	}

	/// <summary>
	/// Example on a 1920x1080 screen: (100,200) becomes (200,980).
	/// </summary>
	private void RotateClockwise ()
	{
		temp = x;
		x = y;
		y = Screen.height - temp;
	}

	/// <summary>
	/// Example on a 1920x1080 screen: (100,200) becomes (1720,100).
	/// </summary>
	private void RotateCounterClockwise ()
	{
		temp = x;
		x = Screen.width - y;
		y = temp;
	}

	private void RotateClockwiseAndFlipVertical ()
	{
		temp = x;
		x = y;
		y = x;
	}

	/// <summary>
	/// Example on a 1920x1080 screen: (100,200) becomes (1720,980).
	/// </summary>
	private void RotateCounterClockwiseAndFlipVertical ()
	{
		temp = x;
		x = Screen.width - y;
		y = Screen.height - temp;
	}



    /// <summary>
    /// Opens the chosen camera, binds its texture to the preview image and sets the frame size.
    /// With no devices, cameraDevice stays null, this object is deactivated (which runs OnDisable)
    /// and a lose popup is shown, so StartPreview skips the detector setup.
    /// </summary>
    private void InitializeCameraDevice() {
        DeviceList devices = new DeviceList();
        devices.Update();

        if (devices.Length == 0) {
            cameraDevice = null;

            this.gameObject.SetActive(false);
            popup.ShowLoseWindow(ScriptLocalization.Popup_Lose.CannotOpenCamera, false);

            return;
        }

        uint cameraIndex = 0;

        if (PlayerPrefs.HasKey(ChooseCameraPanel.CAMERA_INDEX_USER_PREF)) {
            int cameraIndexPref = PlayerPrefs.GetInt(ChooseCameraPanel.CAMERA_INDEX_USER_PREF);
            // The stored index is used when it is less than the device count; otherwise the camera
            // at index 0 is used.
            if (cameraIndexPref < devices.Length) {
                cameraIndex = (uint) cameraIndexPref;
            }
			imageRotation.SetCameraFrontFacing(false);
		}

        try {
            cameraDevice = devices[cameraIndex];
            cameraDevice.Enable();

            using (StreamFormatList streamFormats = cameraDevice.StreamFormatList) {
                // The first listed stream format is used; the using blocks dispose the list and
                // format wrappers once the format is assigned.
                using (StreamFormat streamFormat = streamFormats[0]) {
                    cameraDevice.StreamFormat = streamFormat;
                }
            }
            cameraDevice.Play();

            image.texture = cameraDevice.Texture;
        } catch (Exception e) {
            Debug.LogError("Detect Error: " + e.ToString() + " " + e.Message);
            throw new Exception(e.ToString());
        }


        // The real stream size is used when playback started; otherwise the requested size keeps
        // the preview math working.
        if (cameraDevice != null && cameraDevice.State == Device.PlaybackState.Playing) {
            using (StreamFormat streamFormat = cameraDevice.StreamFormat) {
                finalFrameSize = new Vector2(streamFormat.Width, streamFormat.Height);
            }
        }
        else {
            Debug.LogError("Cannot play webcam!");
            finalFrameSize = reqFrameSize;
        }

        CalculatePreviewSize ();

    }

    /// <summary>
    /// Builds a fresh ArUco detector in negative mode, limited to the block manager's allowed and
    /// forbidden ids, plus new result containers, a sorter and a merger. StopCameraPreview disposes
    /// all of them, so this must run again before Update uses them.
    /// </summary>
    private void InitializeDetector() {

        try
        {
            detector = new Detector(MarkerType.Aruco, DetectionMode.Negative)
            {
                AllowedIds = Translator.instance.blocksManager.AllowedIDs,
                ForbiddenIds = Translator.instance.blocksManager.ForbiddenList
            };
        }
        catch (Exception e)
        {
            Debug.LogError("Detect Error: " + e.ToString() + " " + e.Message);
            throw new Exception(e.ToString());
        }

        detectedMarkers = new MarkersList();
        detectedMarkersBuffer = new CyclicBuffer(8);

        sorter = new VectorSorter();
        sortedMarkers = new MarkersListsList();
        mergedMarkers = new MarkersListsList();

		// The merger is given the core, starting and end block ids.
		merger = new CumulativeMerger(Translator.instance.blocksManager.CoreIDS, Translator.instance.blocksManager.StartingIDS, Translator.instance.blocksManager.EndIDS);
	}

	/// <summary>
	/// Fits the frame into the canvas while keeping its aspect ratio. Example: an 800x600 frame on
	/// a 1920x1080 canvas has ratio 1.333, 1.333*1080 = 1440 fits in 1920, so the size is
	/// 1440x1080, the offset is (240,0) and the scale is (1.8,1.8).
	/// </summary>
	public void CalculatePreviewSize () {
        
        float ratio = finalFrameSize.x / finalFrameSize.y;
		
		RectTransform canvasRect = GameObject.FindGameObjectWithTag("Canvas").GetComponent<RectTransform>();

        float maxW = canvasRect.sizeDelta.x - 2 * previewPadding, maxH = canvasRect.sizeDelta.y - 2 * previewPadding;

        if (ratio * maxH > maxW) {
            image.rectTransform.sizeDelta = new Vector2(maxW, maxW / ratio);
        }
        else {
            image.rectTransform.sizeDelta = new Vector2(ratio * maxH, maxH);
        }

		previewOffset = new Vector2((canvasRect.sizeDelta.x - image.rectTransform.sizeDelta.x) / 2,
                                         (canvasRect.sizeDelta.y - image.rectTransform.sizeDelta.y) / 2);

        previewScale = new Vector2(image.rectTransform.sizeDelta.x / finalFrameSize.x, image.rectTransform.sizeDelta.y / finalFrameSize.y);

    }



    /// <summary>
    /// UI entry point: 0 selects Photo and 1 selects Video; any other value does nothing.
    /// </summary>
    public void SwitchMode(int mode) {
        if (mode == 0) {
            switchMode(ScanningMode.Photo);
        }
        if (mode == 1) {
            switchMode(ScanningMode.Video);
        }

    }

    /// <summary>
    /// With only two modes, a request that differs from the current one always means the other
    /// mode, so branching on the current mode picks the target.
    /// </summary>
    private void switchMode(ScanningMode mode) {
        if (mode == CurrentScanningMode) {
            return;
        }

        if (CurrentScanningMode == ScanningMode.Photo) {

			// reset marker icon count
			for (int i = 0; i < maxMarkerCount; i++)
			{
				Transform marker = markerContainer.transform.GetChild(i);
				marker.gameObject.SetActive(false);
			}

			retakeButton.gameObject.SetActive(true);
            takePhotoButton.gameObject.SetActive(false);
            stopVideoButton.gameObject.SetActive(true);
            CurrentScanningMode = ScanningMode.Video;
			cameraArrow.SetActive(true);
			photoArrow.SetActive(false);
			// The visualizer background is semi-transparent (alpha 0.4) in Video mode and fully
			// transparent in Photo mode.
			Color color = visualizer.gameObject.GetComponent<Image>().color;
			color.a = 0.4F;
			visualizer.gameObject.GetComponent<Image>().color = color;

		} else {
			retakeButton.gameObject.SetActive(false);
            takePhotoButton.gameObject.SetActive(true);
            stopVideoButton.gameObject.SetActive(false);
            CurrentScanningMode = ScanningMode.Photo;
            closeVisualizationPanel();
			cameraArrow.SetActive(false);
			photoArrow.SetActive(true);
			Color color = visualizer.gameObject.GetComponent<Image>().color;
			color.a = 0.0F;
			visualizer.gameObject.GetComponent<Image>().color = color;
		}

    }

    /// <summary>
    /// The order matters. The history is rebuilt before Update can index it, switchMode runs while
    /// the pipeline is still null, the detector is built only when a camera opened, and display is
    /// set last. currentScanningMode starts as Photo, the enum default, so the first call really
    /// switches to Video.
    /// </summary>
    public void StartPreview() {
		
		UserPrefRotationZ = PlayerPrefs.GetInt(ChooseCameraPanel.CAMERA_ROT_Z_USER_PREF, 0);
		UserPrefRotationY = PlayerPrefs.GetInt(ChooseCameraPanel.CAMERA_ROT_Y_USER_PREF, 0);

		// The line order found by calibration: BottomTop when none is stored; an unknown value is ignored.
		LineOrder storedLineOrder = (LineOrder) PlayerPrefs.GetInt(CalibrateCameraPanel.CalibrationResultKey, (int) LineOrder.BottomTop);
		if (Enum.IsDefined(typeof(LineOrder), storedLineOrder)) {
			lineOrder = storedLineOrder;
		}

		forbiddenMarkersIterator = 0;
        detectedForbidenMarkersHistory = new List<int>();
        for (int i = 0; i < HISTORY_LENGTH; i++) {
            detectedForbidenMarkersHistory.Add(0);
        }

        ScanModePanel.SetActive(true);

        WindowFrame.transform.SetAsLastSibling();
		WindowFrameBackgroundColor.SetActive(true);

		switchMode(ScanningMode.Video);

        InitializeCameraDevice();

        if (cameraDevice != null)
        {
            if (cameraDevice != null && cameraDevice.State != Device.PlaybackState.Playing)
            {
                cameraDevice.Play();
            }

            takePhotoButton.gameObject.SetActive(false);
            executeButton.gameObject.SetActive(false);
            // Retake is visible only in Video mode, where it clears the accumulated merge.
            retakeButton.gameObject.SetActive(CurrentScanningMode == ScanningMode.Photo ? false : true);
            cancelButton.gameObject.SetActive(true);
			acceptFunctionButton.gameObject.SetActive(false);
			stopVideoButton.gameObject.SetActive(true);

            EnablePotraitOrientation();

			InitializeDetector();

            display = true;
        }
        else
        {
            Debug.LogWarning("StartPreview cameraDevice is null :(");
        }

		
		
	}

    /// <summary>
    /// Disposes and clears every pipeline object; Update must not run with display set until
    /// InitializeDetector runs again.
    /// </summary>
    private void StopCameraPreview() {
        detectedMarkersBuffer.Dispose(); detectedMarkersBuffer = null;
        detectedMarkers.Dispose(); detectedMarkers = null;
        detector.Dispose(); detector = null;

        sorter.Dispose(); sorter = null;
        merger.Dispose(); merger = null;
        sortedMarkers.Dispose(); sortedMarkers = null;
        mergedMarkers.Dispose(); mergedMarkers = null;
    }


    /// <summary>
    /// Freezes the camera and stores the program in Translator: in Photo mode by sorting the
    /// smoothed detections, in Video mode from the merged lines.
    /// </summary>
    public void TakePhotoButton() {
        display = false;
        cameraDevice.Stop();
        ScanModePanel.SetActive(false);

        switch (CurrentScanningMode) {
            case ScanningMode.Photo:
                sorter.Sort(detectedMarkers, sortedMarkers);
                Translator.instance.Program = sortedMarkers.Ids.Select(l => l.ToArray()).ToArray();
                break;

            case ScanningMode.Video:
                Translator.instance.Program = mergedMarkers.Ids.Select(l => l.ToArray()).ToArray();
                break;
        }

        bool isFunctionDefinition = false;
        // A first line with at least two blocks that starts with a DEFINE_FUNCTION block is a
        // function definition, and it gets the accept button instead of execute.
        if (Translator.instance.Program.Length > 0 && Translator.instance.Program[0].Length > 1) {
            if (Translator.instance.blocksManager.isBlockTypeOf(Translator.instance.Program[0][0], BlockLocalizeConfig.Blocks.DEFINE_FUNCTION.ToString())) {
                executeButton.gameObject.SetActive(false);
                acceptFunctionButton.gameObject.SetActive(true);
                ScanModePanel.SetActive(false);
                isFunctionDefinition = true;
            }
        }
        if (!isFunctionDefinition) {
            executeButton.interactable = true;
            executeButton.gameObject.SetActive(true);
            acceptFunctionButton.gameObject.SetActive(false);
        }

        takePhotoButton.gameObject.SetActive(false);
		stopVideoButton.gameObject.SetActive(false);
        retakeButton.gameObject.SetActive(true);
        cancelButton.gameObject.SetActive(true);
        
        
        visualizer.visualizeProgram(Translator.instance.Program, CurrentScanningMode == ScanningMode.Photo ? true : false);

    }

    /// <summary>
    /// The block after DEFINE_FUNCTION picks function A, B or C, which is registered with
    /// functionController; the function name is kept so it can be removed if parsing fails.
    /// </summary>
    public void AcceptFunctionButton() {
        closeVisualizationPanel();
        string fname = string.Empty;

        if (Translator.instance.blocksManager.isBlockTypeOf(Translator.instance.Program[0][1], BlockLocalizeConfig.Blocks.FUNCTION_A.ToString())) {
            fname = "A";
            functionController.AddFunction("A");
        }
        else if (Translator.instance.blocksManager.isBlockTypeOf(Translator.instance.Program[0][1], BlockLocalizeConfig.Blocks.FUNCTION_B.ToString())) {
            fname = "B";
            functionController.AddFunction("B");
        }
        else if (Translator.instance.blocksManager.isBlockTypeOf(Translator.instance.Program[0][1], BlockLocalizeConfig.Blocks.FUNCTION_C.ToString())) {
            fname = "C";
            functionController.AddFunction("C");
        }
        // Replaces the program with two one-block lines, BEGIN and END (the first id of each), and
        // parses that in place of the definition.
        Translator.instance.Program = new int[2][];
        Translator.instance.Program[0] = new int[1];
        Translator.instance.Program[1] = new int[1];

        Translator.instance.Program[0][0] = Translator.instance.blocksManager.getIDListByName(BlockLocalizeConfig.Blocks.BEGIN.ToString())[0];
        Translator.instance.Program[1][0] = Translator.instance.blocksManager.getIDListByName(BlockLocalizeConfig.Blocks.END.ToString())[0];

        bool isSuccess = Translator.instance.Parse();

        // On failure the camera stays stopped and the lose popup takes over.
        if (!isSuccess) {
            Translator.instance.removeFunction(fname);
            popup.ShowLoseWindow(Translator.instance.getMessageError(), false);
            return;
        }

        cameraDevice.Play();
        display = true;

        functionController.EnablePanel();

        if (CurrentScanningMode == ScanningMode.Photo) {
            takePhotoButton.gameObject.SetActive(true);
            retakeButton.gameObject.SetActive(false);
        }
        else
        {
			stopVideoButton.gameObject.SetActive(true);
			retakeButton.gameObject.SetActive(true);
            // In Video mode, the merge from before the definition is cleared so scanning starts
            // fresh.
            resetVideoMemory();
        }
        executeButton.gameObject.SetActive(false);
        acceptFunctionButton.gameObject.SetActive(false);
        cancelButton.gameObject.SetActive(true);
        ScanModePanel.SetActive(true);
    }

    public void ExecuteButton() {
        closeVisualizationPanel();
        // The pipeline is torn down before parsing, so going back to scanning needs StartPreview.
        StopCameraPreview();
        DisablePotraitOrientation();

        // Program.Length counts lines; with no lines, the cannot-find-markers popup is shown.
        if (Translator.instance.Program.Length == 0)
        {
            popup.ShowLoseWindow(ScriptLocalization.Popup_Lose.CannotFindMarkers, false);
        }
        else
        {
            bool isSuccess = Translator.instance.Parse();

            if (!isSuccess)
            {
                popup.ShowLoseWindow(Translator.instance.getMessageError(), false);
                return;
            }
            // The parsed program goes to the CommandList found by tag, and the Commander starts
            // running it.
            var commandList = GameObject.FindGameObjectWithTag("CommandList").GetComponent<CommandList>();
            if (commandList != null)
            {
                commandList.setMarkersAndCount(Translator.instance.Program);
            }
            else
            {
                Debug.LogWarning("Cannot find CommandList object");
            }

          
            GameObject.FindGameObjectWithTag("Commander").GetComponent<Commander>().StartExecutingProgram();
        }
    }

    public void RetakeButton() {

        // The scan mode panel is shown again unless a MakePhotoTutorialSceneController exists in
        // the scene.
        if (FindObjectOfType<MakePhotoTutorialSceneController>() == null) {
            ScanModePanel.SetActive(true);
        }
        executeButton.interactable = true;
        wrongBlocksPopup.SetActive(false);

        // Without clearing the history, the old sum could reopen the wrong-blocks popup on the
        // first frame.
        ClearForbidenHistory();

        switch (CurrentScanningMode) {
            case ScanningMode.Photo:
                closeVisualizationPanel();
                cameraDevice.Play();
                display = true;

                takePhotoButton.gameObject.SetActive(true);
                executeButton.gameObject.SetActive(false);
				acceptFunctionButton.gameObject.SetActive(false);
				retakeButton.gameObject.SetActive(false);
                cancelButton.gameObject.SetActive(true);
                break;

            case ScanningMode.Video:
                // While still live, Video only needs its accumulated merge and visualization
                // cleared; when frozen it also restores the buttons and restarts the camera.
                if (display) {
                    resetVideoMemory();
					visualizer.clearCurrentVisualization();
				} else {
					stopVideoButton.gameObject.SetActive(true);
                    executeButton.gameObject.SetActive(false);
 					acceptFunctionButton.gameObject.SetActive(false);
					retakeButton.gameObject.SetActive(true);
                    cancelButton.gameObject.SetActive(true);
					detectedMarkersBuffer.Reset();
					merger.Reset();
					visualizer.clearCurrentVisualization();
					cameraDevice.Play();
					display = true;
				}
				break;
        }
        // The texture is re-bound after a restart.
        image.texture = cameraDevice.Texture;

    }

    public void CancelButton() {
        executeButton.interactable = true;
        wrongBlocksPopup.SetActive(false);

        closeVisualizationPanel();
        // display is cleared before StopCameraPreview, so Update stops touching the objects it
        // disposes.
        display = false;

        StopCameraPreview();
        DisablePotraitOrientation();
    }



    private void closeVisualizationPanel() {
        visualizer.clearCurrentVisualization();
    }

    private void resetVideoMemory() {
        detectedMarkersBuffer.Reset();
        merger.Reset();
    }

    private void ClearForbidenHistory() {
        // Only the values are zeroed; the write position stays where it is, because only the sum
        // is checked.
        for (int i = 0; i < detectedForbidenMarkersHistory.Count; i++) {
            detectedForbidenMarkersHistory[i] = 0;
        }
    }

    private void EnablePotraitOrientation() {
        // Portrait autorotation is allowed only while the preview runs.
        Screen.autorotateToPortrait = true;
        Screen.autorotateToPortraitUpsideDown = true;
    }

    private void DisablePotraitOrientation() {
        Screen.autorotateToPortrait = false;
        Screen.autorotateToPortraitUpsideDown = false;

        // Forcing LandscapeLeft first moves a portrait screen out of portrait; switching back to
        // AutoRotation then lets the screen rotate among the orientations still allowed.
        if (Screen.orientation == ScreenOrientation.PortraitUpsideDown ||
            Screen.orientation == ScreenOrientation.Portrait)
        {
            Screen.orientation = ScreenOrientation.LandscapeLeft;
        }

        Screen.orientation = ScreenOrientation.AutoRotation;
    }
}

/*
 * Shows a webcam preview, crops the centre square of each frame and decodes it as a QR code on a
 * background task, then reads the decoded text as a Base64-serialized quest. Show and
 * StartScanning set up the camera and layers, and LateUpdate drives scanning while the webcam
 * plays. The background task hands its result back through decodedText, which the next LateUpdate
 * consumes on the main thread; isDecoding keeps at most one decode running. A decoded quest stops
 * the camera and shows a preview whose play, edit and save buttons raise events carrying that
 * quest, while a failed deserialization shows the invalid-code layer.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Networking;
using ZXing;

public class QuestQRCodeScanner : MonoBehaviour
{
	[System.Serializable]public class QuestRelatedEvent : UnityEvent<QuestModel.Quest> {}

	[Tooltip("Created device camera resolution could be different - depends of hardware.")]
    public Vector2Int cameraResolution = new Vector2Int(640, 480);

	[Header("GUI")]
    public RawImage cameraPreview;
    public QuestThumbnail questThumbnail;

    [Header("GUI - layers")]
	public GameObject noCameraFoundLayer;
	public GameObject cameraPreviewLayer;
	public GameObject questPreviewLayer;
	public GameObject invalidQRCodeLayer;

	[Header("GUI - decoded quest request buttons")]
	public Button playQuestButton;
	public Button editQuestButton;
	public Button saveQuestButton;

	[Header("Events")]
	public QuestRelatedEvent onPlayDecodedQuestRequest;
	public QuestRelatedEvent onEditDecodedQuestRequest;
	public QuestRelatedEvent onSaveDecodedQuestRequest;

	protected WebCamTexture webcam;
	protected int webcamWidth;
	protected int webcamHeight;

	protected BarcodeReader barReader;
	protected int blockSize;
	protected Color32[] tempColorArray;
	protected bool isDecoding = false;
	protected string decodedText;
	protected QuestModel.Quest decodedQuest;

	protected void Start()
	{
		if(playQuestButton != null)
			playQuestButton.onClick.AddListener(() => onPlayDecodedQuestRequest.Invoke(decodedQuest));

		if(editQuestButton != null)
			editQuestButton.onClick.AddListener(() => onEditDecodedQuestRequest.Invoke(decodedQuest));

		if(saveQuestButton != null)
			saveQuestButton.onClick.AddListener(() => onSaveDecodedQuestRequest.Invoke(decodedQuest));
	}

	public void Show()
	{
		this.gameObject.SetActive(true);

		StartScanning();
	}

	public void Hide()
	{
		if(webcam != null && webcam.isPlaying)
		{
			webcam.Stop();
		}
		this.gameObject.SetActive(false);
	}

	public void StartScanning()
	{
		decodedQuest = null;
		noCameraFoundLayer.SetActive(false);
		cameraPreviewLayer.SetActive(false);
		invalidQRCodeLayer.SetActive(false);
		questPreviewLayer.SetActive(false);

		webcam = FindAndInitPreferedWebcam();

		if(webcam == null)
		{
			noCameraFoundLayer.SetActive(true);
			return;
		}

		cameraPreview.texture = webcam;
        webcam.Play();
		// The reader is created once and reused across scans; AutoRotate and TryInverted let ZXing
		// also try rotated and colour-inverted images.
		barReader = barReader ?? new BarcodeReader() { AutoRotate = true, TryInverted = true };

		cameraPreviewLayer.SetActive(true);
	}

	protected void LateUpdate()
	{
		if(webcam == null || !webcam.isPlaying)
		{
			return;
		}

		ProcessQRCodeScanning();
	}

	protected void ProcessQRCodeScanning()
	{
		// decodedText is written by the background task and handled here on the main thread, where
		// Unity objects may be touched, then cleared so it is acted on once.
		if(decodedText != null)
		{
			OnQRCodeDecoded(decodedText);
			decodedText = null;
		}

		if(!webcam.isPlaying || isDecoding)
        {
            return;
        }

        // The crop square is recomputed on first run or when the texture size changes, since the
        // device may deliver a size other than the one requested. For 640 x 480: the minimum is
        // 480, blockSize is 384, and the margins are (640-384)/2 = 128 and (480-384)/2 = 48.
        if(blockSize == 0 || webcamWidth != webcam.width || webcamHeight != webcam.height)
        {
			webcamWidth = webcam.width;
			webcamHeight = webcam.height;
			blockSize = (int)(0.80f * System.Math.Min(webcam.width, webcam.height));
			tempColorArray = new Color32[blockSize * blockSize];
        }

		int noMarginX = (webcam.width - blockSize) / 2;
		int noMarginY = (webcam.height - blockSize) / 2;
		Color[] pixel32 = webcam.GetPixels(noMarginX, noMarginY, blockSize, blockSize);

        // Converts the 0..1 float channels to bytes for ZXing and forces alpha opaque; both arrays
        // use the same index i + j * blockSize.
        for(int i = 0; i != blockSize; ++i)
        {
			for(int j = 0; j != blockSize; ++j)
            {
				tempColorArray[i + j * blockSize].r = (byte)(pixel32[i + j * blockSize].r * 255);
				tempColorArray[i + j * blockSize].g = (byte)(pixel32[i + j * blockSize].g * 255);
				tempColorArray[i + j * blockSize].b = (byte)(pixel32[i + j * blockSize].b * 255);
				tempColorArray[i + j * blockSize].a = 255;
            }
        }

        // Set before the task starts so later frames skip capture, leaving tempColorArray
        // untouched while the task reads it.
        isDecoding = true;

        Loom.RunAsync(() =>
        {
            // Any decoding exception is swallowed so isDecoding is still reset and scanning goes
            // on with the next frame.
            try
            {
                // decode the current frame
                var result = barReader.Decode(tempColorArray, blockSize, blockSize);

                if(result != null)
                {
                    decodedText = result.Text;
				}

            }
            catch(System.Exception)
            {}

            // Release the semaphore
            isDecoding = false;
        });
	}

	protected void OnQRCodeDecoded(string decodedString)
	{
		QuestModel.QuestByteSerializer serializer = new QuestModel.QuestByteSerializer();
		try
		{
			// Text that is not a valid Base64 quest throws here and shows the invalid-code layer
			// instead.
			decodedQuest = serializer.DeserializeFromBase64(decodedString);
			OnQuestDeserialized(decodedQuest);
		}
		catch(System.Exception)
		{
			OnInvalidQRCode();
		}
	}

	protected void OnQuestDeserialized(QuestModel.Quest quest)
	{
		// Stopping the camera also ends scanning in LateUpdate until StartScanning runs again.
		webcam.Stop();

		questThumbnail.SetQuest(quest);
		questPreviewLayer.SetActive(true);
	}

	protected void OnInvalidQRCode()
	{
		webcam.Stop();

		invalidQRCodeLayer.SetActive(true);
	}

	protected WebCamTexture FindAndInitPreferedWebcam()
	{
		if(WebCamTexture.devices.Length == 0)
		{
			return null;
		}

		// Uses the camera index saved by the camera chooser; an index beyond the current device
		// count falls back to the first device.
		int prefIndex = PlayerPrefs.GetInt(ChooseCameraPanel.CAMERA_INDEX_USER_PREF, 0);
		if(prefIndex >= WebCamTexture.devices.Length)
		{
			prefIndex = 0;
		}
		WebCamTexture webcamTexture = new WebCamTexture(WebCamTexture.devices[prefIndex].name, cameraResolution.x, cameraResolution.y);

		// Tells the preview's rotation component whether the camera faces the user; cameraPreview
		// must carry that component.
		ImageRotation imageRotation = cameraPreview.transform.GetComponent<ImageRotation>();
		imageRotation.SetCameraFrontFacing(WebCamTexture.devices[prefIndex].isFrontFacing);

		return webcamTexture;
	}
}

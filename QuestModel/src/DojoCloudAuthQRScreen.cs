/*
 * Reads login credentials from a QR code seen by a device camera. Show opens the preferred webcam
 * and starts the preview. Each LateUpdate crops a centred square from the frame, converts it to
 * Color32 and passes it to the barcode reader through Loom.RunAsync, while isDecoding keeps one
 * decode in flight. A later LateUpdate picks up the decoded text and checks its format. A valid
 * code becomes auth data for onAuthDataEntered and an invalid one shows a layer; both outcomes
 * stop the camera.
 */
using System;
using System.Text.RegularExpressions;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using ZXing;

public class DojoCloudAuthQRScreen : AbstractDojoAuthScreen
{
    [Header("GUI")]
    public RawImage cameraPreview = null;

    [Tooltip("Created device camera resolution could be different - depends of hardware.")]
    public Vector2Int cameraResolution = new Vector2Int(640, 480);

    [Header("GUI - layers")]
    public GameObject noCameraFoundLayer = null;
    public GameObject cameraPreviewLayer = null;
    public GameObject invalidQRCodeLayer = null;

    /// <summary>
    /// Replaced with a fresh texture each time StartScanning runs. Its reported size is compared
    /// with webcamWidth and webcamHeight to tell when the scan buffers need rebuilding.
    /// </summary>
    private WebCamTexture webcam;
    private int webcamWidth;
    private int webcamHeight;

    protected BarcodeReader barReader = null;
    protected int blockSize = 0;
    protected Color32[] tempColorArray = null;

    /// <summary>
    /// These two fields pass results between the decode callback and LateUpdate. The callback
    /// writes decodedText and clears isDecoding, and LateUpdate consumes decodedText and sets it
    /// back to null.
    /// </summary>
    protected bool isDecoding = false;
    protected string decodedText = null;


    public override void Show()
    {
        base.Show();
        StartScanning();
    }

    public override void Hide()
    {
        if(webcam != null && webcam.isPlaying)
        {
            webcam.Stop();
        }

        base.Hide();
    }

    /// <summary>
    /// Calling this again restarts scanning after an invalid code. It resets all three layers and
    /// creates a new WebCamTexture, but the barcode reader is created once and reused.
    /// </summary>
    public void StartScanning()
    {
        noCameraFoundLayer.SetActive(false);
        cameraPreviewLayer.SetActive(false);
        invalidQRCodeLayer.SetActive(false);

        // find & init web camera
        webcam = FindAndInitPreferedWebcam();
        if(webcam == null)
        {
            noCameraFoundLayer.SetActive(true);
            return;
        }

        // display camera preview
        cameraPreview.texture = webcam;
        webcam.Play();

        // init QR reader
        barReader = barReader ?? new BarcodeReader
        {
            AutoRotate = true,
            TryInverted = true
        };

        // finally everything is okay - show camera preview
        cameraPreviewLayer.SetActive(true);
    }

    private void LateUpdate()
    {
        // if we don't have a valid webcam or it's not ready, break
        if(webcam == null || webcam.isPlaying == false)
        {
            return;
        }

        // update barcode scanning
        ProcessQRCodeScanning();
    }


    private void ProcessQRCodeScanning()
    {
        // if there is a decoded text ready
        if(decodedText != null)
        {
            // The text is handled here on a later LateUpdate, not inside the decode callback, and
            // it is cleared so each text is handled once.
            OnQRCodeDecoded(decodedText);
            decodedText = null;
        }

        // still writing / scanning previous input or haven't received a new image
        if(webcam.isPlaying == false || isDecoding)
        {
            return;
        }

        // initialise webcam scanning
        if(blockSize == 0 ||
            webcamWidth != webcam.width ||
            webcamHeight != webcam.height)
        {
            webcamWidth = webcam.width;
            webcamHeight = webcam.height;

            // size of the scan approximately 80% shortest side
            blockSize = (int)(0.8f * Math.Min(webcam.width, webcam.height));
            tempColorArray = new Color32[blockSize * blockSize];
        }

        // block offset
        int blockOffsetX = (webcam.width - blockSize) / 2;
        int blockOffsetY = (webcam.height - blockSize) / 2;

        // decode the current frame asynchronous
        Color[] colors = webcam.GetPixels(blockOffsetX, blockOffsetY, blockSize, blockSize);
        // Both arrays use the same x + y*blockSize layout. Each float channel from 0 to 1 is
        // scaled to a byte, and alpha is forced opaque.
        for (int x = 0; x != blockSize; x++)
        {
            for (int y = 0; y != blockSize; y++)
            {
                tempColorArray[x + y * blockSize].r = (byte)(colors[x + y * blockSize].r * 255);
                tempColorArray[x + y * blockSize].g = (byte)(colors[x + y * blockSize].g * 255);
                tempColorArray[x + y * blockSize].b = (byte)(colors[x + y * blockSize].b * 255);
                tempColorArray[x + y * blockSize].a = 255;
            }
        }

        // Set before the hand-off, so later frames skip scanning until this decode ends. It is
        // cleared even when Decode throws, because the exception is swallowed and just gives no
        // text.
        isDecoding = true;
        Loom.RunAsync(() =>
        {
            try
            {
                Result result = barReader.Decode(tempColorArray, blockSize, blockSize);
                if (result != null)
                {
                    decodedText = result.Text;
                }
            }
            catch(Exception)
            {
            }

            isDecoding = false;
        });
    }


    /// <summary>
    /// The regex accepts a fixed Base64 prefix followed by exactly three colon-separated Base64
    /// segments (letters, digits, + and /, with up to two = pads). A segment may be empty. Split
    /// then gives four parts, and index 0 is the prefix.
    /// </summary>
    protected void OnQRCodeDecoded(string decodedString)
    {
        // check if we have a valid DojoCloud QR code
        if(Regex.IsMatch(decodedString, "^ZG9qbw==(:[a-zA-Z0-9\\+/]*={0,2}){3}$"))
        {
            // extract login data
            string[] splitStr = decodedString.Split(':');
            // Each segment is decoded as UTF-8, in the order institution id, username, password.
            string institutionId = Encoding.UTF8.GetString(Convert.FromBase64String(splitStr[1]));
            string username = Encoding.UTF8.GetString(Convert.FromBase64String(splitStr[2]));
            string password = Encoding.UTF8.GetString(Convert.FromBase64String(splitStr[3]));

            OnAuthDataDecoded(new DojoCloudService.DojoAuthData(institutionId, username, password));
        }
        else // invalid QR code format
        {
            OnInvalidQRCode();
        }
    }

    protected void OnAuthDataDecoded(DojoCloudService.DojoAuthData authData)
    {
        // The camera stops before the event, so LateUpdate stops scanning. Hide then finds it
        // already stopped.
        webcam.Stop();
        onAuthDataEntered.Invoke(authData);
        Hide();
    }

    protected void OnInvalidQRCode()
    {
        // Scanning stays stopped, with this layer shown, until StartScanning runs again.
        webcam.Stop();
        invalidQRCodeLayer.SetActive(true);
    }

    protected WebCamTexture FindAndInitPreferedWebcam()
    {
        if(WebCamTexture.devices.Length == 0)
        {
            return null;
        }

        // A stored index that exceeds the device list falls back to 0. For example, a saved 2 with
        // only two cameras picks device 0.
        int webCamIndex = PlayerPrefs.GetInt(ChooseCameraPanel.CAMERA_INDEX_USER_PREF, 0);
        if(webCamIndex >= WebCamTexture.devices.Length)
        {
            webCamIndex = 0; // reset
        }

        // The texture isn't started here; StartScanning calls Play.
        WebCamTexture webcam = new WebCamTexture(WebCamTexture.devices[webCamIndex].name, cameraResolution.x, cameraResolution.y);

        ImageRotation cameraPreviewRotation = cameraPreview.transform.GetComponent<ImageRotation>();
        cameraPreviewRotation.SetCameraFrontFacing(WebCamTexture.devices[webCamIndex].isFrontFacing);

        return webcam;
    }
}

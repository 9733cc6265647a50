/*
 * Rotates the attached object 180 degrees around Y and/or Z according to two preferences, where a
 * value of 1 means flipped. OnEnable loads them from PlayerPrefs and applies them at once, while
 * the setters only mark a change for the next Update to apply.
 */
using UnityEngine;
using UnityEngine.UI;

public class ImageRotation : MonoBehaviour
{
    [SerializeField] public int rotationZ;
    [SerializeField] public int rotationY;
    private bool updateFlag = false;
    public bool isCameraFrontFacing;
    private float deltaTime = 0.0f;
    private RawImage rawImage;

    public void SetImageRotationZAxisPreference(int pref)
    {
        rotationZ = pref;
        updateFlag = true;
    }

    public void SetImageRotationYAxisPreference(int pref)
    {
        rotationY = pref;
        updateFlag = true;
    }

    public void SetCameraFrontFacing(bool front) {
        isCameraFrontFacing = front;
        updateFlag = true;
    }


    void OnEnable()
    {
        rotationZ = PlayerPrefs.GetInt(ChooseCameraPanel.CAMERA_ROT_Z_USER_PREF,0);
        rotationY = PlayerPrefs.GetInt(ChooseCameraPanel.CAMERA_ROT_Y_USER_PREF,0);
        rawImage = GetComponent<RawImage>();
        // rotationY 1 with rotationZ 0 gives (0, 180, 0); any value other than 1 means no rotation
        // on that axis.
        transform.localEulerAngles = new Vector3(0,(rotationY==1)?180:0,(rotationZ==1)?180:0);
    }

    // Update is called once per frame
    void Update()
    {
        // Smooths frame time as a running average with factor 0.1.
        deltaTime += (Time.deltaTime - deltaTime) * 0.1f;

        if (updateFlag)
        {
            updateFlag = false;
            transform.localEulerAngles = new Vector3(0,(rotationY==1)?180:0,(rotationZ==1)?180:0);
        }
    }
}

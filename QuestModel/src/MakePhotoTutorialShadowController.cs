/*
 * Darkens the screen around a rectangle of world grid cells by sizing four shadow panels, measured
 * once in Start. The rectangle starts at the cell at startingPoint (its top left) and spans size
 * cells to the right and down.
 */
using UnityEngine;

public class MakePhotoTutorialShadowController : MonoBehaviour
{
    public GameObject TopShadow;
    public GameObject BottomShadow;
    public GameObject LeftShadow;
    public GameObject RightShadow;

    [Header("Top left starting corner")]
    public Vector2 startingPoint = new Vector2(1.0f, 4.0f);
    public Vector2 size = new Vector3(3.0f, 3.0f);

    // Start is called before the first frame update
    void Start()
    {
        Canvas canvas = FindObjectOfType<Canvas>();
        // Width of one world unit in canvas units: the screen distance between x 0 and x 1,
        // divided by the canvas scale factor.
        float cellScreenSize = (Camera.main.WorldToScreenPoint(new Vector2(1.0f, 1.0f))/canvas.scaleFactor).x - (Camera.main.WorldToScreenPoint(new Vector2(0, 0))/canvas.scaleFactor).x;

        Vector2 startMeasure = Camera.main.WorldToScreenPoint(startingPoint) / canvas.scaleFactor;
        // startingPoint is a cell centre, so the corners are pushed out by half a cell. With a 3
        // by 3 size, the far corner is 2.5 cells right of and below that centre.
        Vector2 startScreenPoint = new Vector2(startMeasure.x - cellScreenSize/2, startMeasure.y + cellScreenSize/2);
        Vector2 endScreenPoint = new Vector2(startMeasure.x + (size.x-0.5f)*cellScreenSize, startMeasure.y - (size.y-0.5f) * cellScreenSize);

        Vector2 canvasSize = canvas.GetComponent<RectTransform>().sizeDelta;
        TopShadow.GetComponent<RectTransform>().sizeDelta = new Vector2(canvasSize.x, canvasSize.y - startScreenPoint.y);
        BottomShadow.GetComponent<RectTransform>().sizeDelta = new Vector2(canvasSize.x, endScreenPoint.y);
        LeftShadow.GetComponent<RectTransform>().sizeDelta = new Vector2(startScreenPoint.x, startScreenPoint.y - endScreenPoint.y);
        LeftShadow.transform.position = new Vector2(0, endScreenPoint.y * canvas.scaleFactor);
        RightShadow.GetComponent<RectTransform>().sizeDelta = new Vector2(canvasSize.x - endScreenPoint.x, startScreenPoint.y - endScreenPoint.y);
        RightShadow.transform.position = new Vector2(endScreenPoint.x * canvas.scaleFactor, endScreenPoint.y * canvas.scaleFactor);
    }
}

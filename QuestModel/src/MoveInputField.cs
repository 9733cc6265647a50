/*
 * Shifts this UI element up by offset times the screen height (0.3 of a 1920-pixel screen is 576
 * pixels) and hides the object tagged Logo. MoveInputFieldDown restores both; the resting position
 * is captured once in Awake.
 */
using UnityEngine;

public class MoveInputField : MonoBehaviour
{
    [Header("Screen height multiplier to move up")]
    public float offset = 0.3f;

    private Vector3 startingPosition;
    private GameObject LogoGameObject;
    private Canvas canvas;

    private void Awake()
    {
        startingPosition = transform.position;
        LogoGameObject = GameObject.FindGameObjectWithTag("Logo");
        canvas = FindObjectOfType<Canvas>();
    }

    public void MoveInputFieldUp()
    {
        // A camera-space canvas uses world positions, so the shift is made in screen pixels and
        // converted back. In an overlay canvas positions are already pixels, and world-space
        // canvases are not moved.
        if (canvas.renderMode == RenderMode.ScreenSpaceCamera) {
            Vector3 screenStartingPosition = Camera.main.WorldToScreenPoint(startingPosition);
            transform.position = Camera.main.ScreenToWorldPoint(new Vector3(screenStartingPosition.x, screenStartingPosition.y + offset * Screen.height, screenStartingPosition.z));
        }
        else if (canvas.renderMode == RenderMode.ScreenSpaceOverlay)
        {
            transform.position = new Vector3(startingPosition.x, startingPosition.y + offset * Screen.height, startingPosition.z);
        }

        if (LogoGameObject != null) {
            LogoGameObject.SetActive(false);
        }        
    }

    public void MoveInputFieldDown() {
        transform.position = startingPosition;
        if (LogoGameObject != null)
        {
            LogoGameObject.SetActive(true);
        }
    }
}

using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Scales the EventSystem drag threshold with the canvas scale so drags need the same physical
/// distance at any resolution.
/// </summary>
public class DynamicThresholdZone : MonoBehaviour
{
    public EventSystem eventSystem;
    public Canvas canvas;
    public int iOSScalingFactor = 5;
    public int DefaultScalingFactor = 10;

    // Start is called before the first frame update
    void Start()
    {
            // E.g. scale factor 2 gives a 20 pixel threshold; the fractional part is truncated.
            eventSystem.pixelDragThreshold = (int)(DefaultScalingFactor * canvas.scaleFactor);
    }
}

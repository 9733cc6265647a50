/*
 * Toggles a static LineOrder shared by all instances between BottomTop and TopBottom, and writes
 * the current value into a Text label at Start and after each change.
 */
using UnityEngine;
using UnityEngine.UI;
using Dordeno.Markers;

public class ChangeDetectorSettings : MonoBehaviour {

    public static LineOrder lineOrder;
    public Text text;

    // Use this for initialization
    void Start () {
        text.text = lineOrder.ToString();
    }
    
    public void change () {
        if (lineOrder == LineOrder.BottomTop) {
            lineOrder = LineOrder.TopBottom;
        } else {
            lineOrder = LineOrder.BottomTop;
        }
        text.text = lineOrder.ToString();
    }
}

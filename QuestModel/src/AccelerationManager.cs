/*
 * Cycles the global Unity time scale through the TimeScales list and shows the matching sprite on
 * this object's Image. It goes back to the first entry on request, or when the object is disabled
 * outside level testing.
 */
using UnityEngine;
using UnityEngine.UI;

public class AccelerationManager : MonoBehaviour
{
    public Sprite[] ButtonSprites;

    int currentIndex = 0;
    public float[] TimeScales = { 1f, 2f, 3f };

    public void ChangeTimeScale() {
        // Wraps around: with the default {1, 2, 3}, index 2 becomes 3 % 3 = 0, which returns to
        // normal speed.
        currentIndex++;
        currentIndex %= TimeScales.Length;

        SetTimeScaleAndButton(currentIndex);
    }

    public void ResetTimeScale()
    {
        currentIndex = 0;
        SetTimeScaleAndButton(currentIndex);
    }

    void OnDisable() {
        if (!TestAllLevels.isTesting) {
            currentIndex = 0;
            SetTimeScaleAndButton(currentIndex);
        }
    }

    void SetTimeScaleAndButton(int index) {
        //setting time scale
        if (TimeScales.Length > index)
        {
            Time.timeScale = TimeScales[index];
        }
        else
        {
            Time.timeScale = 1f;
        }

        //setting button sprite
        if (ButtonSprites.Length > index)
        {
            GetComponent<Image>().sprite = ButtonSprites[index];
        }
        else {
            GetComponent<Image>().sprite = ButtonSprites[0];
        }
    }
}

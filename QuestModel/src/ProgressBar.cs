/*
 * Shows value out of maximum, as a fill fraction and as a "value / maximum" label. It refreshes
 * every frame and on inspector edits, and Show refreshes before activating so the first visible
 * frame is current.
 */
using UnityEngine;
using UnityEngine.UI;

public class ProgressBar : MonoBehaviour
{
    [Header("GUI references")]
    public Image progressBarFillImage = null;
    public Text progressBarText = null;
    public int value = 0;

    [Header("Settings")]
    public int maximum = 100;


    public void Show()
    {
        Update();
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }


    private void Update()
    {
        if(progressBarText != null)
        {
            progressBarText.text = value + " / " + maximum;
        }

        // Example: value 25 and maximum 100 give 0.25. Multiplying by 1f avoids integer division,
        // which would give 0.
        progressBarFillImage.fillAmount = value * 1f / maximum;
    }

    private void OnValidate()
    {
        Update();
    }
}

/*
 * On each enable, adapts the Yes and No labels to the current language. A language name containing
 * "Arabic" gets zero character spacing and visible background texts; any other gets spacing 8 and
 * hidden backgrounds.
 */
using UnityEngine;
using TMPro;
using I2.Loc;

public class YesNoButtonsPanelController : MonoBehaviour
{
    public TextMeshProUGUI yesText;
    public TextMeshProUGUI yesTextBackground;
    public TextMeshProUGUI noText;
    public TextMeshProUGUI noTextBackground;

    void OnEnable()
    {
        if (LocalizationManager.CurrentLanguage.Contains("Arabic"))
        {
            yesText.characterSpacing = 0f;
            noText.characterSpacing = 0f;
            yesTextBackground.gameObject.SetActive(true);
            noTextBackground.gameObject.SetActive(true);
        }
        else
        {
            yesText.characterSpacing = 8f;
            noText.characterSpacing = 8f;
            yesTextBackground.gameObject.SetActive(false);
            noTextBackground.gameObject.SetActive(false);
        }
    }
}

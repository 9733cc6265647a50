/*
 * On each enable, fills its Text with the localized block title and description joined by a dash,
 * adjusted for right-to-left languages. The text is aligned right for those languages and left
 * otherwise.
 */
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

public class TextBlock : MonoBehaviour
{
	public string BlockNameTerm;
	public string DescriptionBlockTerm;

    private void OnEnable()
	{
		string title = ScriptLocalization.Get("Blocks/Title/" + BlockNameTerm);
		string description = ScriptLocalization.Get("Blocks/Description/" + DescriptionBlockTerm);
        Text textComponent = GetComponent<Text>();
        textComponent.text = LocalizationManager.FixRTL_IfNeeded(title + " - " + description, 30); 
        textComponent.alignment = LocalizationManager.IsRight2Left ? TextAnchor.UpperRight : TextAnchor.UpperLeft;
    }
}

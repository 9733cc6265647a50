/*
 * On each enable, moves this RectTransform to the anchored position in positions at the account's
 * saved scan-buttons index, or at index 0 when no PreferenceManager exists.
 */
using UnityEngine;

public class ButtonPositionSetter : MonoBehaviour
{
	public Vector2[] positions;

	private int index = -1;

	void OnEnable ()
    {
		int acIndex = 0;
		if (PreferenceManager.instance != null) {
			acIndex = PreferenceManager.instance.GetAccountPref("ScanButtonsPositionsIndex");
		}

		if (index != acIndex) {
			index = acIndex;
			RectTransform rt = (RectTransform)transform;
			rt.anchoredPosition = positions [index];
		}
    }
}

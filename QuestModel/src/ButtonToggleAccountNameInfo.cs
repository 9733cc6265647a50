/*
 * Flips the active state of obj on each Toggle call.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonToggleAccountNameInfo : MonoBehaviour {
    public GameObject obj;
	public void Toggle () {
		obj.SetActive(!obj.activeSelf);
	}
}

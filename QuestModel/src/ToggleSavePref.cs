/*
 * When disabled, saves this Toggle's state to an account preference named after its grandparent,
 * or the next ancestor up when the grandparent is a Scene page. A checked toggle stores 0 and an
 * unchecked one stores 1.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ToggleSavePref : MonoBehaviour
{
    private void OnDisable() {
        Toggle toggle = GetComponent<Toggle>();
        if (toggle != null) {
            string prefName = transform.parent.parent.gameObject.name;
            if (prefName.StartsWith("Scene")) {
                prefName = transform.parent.parent.parent.gameObject.name;
            }
            if (PreferenceManager.instance != null) {
                PreferenceManager.instance.SetAccountPref(prefName, Convert.ToInt32(!toggle.isOn));
            } else {
                Debug.LogWarning("Cannot find PreferenceManager!");
            }
        }
    }
}

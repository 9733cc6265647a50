/*
 * Enforces a waiting period after a failed licence code entry, showing a live countdown in the
 * activation popup message. While locked is true, LicenceInputFieldsController keeps the activate
 * button disabled. The lock is read from LicenceManager when enabled and handed back to it when
 * disabled, so the countdown survives the popup being closed and reopened.
 */
using UnityEngine;
using System;
using I2.Loc;
using UnityEngine.UI;
using AlvaLor;

public class ActivationDelayManager : MonoBehaviour
{

    DateTime unlockTime;
    public bool locked;
    public GameObject ActivationPopupMessage;
    private LicenceInputFieldsController lifc;

    void OnEnable()
    {
        if (Singleton<LicenceManager>.instance.locked)
        {
            // The cast truncates, e.g. 4.9 s remaining becomes 4, so anything under one second is
            // treated as expired and unlocked.
            int timeSeconds = (int)(Singleton<LicenceManager>.instance.unlockTime - DateTime.Now).TotalSeconds;
            if (timeSeconds > 0)
            {
                SetDelay(timeSeconds);
            }
            else
            {
                Singleton<LicenceManager>.instance.Unlock();
            }
        }
    }

    void OnDisable()
    {
        if (locked)
        {
            int timeSeconds = (int)(unlockTime - DateTime.Now).TotalSeconds;
            // The remaining lock is passed back only when more than one second is left; shorter
            // remainders are dropped.
            if (timeSeconds > 1)
            {
                Singleton<LicenceManager>.instance.SetLocked(unlockTime);
            }
        }
    }

    public void SetDelay(float delay)
    {
        unlockTime = DateTime.Now.AddSeconds(delay);
        locked = true;
        ActivationPopupMessage.GetComponent<Text>().text = ScriptLocalization.Activation.ActivationLicenceCodeError + "\n" + ScriptLocalization.Activation.ActivationDelayInfoMessage2.Replace("{seconds}", ((int)delay).ToString());
        lifc = GameObject.FindObjectOfType<LicenceInputFieldsController>();
        if (lifc != null)
        {
            // Makes the input fields recompute the activate button state, which is now off because
            // locked is already true.
            lifc.ValueChanged(0);
        }

        // Tick runs once per second, starting immediately, until it cancels itself.
        InvokeRepeating("Tick", 0.0f, 1.0f);
    }

    void Tick()
    {
        // Rounds to the nearest second, e.g. 2.6 s left shows 3.
        int timeSeconds = Mathf.RoundToInt((float)(unlockTime - DateTime.Now).TotalSeconds);
        ActivationPopupMessage.GetComponent<Text>().text = ScriptLocalization.Activation.ActivationLicenceCodeError + "\n" + ScriptLocalization.Activation.ActivationDelayInfoMessage2.Replace("{seconds}", timeSeconds.ToString());
        if (timeSeconds <= 0)
        {
            // CancelInvoke with no arguments stops every Invoke on this component, not only Tick.
            CancelInvoke();
            Unlock();
        }
    }

    void Unlock()
    {
        locked = false;
        ActivationPopupMessage.GetComponent<Text>().text = String.Empty;
        // Recomputes the activate button so it becomes interactable again if all fields are still
        // full.
        lifc.ValueChanged(0);
    }
}

/*
 * Base for the auth screens: they show and hide by toggling their GameObject and pass the
 * credentials a user enters to listeners through onAuthDataEntered.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

public abstract class AbstractDojoAuthScreen : MonoBehaviour
{
    [Serializable]
    public class AuthEvent : UnityEvent<DojoCloudService.DojoAuthData> { }

    [Header("Events")]
    public AuthEvent onAuthDataEntered = null;


    public virtual void Show()
    {
        gameObject.SetActive(true);
    }

    public virtual void Hide()
    {
        gameObject.SetActive(false);
    }
}

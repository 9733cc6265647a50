/*
 * Forwards sound requests to the BackgroundAudio and GeneralAudio singletons, so scene objects
 * need only this one component to call. Each method first checks that singleton's instance for
 * null, so a request made while that singleton is absent is dropped without effect.
 */
using UnityEngine;
using AlvaLor;

public class AudioManager : MonoBehaviour {

    /// <summary>
    /// The module number is passed on unchanged; BackgroundAudio treats 0 as the main menu and -1
    /// as the labyrinth world map.
    /// </summary>
    public void ChangeBackgroundAudio(int moduleNumber)
    {
        if (Singleton<BackgroundAudio>.instance != null)
        {
            Singleton<BackgroundAudio>.instance.ChangeBackgroundAudio(moduleNumber);
        }
    }

    /// <summary>
    /// Every Play method below works the same way: a null check, then a call to the GeneralAudio
    /// method of the same name.
    /// </summary>
    public void PlayButtonPop()
    {
        if (Singleton<GeneralAudio>.instance != null)
        {
            Singleton<GeneralAudio>.instance.PlayButtonPop();
        }
    }

    public void PlayObjectPick()
    {
        if (Singleton<GeneralAudio>.instance != null)
        {
            Singleton<GeneralAudio>.instance.PlayObjectPick();
        }
    }

    public void PlayObjectUse()
    {
        if (Singleton<GeneralAudio>.instance != null)
        {
            Singleton<GeneralAudio>.instance.PlayObjectUse();
        }
    }

    public void PlayFinish()
    {
        if (Singleton<GeneralAudio>.instance != null)
        {
            Singleton<GeneralAudio>.instance.PlayFinish();
        }
    }

    public void PlayBounce()
    {
        if (Singleton<GeneralAudio>.instance != null)
        {
            Singleton<GeneralAudio>.instance.PlayBounce();
        }
    }

    public void PlayMoveGrass()
    {
        if (Singleton<GeneralAudio>.instance != null)
        {
            Singleton<GeneralAudio>.instance.PlayMoveGrass();
        }
    }

    public void PlayResultWin()
    {
        if (Singleton<GeneralAudio>.instance != null)
        {
            Singleton<GeneralAudio>.instance.PlayResultWin();
        }
    }

    public void PlayResultLose()
    {
        if (Singleton<GeneralAudio>.instance != null)
        {
            Singleton<GeneralAudio>.instance.PlayResultLose();
        }
    }
}

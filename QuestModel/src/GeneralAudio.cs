/*
 * Plays one-shot interface and gameplay sounds on three AudioSources of this object, sending each
 * sound to one channel: footsteps, effects or feedback. Volume is taken from the current
 * localization language and reapplied on each language change, and all three channels are muted or
 * unmuted together.
 */
using UnityEngine;
using AlvaLor;
using I2.Loc;

public class GeneralAudio : Singleton<GeneralAudio>
{
    public AudioClip buttonPop;
    public AudioClip objectPick;
    public AudioClip objectUse;
    public AudioClip finish;
    public AudioClip bounce;
    public AudioClip moveGrass;

    public AudioClip resultWin;
    public AudioClip resultLose;

    /// <summary>
    /// Assigned in OnAwake by component order (first footsteps, second effects, third feedback), so
    /// the object needs three AudioSources.
    /// </summary>
    private AudioSource[] sources;
    private AudioSource footsteps;
    private AudioSource effects;
    private AudioSource feedback;

    [Header("Volume")]
    public float volumeNormal = 1f;
    public float volumeArabic = 0.25f;

    protected override void OnAwake()
    {
        base.OnAwake();
        sources = GetComponents<AudioSource>();
        footsteps = sources[0];
        effects = sources[1];
        feedback = sources[2];

        ChangeVolume();
        // Paired with the removal of the handler in OnDestroy.
        LocalizationManager.OnLocalizeEvent += ChangeVolume;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        LocalizationManager.OnLocalizeEvent -= ChangeVolume;
    }

    /// <summary>
    /// Languages whose name contains "Arabic" get volumeArabic on every channel; all other
    /// languages get volumeNormal.
    /// </summary>
    private void ChangeVolume()
    {
        if (LocalizationManager.CurrentLanguage.Contains("Arabic"))
        {
            footsteps.volume = volumeArabic;
            effects.volume = volumeArabic;
            feedback.volume = volumeArabic;
        }
        else
        {
            footsteps.volume = volumeNormal;
            effects.volume = volumeNormal;
            feedback.volume = volumeNormal;
        }
    }

    public void setSoundEffectsOn(bool value)
    {
        if (value == true)
        {
            footsteps.mute = false;
            effects.mute = false;
            feedback.mute = false;
        }
        else
        {
            footsteps.mute = true;
            effects.mute = true;
            feedback.mute = true;
        }
    }

    /// <summary>
    /// Each Play method replaces its channel's clip and restarts it, so a new sound cuts off
    /// whatever that channel was playing, while sounds on different channels overlap.
    /// </summary>
    public void PlayButtonPop()
    {
        feedback.clip = buttonPop;
        feedback.Play();
    }

    public void PlayObjectPick()
    {
        effects.clip = objectPick;
        effects.Play();
    }

    public void PlayObjectUse()
    {
        effects.clip = objectUse;
        effects.Play();
    }

    public void PlayFinish()
    {
        feedback.clip = finish;
        feedback.Play();
    }

    public void PlayBounce()
    {
        effects.clip = bounce;
        effects.Play();
    }

    public void PlayMoveGrass()
    {
        footsteps.clip = moveGrass;
        footsteps.Play();
    }

    public void PlayResultWin()
    {
        feedback.clip = resultWin;
        feedback.Play();
    }

    public void PlayResultLose()
    {
        feedback.clip = resultLose;
        feedback.Play();
    }
}

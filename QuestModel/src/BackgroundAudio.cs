/*
 * Plays looping background music and ambience through two AudioSource components on this object,
 * choosing clips by module number, scene name and the configured game version. Volume follows the
 * current localization language and is reapplied whenever the language changes, while muting is
 * switched separately. Ambience starts only after it has been enabled, and that choice is kept
 * across clip changes.
 */
using UnityEngine;
using AlvaLor;
using System;
using I2.Loc;

public class BackgroundAudio : Singleton<BackgroundAudio>
{
    public AudioClip mainMenuBackgroundAudio;
    public AudioClip[] modulesBackgroundAudio;
    public AudioClip[] modulesAmbienceAudio;

    [Header("LABYRINTH")]
    public AudioClip mainMenuLabBackgroundAudio;
    public AudioClip worldMapLabBackgroundAudio;
    public AudioClip levelLabBackgroundAudio;

    /// <summary>
    /// Filled in OnAwake by component order: the first AudioSource carries music and the second
    /// ambience, so the object needs at least two.
    /// </summary>
    private AudioSource[] sources;
    private AudioSource background;
    private AudioSource ambience;

    /// <summary>
    /// Set by EnableAmbience and DisableAmbience; ChangeBackgroundAudio(int) starts the ambience
    /// source only while this is true.
    /// </summary>
    private bool playAmbience;

    [Header("Volume")]
    public float volumeBackgroundNormal = 0.2f;
    public float volumeBackgroundArabic = 0.05f;
    public float volumeAmbientNormal = 0.05f;
    public float volumeAmbientArabic = 0.012f;

    protected override void OnAwake()
    {
        base.OnAwake();
        sources = GetComponents<AudioSource>();
        background = sources[0];
        ambience = sources[1];

        // The volume is set before subscribing so the current language takes effect at once;
        // OnDestroy removes the handler again.
        ChangeVolume();
        LocalizationManager.OnLocalizeEvent += ChangeVolume;

        background.clip = GetMainMenuAudioClip();
        background.Play();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        LocalizationManager.OnLocalizeEvent -= ChangeVolume;
    }

    private void ChangeVolume()
    {
        if (LocalizationManager.CurrentLanguage.Contains("Arabic"))
        {
            background.volume = volumeBackgroundArabic;
            ambience.volume = volumeAmbientArabic;
        }
        else
        {
            background.volume = volumeBackgroundNormal;
            ambience.volume = volumeAmbientNormal;
        }
    }

    public void setBackgroundMusicOn(bool value)
    {
        if (value == true)
        {
            background.mute = false;
            ambience.mute = false;
        }
        else
        {
            background.mute = true;
            ambience.mute = true;
        }
    }

    public void ChangeBackgroundAudio(string sceneName)
    {
        // Only names containing "level" select a module clip, and characters 1 and 2 of the name
        // are parsed as the module, so "03" picks modulesBackgroundAudio[2]. This overload leaves
        // the ambience untouched.
        int moduleNumber = 1;
        if (sceneName.Contains("level"))
        {
            int.TryParse(sceneName.Substring(1, 2), out moduleNumber);
            background.clip = modulesBackgroundAudio[moduleNumber - 1];
        }
        else
        {
            background.clip = GetMainMenuAudioClip();
        }
        background.Play();
    }

    public void ChangeBackgroundAudio(int moduleNumber)
    {
        // 0 is the main menu and -1 the labyrinth world map. Any other number in the labyrinth
        // version uses the single level clip; otherwise it indexes both per-module arrays from 1,
        // so module 2 uses element 1.
        if (moduleNumber == 0)
        {
            background.clip = GetMainMenuAudioClip();
            ambience.clip = null;
        }
        else if (moduleNumber == -1) //WORLD MAP, labyrinth only
        {
            background.clip = worldMapLabBackgroundAudio;
            ambience.clip = null;
        }
        else if (AlvaLor.Singleton<GameConfigManager>.instance.GameConfig.GameVersion == GameConfig.GameVersions.LABYRINTH)
        {
            background.clip = levelLabBackgroundAudio;
            ambience.clip = null;
        }
        else
        {
            background.clip = modulesBackgroundAudio[moduleNumber - 1];
            ambience.clip = modulesAmbienceAudio[moduleNumber - 1];
        }
        background.Play();

        // The ambience clip is swapped even when it is not played, so a later EnableAmbience plays
        // the clip chosen here.
        if (playAmbience)
        {
            ambience.Play();
        }
    }

    public void ChangeBackgroundAudioToWorldMap()
    {
        if (AlvaLor.Singleton<GameConfigManager>.instance.GameConfig.GameVersion == GameConfig.GameVersions.LABYRINTH)
        {
            background.clip = worldMapLabBackgroundAudio;
            background.Play();
        }
    }

    public void EnableAmbience()
    {
        playAmbience = true;
        ambience.Play();
    }

    public void DisableAmbience()
    {
        playAmbience = false;
        ambience.Stop();
    }

    /// <summary>
    /// Shared by OnAwake and both ChangeBackgroundAudio overloads, so every main-menu clip choice
    /// follows the game version.
    /// </summary>
    private AudioClip GetMainMenuAudioClip()
    {
        if (AlvaLor.Singleton<GameConfigManager>.instance.GameConfig.GameVersion == GameConfig.GameVersions.LABYRINTH)
        {
            return mainMenuLabBackgroundAudio;
        }
        else
        {
            return mainMenuBackgroundAudio;
        }
    }
}

using System;
using System.IO;
using AlvaLor;
using UnityEngine;
using I2.Loc;
using static UserData;

/// <summary>
/// A singleton class to manage PlayerPrefs data.
/// </summary>
public class PreferenceManager : Singleton<PreferenceManager>
{
    /// <summary>
    /// Preference key for enabling/disabling background music. 1 - ON , 0 - OFF
    /// </summary>
    public const string BACKGROUND_MUSIC = "BackgroundMusic";

    /// <summary>
    /// Preference key for enabling/disabling sound effects. 1 - ON , 0 - OFF
    /// </summary>
    public const string SOUND_EFFECTS = "SoundEffects";

    override protected void OnStart()
    {
        base.OnStart();

        UpdateAudioState();
        LocalizationManager.Sources[0].Import_Google(true, false);
    }

    /// <summary>
    /// Returns the sound effects state. By default, sound effects are enabled.
    /// </summary>
    /// <returns><c>true</c>, if sound effects on, <c>false</c> if sound effects off </returns>
    public bool isSoundEffectsOn()
    {
        return Convert.ToBoolean(PlayerPrefs.GetInt(SOUND_EFFECTS, 1));
    }

    /// <summary>
    /// Returns the background music state. By default, background music is enabled.
    /// </summary>
    /// <returns><c>true</c>, if background music on, <c>false</c> if background music off. </returns>
    public bool isBackgroundMusicOn()
    {
        return Convert.ToBoolean(PlayerPrefs.GetInt(BACKGROUND_MUSIC, 1));
    }

    /// <summary>
    /// Sets the enabled/disabled state of background music.
    /// </summary>
    /// <param name="value"><c>true</c> to enable background music, <c>false</c> to disable background music</param>
    public void setBackgroundMusic(bool value)
    {
        PlayerPrefs.SetInt(BACKGROUND_MUSIC, Convert.ToInt32(value));
        PlayerPrefs.Save();
        UpdateAudioState();
    }

    /// <summary>
    /// Sets the enabled/disabled state of sound effects.
    /// </summary>
    /// <param name="value"><c>true</c> to enable sound effects, <c>false</c> to disable sound effects</param>
    public void setSoundEffect(bool value)
    {
        PlayerPrefs.SetInt(SOUND_EFFECTS, Convert.ToInt32(value));
        PlayerPrefs.Save();
        UpdateAudioState();
    }

    private void UpdateAudioState()
    {
        Singleton<BackgroundAudio>.instance.setBackgroundMusicOn(isBackgroundMusicOn ());
        Singleton<GeneralAudio>.instance.setSoundEffectsOn(isSoundEffectsOn());
    }

    public void SetAccountPref(string key, int value)
    {
        string FilePath = Path.Combine(Application.persistentDataPath, Singleton<AccountsManager>.instance.currentAccountName + ".xml");       
        UserPreference pref = Singleton<ResultsManager>.instance.udata.userPrefs.Find(item => item.key == key);
        if (pref != null)
        {
            Singleton<ResultsManager>.instance.udata.userPrefs.Find(item => item.key == key).value = value;
        }
        else
        {
            Singleton<ResultsManager>.instance.udata.userPrefs.Add(new UserPreference(key, value));
        }
        Singleton<ResultsManager>.instance.udata.Save(FilePath);
    }

    public int GetAccountPref(string key)
    {
        UserPreference pref = Singleton<ResultsManager>.instance.udata.userPrefs.Find(item => item.key == key);
        return pref != null ? pref.value : default(int);
    }
}

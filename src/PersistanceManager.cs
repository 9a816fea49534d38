/*
 * Saves and restores player settings and mission and research progress through PlayerPrefs, one
 * fixed key per value. Start loads everything once, then subscribes so that difficulty and
 * language changes write the settings back at once; other settings are written only when
 * SaveSettings is called. Progress is stored as the strings that missions and researches produce
 * themselves, and only SaveGameProgress writes it.
 */
using System;
using UnityEngine;

/// <summary>
/// Settings and game progress in PlayerPrefs, loaded in Start once every manager is awake.
/// </summary>
public class PersistanceManager : MonoSingletone<PersistanceManager>
{
    public event Action onProgressReset;

    private const string MISSIONS_KEY = "MISSIONS";
    private const string RESEARCHES_KEY = "RESEARCHES";
    private const string LANGUAGE_KEY = "LANGUAGE";
    private const string DIFFICULTY_KEY = "DIFFICULTY";
    private const string MUSIC_VOLUME_KEY = "MUSIC_VOLUME";
    private const string SOUND_VOLUME_KEY = "SOUND_VOLUME";
    private const string MUSIC_MUTED_KEY = "MUSIC_MUTED";
    private const string SOUND_MUTED_KEY = "SOUND_MUTED";
    private const string DISPLACEMENT_KEY = "DISPLACEMENT";
    private const string FULLSCREEN_KEY = "FULLSCREEN";
    private const string FULL_GAME_KEY = "FULL_GAME";

    private void Start()
    {
        Load();
        // Subscribed after loading, so that restoring the values does not save half-loaded settings.
        Difficulty.onDifficultyChanged += SaveSettingsOnChange;
        LocalizationManager.Instance.onLanguageChanged += SaveSettings;
    }

    private void OnDestroy()
    {
        Difficulty.onDifficultyChanged -= SaveSettingsOnChange;
    }

    /// <summary>
    /// Missing keys keep the managers' current values.
    /// </summary>
    public void Load()
    {
        AudioManager audio = AudioManager.Instance;
        GraphicsManager graphics = GraphicsManager.Instance;

        // Enums are stored as their int values, so reordering either enum changes what saved
        // numbers load as.
        LocalizationManager.Instance.CurrentLanguage = (LocalizationLanguageKey)PlayerPrefs.GetInt(LANGUAGE_KEY, (int)LocalizationManager.Instance.CurrentLanguage);
        Difficulty.DifficultyValue = (DifficultyValue)PlayerPrefs.GetInt(DIFFICULTY_KEY, (int)Difficulty.DifficultyValue);
        audio.MusicVolume = PlayerPrefs.GetFloat(MUSIC_VOLUME_KEY, audio.MusicVolume);
        audio.SoundVolume = PlayerPrefs.GetFloat(SOUND_VOLUME_KEY, audio.SoundVolume);
        audio.MusicMuted = GetBool(MUSIC_MUTED_KEY, audio.MusicMuted);
        audio.SoundMuted = GetBool(SOUND_MUTED_KEY, audio.SoundMuted);
        graphics.DisplacementEffect = GetBool(DISPLACEMENT_KEY, graphics.DisplacementEffect);
        // Applied only when a saved value exists, so a first run leaves the screen mode as it is
        // and the default true is never used.
        if (PlayerPrefs.HasKey(FULLSCREEN_KEY)) graphics.SetFullscreen(GetBool(FULLSCREEN_KEY, true));
        // Defaults to false; since SaveSettings writes this key only as true, the game loads as
        // unlocked only when the key exists.
        FullGameLocker.Instance.IsUnlocked = GetBool(FULL_GAME_KEY, false);

        if (PlayerPrefs.HasKey(MISSIONS_KEY)) Game.Instance.missions.Load(PlayerPrefs.GetString(MISSIONS_KEY));
        if (PlayerPrefs.HasKey(RESEARCHES_KEY)) Game.Instance.researches.Load(PlayerPrefs.GetString(RESEARCHES_KEY));
    }

    public void SaveGameProgress()
    {
        PlayerPrefs.SetString(MISSIONS_KEY, Game.Instance.missions.Save());
        PlayerPrefs.SetString(RESEARCHES_KEY, Game.Instance.researches.Save());
        // Writes the changed prefs to storage now rather than when the application quits.
        PlayerPrefs.Save();
    }

    public void SaveSettings()
    {
        AudioManager audio = AudioManager.Instance;

        PlayerPrefs.SetInt(LANGUAGE_KEY, (int)LocalizationManager.Instance.CurrentLanguage);
        PlayerPrefs.SetInt(DIFFICULTY_KEY, (int)Difficulty.DifficultyValue);
        PlayerPrefs.SetFloat(MUSIC_VOLUME_KEY, audio.MusicVolume);
        PlayerPrefs.SetFloat(SOUND_VOLUME_KEY, audio.SoundVolume);
        SetBool(MUSIC_MUTED_KEY, audio.MusicMuted);
        SetBool(SOUND_MUTED_KEY, audio.SoundMuted);
        SetBool(DISPLACEMENT_KEY, GraphicsManager.Instance.DisplacementEffect);
        // Reads the live screen mode rather than a stored field, so the saved value is the mode at
        // save time.
        SetBool(FULLSCREEN_KEY, Screen.fullScreen);
        // Written only once a purchase has unlocked the game.
        if (FullGameLocker.Instance.IsUnlocked) SetBool(FULL_GAME_KEY, true);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Clears every mission's progress on all difficulties and relocks the visible researches
    /// (Discard also saves the progress).
    /// </summary>
    public void ResetProgress()
    {
        Game.Instance.missions.ResetProgress();
        Game.Instance.researches.Discard();

        if (onProgressReset != null) onProgressReset();
    }

    /// <summary>
    /// Matches the difficulty event's signature; the new value is unused since SaveSettings reads
    /// every value itself.
    /// </summary>
    private void SaveSettingsOnChange(DifficultyValue difficulty)
    {
        SaveSettings();
    }

    private static bool GetBool(string key, bool defaultValue)
    {
        // Booleans are stored as 1 and 0; any other stored int, e.g. 2, reads as false.
        return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) == 1;
    }

    private static void SetBool(string key, bool value)
    {
        PlayerPrefs.SetInt(key, value ? 1 : 0);
    }
}

/*
 * Checks the settings panel, progress reset, language and difficulty. Each one is applied to its
 * manager at once and read back after Restart, which unloads the main scene and starts it again on
 * the same save. Screen settings are static, so the fact that changes them restores fullscreen at
 * the end.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static TestGame;

public class SettingsTests
{
    private const string SETTINGS = "/Canvas/settingsPanel/";

    /// <summary>
    /// Reads a named AudioSource field of the audio manager.
    /// </summary>
    private static AudioSource Source(string field) => (AudioSource)SceneFiller.Get(AudioManager.Instance, field);

    private static void Choose(string dropdown, int option)
    {
        // Opens the dropdown, then clicks its list item at that index.
        Click(dropdown);
        Click(dropdown + "/list/item" + option);
    }

    /// <summary>The game quits (its scene is torn down), then starts again on the same save.</summary>
    private static void Restart(string save)
    {
        // The main scene is unloaded first, so Start(save) builds it anew from the save.
        UnityEngine.SceneManagement.SceneManager.UnloadSceneAsync(GameStart.MAIN_SCENE);
        Start(save);
    }

    /// <summary>
    /// Marks mission 1 as completed with a reward of 2 directly on its data, and returns that data
    /// so that a reset can be checked against it.
    /// </summary>
    private static MissionData CompleteFirstMission()
    {
        var mission = Game.Instance.missions.GetDataByKey("MISSION_1");
        mission.isCompleted = true;
        mission.receivedReward = 2;
        return mission;
    }

    [Fact]
    public void SettingsDriveTheManagersAndComeBackAfterARestart()
    {
        var save = Start();
        Click(MENU + "titlePanel/Settings");
        Assert.Equal("Version 1.0", Text(SETTINGS + "version"));
        Assert.Equal("1920 x 1080", Text(SETTINGS + "resolutionDropDown/label"));
        Click(SETTINGS + "musicToggle");
        Assert.True(AudioManager.Instance.MusicMuted && Source("musicSource").mute);
        Click(SETTINGS + "musicSlider", 0.1f);
        Assert.False(Find(SETTINGS + "musicSlider").GetComponent<Slider>().interactable);
        // The muted music slider is disabled, so clicking it leaves the volume at 1.
        Assert.Equal(1, AudioManager.Instance.MusicVolume);
        UnityEngine.EventSystems.EventSystem.Click(Find(SETTINGS + "soundsSlider"), new Vector2(-20, 0));
        // Clicking 20 units left of the sound slider sets the volume to 0.3.
        Assert.Equal(0.3f, AudioManager.Instance.SoundVolume, 3);
        Click(SETTINGS + "soundsToggle");
        AudioManager.Instance.PlaySound(AudioClip.Create("shot"));
        // With sounds muted, a played clip is not recorded.
        Assert.Empty(Source("soundSource").Played);
        Click(SETTINGS + "soundsToggle");
        Assert.True(Find(SETTINGS + "soundsSlider").GetComponent<Slider>().interactable);
        Click(SETTINGS + "distortionToggle");
        Assert.False(GraphicsManager.Instance.DisplacementEffect);
        Click(SETTINGS + "fullscreenToggle");
        Choose(SETTINGS + "resolutionDropDown", 1);
        Assert.Equal("1366 x 768", Text(SETTINGS + "resolutionDropDown/label"));
        Assert.Equal((1366, 768, false), (Screen.width, Screen.height, Screen.fullScreen));
        Click(SETTINGS + "Close");

        Restart(save);
        Assert.True(AudioManager.Instance.MusicMuted);
        Assert.Equal(0.3f, AudioManager.Instance.SoundVolume, 3);
        Assert.False(GraphicsManager.Instance.DisplacementEffect);
        Assert.False(Screen.fullScreen);
        Click(MENU + "titlePanel/Settings");
        Assert.Equal("1366 x 768", Text(SETTINGS + "resolutionDropDown/label"));
        // Restores fullscreen, since Screen state outlives this fact.
        Screen.fullScreen = true;
    }

    [Fact]
    public void ResetProgressAsksFirstAndRelocksTheMap()
    {
        Start();
        var mission = CompleteFirstMission();
        Game.Instance.researches.Buy(Game.Instance.researches.GetResearch(ResearchType.MINER_UPGRADE));
        Click(MENU + "titlePanel/Settings");
        Click(SETTINGS + "ResetProgress");
        Assert.Equal("Reset all missions and researches?", Text("/Canvas/cautionPanel/text"));
        Assert.Equal("RESET", Text("/Canvas/cautionPanel/confirm"));
        Click("/Canvas/cautionPanel/cancel");
        Assert.True(mission.isCompleted);
        // Cancelling leaves both the mission and the research untouched.
        Assert.True(Game.Instance.researches.IsUnlocked(ResearchType.MINER_UPGRADE));

        var resets = 0;
        PersistanceManager.Instance.onProgressReset += () => resets++;
        Click(SETTINGS + "ResetProgress");
        Click("/Canvas/cautionPanel/confirm");
        // Confirming raises onProgressReset once and clears the missions and researches.
        Assert.Equal(1, resets);
        Assert.False(mission.isCompleted);
        Assert.False(Game.Instance.researches.IsUnlocked(ResearchType.MINER_UPGRADE));
        Click(SETTINGS + "Close");
        OpenMap();
        Assert.Equal("1", Text(MAP + "contentContainer/MISSION_1/name"));
        // After the reset only mission 1 is open on the map.
        Assert.Equal("LOCKED", Text(MAP + "contentContainer/MISSION_2/lock/label"));
    }

    [Fact]
    public void LanguageChangesEveryTextAtOnceAndIsKept()
    {
        var save = Start();
        Click(MENU + "titlePanel/Settings");
        Choose(SETTINGS + "language", 1);
        Assert.Equal(LocalizationLanguageKey.RUSSIAN, LocalizationManager.Instance.CurrentLanguage);
        Assert.Equal("Версия 1.0", Text(SETTINGS + "version"));
        Assert.Equal("ЗАКРЫТЬ", Text(SETTINGS + "Close/label"));
        // Texts already on screen switch language at once, without reopening the panel.
        Assert.NotEqual("PLAY", Text(MENU + "titlePanel/Play/label"));
        Click(SETTINGS + "Close");

        Restart(save);
        Assert.Equal(LocalizationLanguageKey.RUSSIAN, LocalizationManager.Instance.CurrentLanguage);
        Assert.Equal(LocalizationManager.Instance.Get("PLAY"), Text(MENU + "titlePanel/Play/label"));
        StartMission("MISSION_1");
        Assert.Equal(LocalizationManager.Instance.Get("DIALOG_1_1"), Text("/Canvas/dialogScreen/text"));
        // Dialog lines are shown translated and not as their raw keys.
        Assert.NotEqual("DIALOG_1_1", Text("/Canvas/dialogScreen/text"));
    }

    [Fact]
    public void DifficultyRedrawsTheMapWithItsOwnProgressAndIsKept()
    {
        var save = Start();
        CompleteFirstMission();
        // The difficulty dropdown is hidden on the title screen and appears on the map.
        Assert.False(Shown(MENU + "genericPanel/difficultyDropdown"));
        OpenMap();
        Assert.Equal("NORMAL", Text(MENU + "genericPanel/difficultyDropdown/label"));
        Assert.Equal("2", Text(MAP + "contentContainer/MISSION_2/name"));
        Choose(MENU + "genericPanel/difficultyDropdown", 0);
        Assert.Equal(DifficultyValue.EASY, Difficulty.DifficultyValue);
        // Option 0 is EASY, which keeps its own progress, so the mission 2 that NORMAL opened is
        // still locked there.
        Assert.Equal("LOCKED", Text(MAP + "contentContainer/MISSION_2/lock/label"));
        Assert.False(Shown(MENU + "genericPanel/researchTab/counter"));
        Choose(MENU + "genericPanel/difficultyDropdown", 1);
        Assert.Equal("2", Text(MAP + "contentContainer/MISSION_2/name"));
        // Going back to NORMAL (option 1) brings its progress and research counter back.
        Assert.Equal("2", Text(MENU + "genericPanel/researchTab/counter/text"));
        Choose(MENU + "genericPanel/difficultyDropdown", 2);
        Click(MENU + "genericPanel/Back", 1);
        Click(MENU + "titlePanel/Survival", 1);
        // The survival screen hides the dropdown.
        Assert.False(Shown(MENU + "genericPanel/difficultyDropdown"));

        Restart(save);
        // Option 2, HARD, is the difficulty kept after the restart.
        Assert.Equal(DifficultyValue.HARD, Difficulty.DifficultyValue);
    }

    [Fact]
    public void MenuMusicLoops()
    {
        Start();
        var music = Source("musicSource");
        Wait(3);
        Assert.Equal("menu_music", music.clip.name);
        Assert.True(music.isPlaying && music.loop);
        // After 3 s the menu music is still the one clip, played once and set to loop.
        Assert.Single(music.Played);
    }
}

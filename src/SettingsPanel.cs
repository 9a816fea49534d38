/*
 * Settings screen that binds sliders, toggles and a dropdown to AudioManager, GraphicsManager and
 * Screen. OnEnable first copies the current values into the controls and only then adds listeners,
 * so those assignments never reach the handlers. OnDisable removes the listeners and saves
 * settings through PersistanceManager. The resolution list is built once in Awake. Resetting
 * progress goes through a caution panel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SettingsPanel : UIPanel
{
    [SerializeField]
    private MultiImageSlider soundsSlider;
    [SerializeField]
    private Toggle soundsToggle;

    [SerializeField]
    private MultiImageSlider musicSlider;
    [SerializeField]
    private Toggle musicToggle;

    [SerializeField]
    private Toggle distortionToggle;

    [SerializeField]
    private Toggle fullscreenToggle;

    [SerializeField]
    private Dropdown resolutionDropDown;

    [SerializeField]
    private UITextLocalization version;

    private const string RESOLUTION_FORMAT = "{0} x {1}";

    private const string RESET_PROGRESS_TEXT_KEY = "RESET_PROGRESS_CONF";

    private const string RESET_TEXT_KEY = "RESET";
    private const string CANCEL_TEXT_KEY = "CANCEL";

    private void Awake()
    {
        // Awake runs before OnEnable, so setting the dropdown value here happens before
        // ChangeResoulution is attached.
        InitResoulutionsDropDown();
    }

    public override void Show()
    {
        base.Show();

        // Application.version is passed as a format argument before Localize, so the label text is
        // built with it each time the panel is shown.
        version.SetFormatArgs(Application.version);
        version.Localize();
    }

    protected override void OnEnable()
    {
        base.OnEnable();

        // A toggle that is on means muted; the matching slider is made non-interactable in the
        // same state.
        musicToggle.isOn = AudioManager.Instance.MusicMuted;
        musicSlider.SetNonInteractable(AudioManager.Instance.MusicMuted);
        musicSlider.value = AudioManager.Instance.MusicVolume;

        soundsToggle.isOn = AudioManager.Instance.SoundMuted;
        soundsSlider.SetNonInteractable(AudioManager.Instance.SoundMuted);
        soundsSlider.value = AudioManager.Instance.SoundVolume;

        distortionToggle.isOn = GraphicsManager.Instance.DisplacementEffect;
        fullscreenToggle.isOn = Screen.fullScreen;

        soundsSlider.onValueChanged.AddListener(SetSoundVolume);
        soundsToggle.onValueChanged.AddListener(MuteSound);

        musicSlider.onValueChanged.AddListener(SetMusicVolume);
        musicToggle.onValueChanged.AddListener(MuteMusic);

        distortionToggle.onValueChanged.AddListener(SetActiveDistortion);
        // GraphicsManager methods are attached directly, so toggle and dropdown changes apply to
        // the screen immediately.
        fullscreenToggle.onValueChanged.AddListener(GraphicsManager.Instance.SetFullscreen);
        resolutionDropDown.onValueChanged.AddListener(GraphicsManager.Instance.ChangeResoulution);
    }

    protected override void OnDisable()
    {
        base.OnDisable();

        soundsSlider.onValueChanged.RemoveListener(SetSoundVolume);
        soundsToggle.onValueChanged.RemoveListener(MuteSound);

        musicSlider.onValueChanged.RemoveListener(SetMusicVolume);
        musicToggle.onValueChanged.RemoveListener(MuteMusic);

        distortionToggle.onValueChanged.RemoveListener(SetActiveDistortion);

        // Singletons are checked for null. When PersistanceManager is missing, nothing is saved;
        // when GraphicsManager is missing, the fullscreen and resolution listeners are not
        // removed.
        if (PersistanceManager.Instance != null)
        {
            PersistanceManager.Instance.SaveSettings();
        }
        if (GraphicsManager.Instance != null)
        {
            fullscreenToggle.onValueChanged.RemoveListener(GraphicsManager.Instance.SetFullscreen);
            resolutionDropDown.onValueChanged.RemoveListener(GraphicsManager.Instance.ChangeResoulution);
        }
    }

    /// <summary>
    /// Builds one "width x height" option per GraphicsManager.Resolutions entry and selects the
    /// entry that ResolutionsEquals matches with Screen.currentResolution; if several match, the
    /// last one wins. Example: entries 1280x720 and 1920x1080 with a 1920x1080 screen give options
    /// "1280 x 720" and "1920 x 1080", with index 1 selected.
    /// </summary>
    private void InitResoulutionsDropDown()
    {
        // Starts one past the last index; if no entry matches, that out-of-range value is what
        // gets assigned.
        int selectedResoulutionIndex = GraphicsManager.Resolutions.Length;
        List<string> resolutionOptions = new List<string>();

        for (int i = 0; i < GraphicsManager.Resolutions.Length; i++)
        {
            if (GraphicsManager.ResolutionsEquals(GraphicsManager.Resolutions[i], Screen.currentResolution))
            {
                selectedResoulutionIndex = i;
            }
            resolutionOptions.Add(string.Format(RESOLUTION_FORMAT, GraphicsManager.Resolutions[i].width, GraphicsManager.Resolutions[i].height));
        }

        resolutionDropDown.AddOptions(resolutionOptions);
        resolutionDropDown.value = selectedResoulutionIndex;
    }

    private void MuteMusic(bool mute)
    {
        // Muting also locks the slider, so the volume can't be changed while muted.
        musicSlider.SetNonInteractable(mute);
        AudioManager.Instance.MusicMuted = mute;
    }

    private void MuteSound(bool mute)
    {
        soundsSlider.SetNonInteractable(mute);
        AudioManager.Instance.SoundMuted = mute;
    }

    private void SetSoundVolume(float volume)
    {
        AudioManager.Instance.SoundVolume = volume;
    }

    private void SetMusicVolume(float volume)
    {
        AudioManager.Instance.MusicVolume = volume;
    }

    private void SetActiveDistortion(bool active)
    {
        GraphicsManager.Instance.DisplacementEffect = active;
    }

	/// <summary>
	/// Hands PersistanceManager.Instance.ResetProgress to the caution panel along with the
	/// confirmation, reset and cancel text keys; nothing is reset here directly.
	/// </summary>
	public void ResetGameProgress()
	{
        UIController.Instance.cautionPanel.Show(PersistanceManager.Instance.ResetProgress,
            null, RESET_PROGRESS_TEXT_KEY, RESET_TEXT_KEY, CANCEL_TEXT_KEY);
	}
}

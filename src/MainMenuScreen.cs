/*
 * Drives the main menu between the title, the campaign map, the survival screen and the researches
 * panel. The PLAY and survival clicks set the game mode, lay out their panel and run a show
 * coroutine. That coroutine fades in the shared elements while the title animates away. Back
 * either leaves researches for the current mode's layout or runs the matching hide coroutine.
 * While a coroutine runs, the show and back handlers ignore clicks.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// This panel contains UI elements shown at the Main Menu
/// </summary>
public class MainMenuScreen : UIPanel
{
    public MapPanel mapPanel;

    [SerializeField]
    private ResearchesPanel researchPanel;

    [SerializeField]
    private TitlePanel titlePanel;

    [SerializeField]
    private Button researchTab;

    [SerializeField]
    private DifficultyDropdown difficultyDropdown;

    /// <summary>
    /// Background above the cosmic scene
    /// </summary>
    [SerializeField]
    private GameObject background;

    /// <summary>
    /// This panel contains UI elements shown on all panels
    /// </summary>
    [SerializeField]
    private MainMenuGenericElementsPanel genericPanel;

    [SerializeField]
    private SurvivalPanel survivalPanel;

    [SerializeField]
    private AudioClip menuMusic;

    /// <summary>
    /// Speed modifier of panel show and hide animations
    /// </summary>
    private const float ANIMATION_SPEED = 1.5f;

    private bool inAnimationState;

    protected override void OnEnable()
    {
        base.OnEnable();

        MonoSingletone<AudioManager>.Instance.SetMusic(menuMusic);
        MonoSingletone<AudioManager>.Instance.PlayMusic(loop: true);

        Difficulty.onDifficultyChanged += OnDifficultyProfileChanged;
        MonoSingletone<PersistanceManager>.Instance.onProgressReset += mapPanel.Redraw;
    }

    protected override void OnDisable()
    {
        base.OnDisable();

        Difficulty.onDifficultyChanged -= OnDifficultyProfileChanged;
        if(MonoSingletone<PersistanceManager>.Instance != null)
        {
            MonoSingletone<PersistanceManager>.Instance.onProgressReset -= mapPanel.Redraw;
        }
    }

    public void OnBackButtonClick()
    {
        if (inAnimationState) return;

        // With researches open, back returns to the layout of the current game mode instead of
        // leaving for the title.
        if (researchPanel.isActiveAndEnabled)
        {
            researchPanel.Hide();
            switch(GameModeInitializer.Mode)
            {
                case GameMode.CAMPAIGN:
                    SetMapLayout();
                    return;
                case GameMode.SURVIVAL:
                    SetSurvivalLayout();
                    return;
            }
        }

        // Otherwise back leaves the active mode screen for the title. Only the map slides out; the
        // survival panel is hidden once the fade ends.
        if (mapPanel.isActiveAndEnabled)
        {
            StartCoroutine(HidePanelAnimationRoutine(mapPanel, true));
        }

        if(survivalPanel.isActiveAndEnabled)
        {
            StartCoroutine(HidePanelAnimationRoutine(survivalPanel, false));
        }
    }

    /// <summary>
    /// Called from UI 'PLAY' button within main menu scene
    /// </summary>
    public void ShowMap()
    {
        if (inAnimationState) return;

        // The mode is set before the layout because the back and difficulty handlers read
        // GameModeInitializer.Mode to decide what to restore or redraw.
        GameModeInitializer.InitGameMode(GameMode.CAMPAIGN);

        SetMapLayout();
        StartCoroutine(ShowPanelAnimationRoutine(mapPanel, true));
    }

    public void SetMapLayout()
    {
        researchTab.interactable = true;

        mapPanel.Show();
        difficultyDropdown.gameObject.SetActive(true);
    }

    public void ShowSurvivalScreen()
    {
        if (inAnimationState) return;

        GameModeInitializer.InitGameMode(GameMode.SURVIVAL);

        SetSurvivalLayout();
        StartCoroutine(ShowPanelAnimationRoutine(survivalPanel, false));
    }

    public void SetSurvivalLayout()
    {
        researchTab.interactable = true;

        survivalPanel.Show();
        difficultyDropdown.gameObject.SetActive(false);
    }

    public void ShowResearches()
    {
        // The research tab stays disabled while researches are open; SetMapLayout and
        // SetSurvivalLayout enable it again.
        researchTab.interactable = false;

        researchPanel.Show();
        mapPanel.Hide();
        survivalPanel.Hide();

        difficultyDropdown.gameObject.SetActive(false);
    }

    /// <summary>
    /// Lasts about 1/1.5 ≈ 0.67 s of unscaled time, so it plays even with the time scale at zero.
    /// Lerp clamps a progress past 1, so the alpha ends exactly at 1.
    /// </summary>
    private IEnumerator ShowPanelAnimationRoutine(UIPanel panel, bool movePanel)
    {
        inAnimationState = true;

        background.SetActive(true);
        genericPanel.Show();

        // Put off-screen position before animation begins
        panel.RectTransform.anchoredPosition = movePanel ? new Vector2(RectTransform.rect.width, mapPanel.RectTransform.anchoredPosition.y) : Vector2.zero ;

        float progress = 0;
        while (progress <= 1.0f)
        {
            progress += Time.unscaledDeltaTime * ANIMATION_SPEED;

            genericPanel.Alpha = Mathf.Lerp(genericPanel.Alpha, 1.0f, progress);
            titlePanel.SetHideAnimationProgress(progress);

            if (movePanel)
            {
                // Reads mapPanel's x, which is the panel passed whenever movePanel is true, and
                // scales it by (1 - progress) each frame. The slide starts fast and slows: from
                // 1000, progress 0.1 gives 900, then 0.2 gives 720.
                panel.RectTransform.anchoredPosition = new Vector2(mapPanel.RectTransform.anchoredPosition.x * (1.0f - progress), 0);
            }

            yield return null;
        }

        // The last frame runs with progress past 1, which can leave the panel just left of zero,
        // so it is snapped back.
        panel.RectTransform.anchoredPosition = Vector2.zero;
        titlePanel.Hide();

        inAnimationState = false;
    }

    /// <summary>
    /// Mirrors the show routine: the title animates back in and the shared elements fade toward 0.
    /// Only after the loop are the background, the shared elements and the panel hidden.
    /// </summary>
    private IEnumerator HidePanelAnimationRoutine(UIPanel panel, bool movePanel)
    {
        inAnimationState = true;
        titlePanel.Show();

        panel.RectTransform.anchoredPosition = movePanel ? new Vector2(RectTransform.rect.width, panel.RectTransform.anchoredPosition.y) : Vector2.zero;

        float progress = 0;
        while (progress <= 1.0f)
        {
            progress += Time.unscaledDeltaTime * ANIMATION_SPEED;

            genericPanel.Alpha = Mathf.Lerp(genericPanel.Alpha, 0.0f, progress);
            titlePanel.SetShowAnimationProgress(progress);
            if (movePanel)
            {
                // Moves linearly to the right: with a 1000-wide screen the panel is at x 500 when
                // progress is 0.5.
                panel.RectTransform.anchoredPosition = new Vector2(RectTransform.rect.width * progress, 0);
            }

            yield return null;
        }
        background.SetActive(false);
        genericPanel.Hide();
        panel.Hide();

        inAnimationState = false;
    }

    private void OnDifficultyProfileChanged(DifficultyValue difficulty)
    {
        // Only campaign mode redraws the map on a difficulty change.
        if(GameModeInitializer.Mode == GameMode.CAMPAIGN) mapPanel.Redraw();
    }
}

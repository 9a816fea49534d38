/*
 * End-of-mission panel. Show(bool) picks the win or defeat sound, header key and image, fills the
 * localized score (on a win only) and the mission statistics, and the panel then fades in after a
 * one-second real-time delay. Continue plays the mission's end video after a win when one is set,
 * then unloads the mission and returns to the main menu.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameOverPanel : UIPanel
{
    [SerializeField]
    private LocalizedText header;
    [SerializeField]
    private UITextLocalization stats;
    [SerializeField]
    private UITextLocalization score;
    [SerializeField]
    private Image image;
    [SerializeField]
    private CanvasGroup canvas;
    [SerializeField]
    private PlayableClip winSound;
    [SerializeField]
    private PlayableClip defeatSound;
    [SerializeField]
    private Sprite winImage;
    [SerializeField]
    private Sprite defeatImage;

    /// <summary>
    /// Set only by Show(bool): true after a win, which lets Continue play the end video.
    /// </summary>
    private bool showVideo;

    private const string VICTORY_TEXT_KEY = "VICTORY";
    private const string RESULT_TEXT_KEY = "RESULT";
    private const string DEFEAT_TEXT_KEY = "DEFEAT";
    private const string STATS_TEXT_KEY = "STATS_TEXT";
    private const string SCORE_TEXT_KEY = "SCORE";

    public void Show(bool success)
    {
        Show();

        showVideo = success;

        if (success)
        {
            winSound.Play();
            header.Key = VICTORY_TEXT_KEY;
            image.sprite = winImage;

            score.enabled = true;
            score.Key = SCORE_TEXT_KEY;
            score.SetFormatArgs(MissionStats.FormatScore(MissionStats.Instance.Score));
            score.Localize();
        }
        else
        {
            defeatSound.Play();
            // Outside campaign mode, a loss shows the neutral result header instead of the defeat
            // header.
            header.Key = GameModeInitializer.Mode == GameMode.CAMPAIGN ? DEFEAT_TEXT_KEY : RESULT_TEXT_KEY;
            image.sprite = defeatImage;

            score.enabled = false;
        }

        stats.Key = STATS_TEXT_KEY;
        stats.SetFormatArgs(
            GameTime.FormatTime(MissionStats.Instance.Time),
            MissionStats.Instance.MineralsGathered,
            MissionStats.Instance.MineralsSpent,
            MissionStats.Instance.NodesBuilded,
            MissionStats.Instance.NodesDestoyed,
            MissionStats.Instance.EnemiesDestoyed
            );
        stats.Localize();
    }


    public override void Show()
    {
        base.Show(); 
        StartCoroutine(ShowRoutine());
    }

    private IEnumerator ShowRoutine()
    {
        // The local progress and the canvas alpha both start at zero, so the panel stays invisible
        // during the delay.
        float progress = canvas.alpha = 0;
        // The real-time wait and the unscaled delta time keep the fade running regardless of
        // Time.timeScale.
        yield return new WaitForSecondsRealtime(1);
        // Alpha rises by each frame's unscaled time, so the fade takes about one second. The loop
        // ends once progress passes 1, so the last line sets alpha to exactly 1.
        while (progress <= 1)
        {
            canvas.alpha = progress;
            progress += Time.unscaledDeltaTime;
            yield return null;
        }
        canvas.alpha = 1;
    }

    public void Continue()
    {
        var mission = Game.Instance.missions.CurrentMissionData;
        if (showVideo && !string.IsNullOrEmpty(mission.endVideo))
        {
            // ExitToMap is passed as the callback, so the mission is unloaded only after the
            // video.
            VideoPlayer.Instance.Play(mission.endVideo, ExitToMap);
        }
        else
        {
            ExitToMap();
        }
    }

    private void ExitToMap()
    {
        Hide();
        Game.Instance.missions.UnloadCurrentMission();
        UIController.Instance.SwapToMainMenuFromMission();
    }
}

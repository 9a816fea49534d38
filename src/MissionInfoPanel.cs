/*
 * Shows the description, best score and reward progress of the mission chosen on the map, and
 * starts it. Hide raises onClose and plays its sound only while the panel is active, so repeated
 * hides stay silent. Starting a mission first hides the panel. It then either loads the mission
 * scene or, when recommended researches are still locked, shows a caution listing them.
 */
using System;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class MissionInfoPanel : UIPanel
{
    public event Action onClose;

    public UITextLocalization description;
    public Text bestScore;

    [SerializeField]
    private PlayableClip showSound;

    [SerializeField]
    private PlayableClip hideSound;

    #region Cache

    private const string EMPTY_SCORE = "------";

    private MissionData selectedMission;

    #endregion

    #region Constants

    private const string LIST_FORMAT = "– {0}\n";
    private const string RESEARCH_CAUTION_TEXT_KEY = "RESEARCH_CAUTION";
    private const string START_MISSION_TEXT_KEY = "START_MISSION";
    private const string RESEARCHES_TEXT_KEY = "RESEARCHES";

    #endregion

    public FixedObjectsCountBar rewardCounter;

    public void Show(string missionKey)
    {
        base.Show();

        // The key is expected to resolve to mission data, which the lines below read directly.
        selectedMission = MonoSingletone<Game>.Instance.missions.GetDataByKey(missionKey);

        description.Key = selectedMission.descriptionKey;
        // A best score of zero shows the dash placeholder instead of a formatted score.
        bestScore.text = selectedMission.bestScore > 0 ? MissionStats.FormatScore(selectedMission.bestScore) : EMPTY_SCORE;
        rewardCounter.SetCount(selectedMission.receivedReward, selectedMission.maxReward);

        showSound.Play();
    }

    public override void Hide()
    {
        if(isActiveAndEnabled)
        {
            hideSound.Play();
            if (onClose != null) onClose();
        }

        base.Hide();
    }

    /// <summary>
    /// Called from UI when 'START MISSION' button is hit.
    /// </summary>
    public void LoadMission()
    {
        Hide();

        if(NeedToShowNoticeDialog(selectedMission))
        {
            StringBuilder sb = new StringBuilder();
            // Lists every recommended research, already unlocked ones included, as one upper-cased
            // localized line each.
            for (int i = 0; i < selectedMission.recommendedResearches.Length; i++)
            {
                sb.Append(string.Format(LIST_FORMAT, MonoSingletone<LocalizationManager>.Instance.Get(selectedMission.recommendedResearches[i].ToString()).ToUpper()));
            }

            // Passes a callback that loads the mission and one that opens the research screen,
            // along with the caution, start and researches text keys and the list.
            MonoSingletone<UIController>.Instance.cautionPanel.Show(
                () => MonoSingletone<Game>.Instance.missions.LoadMissionFromScene(selectedMission.nameKey),
                MonoSingletone<UIController>.Instance.mainMenuScreen.ShowResearches,
                RESEARCH_CAUTION_TEXT_KEY, START_MISSION_TEXT_KEY, RESEARCHES_TEXT_KEY,
                sb.ToString());
        }
        else
        {
            MonoSingletone<Game>.Instance.missions.LoadMissionFromScene(selectedMission.nameKey);
        }
    }

    /// <summary>
    /// Show dialog warning about recomended researches, unless this mission was already completed.
    /// </summary>
    /// <returns>True if dialog needed.</returns>
    private bool NeedToShowNoticeDialog(MissionData md)
    {
        // Completed missions never warn; otherwise the first locked recommended research returns
        // true.
        if(!md.isCompleted && md.recommendedResearches != null && md.recommendedResearches.Length > 0)
        {
            for (int i = 0; i < md.recommendedResearches.Length; i++)
            {
                if(!MonoSingletone<Game>.Instance.researches.IsUnlocked(md.recommendedResearches[i]))
                {
                    return true;
                }
            }
        }

        return false;
    }
}

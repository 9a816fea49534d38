/*
 * Shows a training mission's localized description and loads its scene when started, without the
 * score, rewards or research caution of the mission info panel. Hide raises onClose and plays its
 * sound only while the panel is active.
 */
using System;
using UnityEngine;

public class TrainingInfoPanel : UIPanel
{
    public event Action onClose;

    public UITextLocalization description;

    [SerializeField]
    private PlayableClip showSound;

    [SerializeField]
    private PlayableClip hideSound;

    private MissionData selectedMission;

    public void Show(string missionKey)
    {
        base.Show();

        selectedMission = MonoSingletone<Game>.Instance.missions.GetDataByKey(missionKey);

        description.Key = selectedMission.descriptionKey;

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

        MonoSingletone<Game>.Instance.missions.LoadMissionFromScene(selectedMission.nameKey);
    }
}

/*
 * Runs a mission's life: it loads the mission's scene additively, starts its MissionBase, records
 * the result when MissionBase calls CompleteCurrentMission, and unloads. UnloadCurrentMission
 * releases the mission's pause and clears the map. Save and Load move campaign progress for every
 * difficulty to and from JSON.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Campaign missions in order (each opens when the previous one is completed), plus survival and
/// training missions that are always open. Each mission key is also the name of its scene.
/// </summary>
public class MissionsManager : MonoBehaviour, ISavable
{
    [SerializeField] private MissionData[] missions = new MissionData[0];
    [SerializeField] private MissionData[] survivalMissions = new MissionData[0];
    [SerializeField] private MissionData[] trainingMissions = new MissionData[0];
    [SerializeField] private Leaderboards leaderboards;

    public event Action<MissionData> onLoadingStart;
    public event Action<MissionBase> onCurrentMissionFail, onCurrentMissionSuccess;

    public IEnumerable<MissionData> Missions => missions;
    public MissionData CurrentMissionData { get; private set; }
    public MissionBase CurrentMission { get; private set; }

    /// <summary>
    /// Null only for an empty campaign, since the first mission is always open.
    /// </summary>
    public string LastMissionKey => missions.LastOrDefault(m => IsOpened(m.nameKey))?.nameKey;

    private IEnumerable<MissionData> All => missions.Concat(survivalMissions).Concat(trainingMissions);

    public MissionData GetDataByKey(string key)
    {
        return All.FirstOrDefault(m => m.nameKey == key);
    }

    public bool IsOpened(string key)
    {
        // A key outside the campaign gives -1 and the first mission gives 0, so both count as
        // opened. Any other mission needs its predecessor completed at the current difficulty.
        int index = Array.FindIndex(missions, m => m.nameKey == key);
        return index <= 0 || missions[index - 1].isCompleted;
    }

    public void LoadMissionFromScene(string key)
    {
        CurrentMissionData = GetDataByKey(key);
        // Anything not found in the survival or training lists counts as campaign, including an
        // unknown key.
        GameModeInitializer.InitGameMode(survivalMissions.Contains(CurrentMissionData) ? GameMode.SURVIVAL
            : trainingMissions.Contains(CurrentMissionData) ? GameMode.TRAINING : GameMode.CAMPAIGN);

        if (onLoadingStart != null) onLoadingStart(CurrentMissionData);
        // The mission is looked up and started only when the additive load completes.
        SceneManager.LoadSceneAsync(key, LoadSceneMode.Additive).completed += operation =>
        {
            CurrentMission = FindObjectOfType<MissionBase>();
            UIController.Instance.SwapToGameScreen();
            CurrentMission.StartMission(CurrentMissionData);
        };
    }

    public void CompleteCurrentMission(bool success)
    {
        MissionData data = CurrentMissionData;
        // Only a campaign success is recorded, with the full reward and the higher of the old and
        // new scores. A survival mission reports its time whether it succeeded or failed.
        if (success && missions.Contains(data))
        {
            MissionProgress progress = data.Progress;
            progress.isCompleted = true;
            progress.receivedReward = data.maxReward;
            progress.bestScore = Mathf.Max(progress.bestScore, MissionStats.Instance.Score);
            PersistanceManager.Instance.SaveGameProgress();
        }
        else if (survivalMissions.Contains(data))
        {
            leaderboards.ReportSurvivalTime(MissionStats.Instance.Time);
        }

        Action<MissionBase> handler = success ? onCurrentMissionSuccess : onCurrentMissionFail;
        if (handler != null) handler(CurrentMission);
    }

    public void UnloadCurrentMission()
    {
        // The mission may hold a pause of its own (e.g. while its end is shown).
        GameTime.UnPause(CurrentMission);
        // The unload runs asynchronously, while the map is cleared at once.
        SceneManager.UnloadSceneAsync(CurrentMissionData.nameKey);
        Game.Instance.map.Clear();
        CurrentMission = null;
    }

    public void ResetProgress()
    {
        foreach (MissionData mission in All) mission.ResetProgress();
    }

    /// <summary>
    /// Campaign progress by mission key, then by difficulty name.
    /// </summary>
    public string Save()
    {
        var data = new Dictionary<string, Dictionary<DifficultyValue, MissionProgress>>();
        foreach (MissionData mission in missions)
        {
            data[mission.nameKey] = Enum.GetValues(typeof(DifficultyValue)).Cast<DifficultyValue>()
                .ToDictionary(d => d, mission.GetProgress);
        }
        return JsonConvert.SerializeObject(data);
    }

    public void Load(string serializedData)
    {
        var data = JsonConvert.DeserializeObject<Dictionary<string, Dictionary<DifficultyValue, MissionProgress>>>(serializedData);
        foreach (MissionData mission in missions)
        {
            // Missions absent from the data keep their progress; data keys matching no campaign
            // mission are ignored.
            if (!data.TryGetValue(mission.nameKey, out var progress)) continue;
            foreach (var entry in progress) mission.SetProgress(entry.Key, entry.Value);
        }
    }
}

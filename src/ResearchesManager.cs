/*
 * Holds the research definitions and their unlock flags, and computes the free research points.
 * These are the rewards of completed missions minus the cost of every unlocked, non-hidden
 * research, with a floor of zero. Buy unlocks a research, saves progress and raises both events,
 * and Discard relocks all visible research. CanUnlock combines the dependency check with the point
 * budget. Save writes the research array under one key. Load copies only the unlock flags onto
 * matching definitions, and LoadAdditive does the same but never relocks hidden research that is
 * already unlocked.
 */
using System;
using UnityEngine;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Linq;

public class ResearchesManager : MonoBehaviour
{
    [ArrayElementTitle("type")] public ResearchData[] researches;

    private const string RESEARCHES_SAVE_KEY = "researches";

    public int ResearchPoints
    {
        get
        {
            var researchPoints = 0;

            foreach (var mission in MonoSingletone<Game>.Instance.missions.Missions)
            {
                if (mission.isCompleted)
                {
                    researchPoints += mission.receivedReward;
                }
            }

            foreach (var data in researches)
            {
                if (data.isUnlocked && !data.isHidden)
                {
                    researchPoints -= data.researchPointsCost;
                }
            }

            // A negative total becomes 0; e.g. rewards of 10 against unlocked costs of 15 give 0.
            return Mathf.Clamp(researchPoints, 0, researchPoints);
        }
    }

    public event Action<int> onResearchPointsCountChanged;
    public event Action<ResearchType> onResearchUnlocked;

    private void UpdateResearchPoints()
    {
        // Points are only recomputed when someone is listening.
        if (onResearchPointsCountChanged == null)
        {
            return;
        }

        onResearchPointsCountChanged(ResearchPoints);
    }

    /// <summary>
    /// Linear search that returns the first definition with that type, or null.
    /// </summary>
    public ResearchData GetResearch(ResearchType type)
    {
        for (var i = 0; i < researches.Length; i++)
        {
            if (researches[i].type == type)
            {
                return researches[i];
            }
        }

        return null;
    }

    public void Discard()
    {
        for (var i = 0; i < researches.Length; i++)
        {
            // Hidden research stays unlocked; resetting only the visible entries returns their
            // costs to ResearchPoints.
            if (!researches[i].isHidden && researches[i].isUnlocked)
            {
                researches[i].isUnlocked = false;
            }
        }

        UpdateResearchPoints();
        MonoSingletone<PersistanceManager>.Instance.SaveGameProgress();
    }

    public bool IsAvailable(ResearchData research)
    {
        if (research == null)
        {
            return false;
        }

        ResearchData dep = null;

        if (research.dependencies != null)
        {
            for (var i = 0; i < research.dependencies.Length; i++)
            {
                // A dependency with no definition counts as met; only a defined dependency that is
                // still locked blocks the research. Research with no dependency array is always
                // available.
                dep = GetResearch(research.dependencies[i]);
                if (dep != null && !dep.isUnlocked)
                {
                    return false;
                }
            }
        }

        return true;
    }

    public int AvailableCount
    {
        get
        {
            var count = 0;
            for (var i = 0; i < researches.Length; i++)
            {
                // Counts locked research with a positive cost that is affordable now and has its
                // dependencies met; free research is never counted.
                if (!researches[i].isUnlocked && researches[i].researchPointsCost > 0 && CanUnlock(researches[i]))
                {
                    count++;
                }
            }

            return count;
        }
    }

    public int UnlockedCount
    {
        get
        {
            var count = 0;
            for (var i = 0; i < researches.Length; i++)
            {
                if (researches[i].isUnlocked && !researches[i].isHidden)
                {
                    count++;
                }
            }

            return count;
        }
    }

    public bool IsUnlocked(ResearchType research)
    {
        var researchData = GetResearch(research);
        // A type with no definition counts as unlocked, so anything gated on it through IsUnlocked
        // is not blocked.
        return researchData == null ? true : researchData.isUnlocked;
    }

    public void Buy(ResearchData research)
    {
        // No points are subtracted here; ResearchPoints falls because it subtracts the cost of
        // each unlocked, non-hidden research.
        research.isUnlocked = true;
        MonoSingletone<PersistanceManager>.Instance.SaveGameProgress();

        if (onResearchUnlocked != null)
        {
            onResearchUnlocked(research.type);
        }

        UpdateResearchPoints();
    }

    /// <summary>
    /// Unlike Buy, this only sets the flag: it does not save or raise events, and it ignores
    /// unknown types.
    /// </summary>
    public void Unlock(ResearchType researchType)
    {
        var researchData = GetResearch(researchType);
        
        if (researchData != null)
        {
            researchData.isUnlocked = true;
        }
    }

    public bool CanUnlock(ResearchData research)
    {
        return IsAvailable(research) && ResearchPoints >= research.researchPointsCost;
    }

    public string Save()
    {
        // Each ResearchData is serialized through its Json attributes, so only type and isUnlocked
        // reach the output, wrapped in an object under RESEARCHES_SAVE_KEY.
        JArray array = JArray.FromObject(researches);

        JObject result = new JObject();
        result.Add(RESEARCHES_SAVE_KEY, array);

        return result.ToString();
    }

    public void Load(string serializedData)
    {
        JObject jsonData = JObject.Parse(serializedData);

        // TypeNameHandling.None makes the deserializer ignore any type-name metadata in the data.
        JsonSerializerSettings settings =
                new JsonSerializerSettings() {TypeNameHandling = TypeNameHandling.None};

        var researchesData =
                JsonConvert.DeserializeObject<ResearchData[]>(jsonData[RESEARCHES_SAVE_KEY].ToString(),
                        settings);


        foreach (var research in researchesData)
        {
            // Saved entries without a matching definition are skipped, and definitions missing
            // from the save keep their current flag.
            var loadingRes = researches.FirstOrDefault(r => r.type.Equals(research.type));

            if (loadingRes != null)
            {
                loadingRes.isUnlocked = research.isUnlocked;
            }
        }

        UpdateResearchPoints();
    }

    public void LoadAdditive(string serializedData)
    {
        JObject jsonData = JObject.Parse(serializedData);

        JsonSerializerSettings settings =
                new JsonSerializerSettings() {TypeNameHandling = TypeNameHandling.None};

        var researchesData =
                JsonConvert.DeserializeObject<ResearchData[]>(jsonData[RESEARCHES_SAVE_KEY].ToString(),
                        settings);


        foreach (var research in researchesData)
        {
            var loadingRes = researches.FirstOrDefault(r => r.type.Equals(research.type));

            if (loadingRes != null)
            {
                // A hidden research that is already unlocked is never relocked by loaded data;
                // every other matching entry takes the saved flag.
                if (loadingRes.isHidden == true && loadingRes.isUnlocked == true)
                {
                    continue;
                }

                loadingRes.isUnlocked = research.isUnlocked;
            }
        }

        UpdateResearchPoints();
    }
}

/*
 * Holds one mission's inspector data plus a private array of progress records, one per difficulty.
 * The array is built on first access, and the progress properties forward to the current
 * difficulty's record.
 */
using System;

/// <summary>
/// Static data of a mission from the inspector; progress is kept per difficulty, and the
/// progress properties read the current difficulty's entry.
/// </summary>
[Serializable]
public class MissionData
{
    public string nameKey, descriptionKey, endVideo;
    public int maxReward;
    public ResearchType[] recommendedResearches;
    public DialogData dialog;
    public WaveData[] waves;
    public bool endlessWaves;

    private MissionProgress[] progress;

    public MissionProgress Progress => GetProgress(Difficulty.DifficultyValue);

    public bool isCompleted { get => Progress.isCompleted; set => Progress.isCompleted = value; }
    public int receivedReward { get => Progress.receivedReward; set => Progress.receivedReward = value; }
    public int bestScore { get => Progress.bestScore; set => Progress.bestScore = value; }

    public MissionProgress GetProgress(DifficultyValue difficulty)
    {
        if (progress == null) ResetProgress();
        return progress[(int)difficulty];
    }

    public void SetProgress(DifficultyValue difficulty, MissionProgress value)
    {
        // Called only so the array exists before the write below.
        GetProgress(difficulty);
        progress[(int)difficulty] = value;
    }

    public void ResetProgress()
    {
        // One fresh record per DifficultyValue, indexed by the enum's int value, so the values
        // must run 0, 1, 2 and so on.
        progress = new MissionProgress[Enum.GetValues(typeof(DifficultyValue)).Length];
        for (int i = 0; i < progress.Length; i++) progress[i] = new MissionProgress();
    }
}

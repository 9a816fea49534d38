/*
 * One difficulty's progress of a mission, kept and saved per difficulty.
 */
using System;

[Serializable]
public class MissionProgress
{
    public bool isCompleted;
    public int receivedReward;
    public int bestScore;
}

using System;

[Serializable]
public class NodeData
{
    public string nameKey;
    public NodeLevelData[] levels;

    public int MaxLevel => levels.Length;

    /// <summary>Level 1 is levels[0]; null outside the known levels.</summary>
    public NodeLevelData GetLevelData(int level)
    {
        return level >= 1 && level <= levels.Length ? levels[level - 1] : null;
    }
}

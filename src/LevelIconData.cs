/*
 * Serializable pairing of a maxLevel value with a LevelIcon prefab.
 */
using System;

[Serializable]
public class LevelIconData
{
    public int maxLevel;
    public LevelIcon iconPrefab;
}

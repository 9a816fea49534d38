using System;

/// <summary>
/// After delay seconds, spawns ships enemies; each takes a name from shipPrefabs in turn (names the mission scene registers).
/// </summary>
[Serializable]
public class WaveData
{
    public float delay;
    public int ships;
    public string[] shipPrefabs;
}

using System;
using UnityEngine;

/// <summary>
/// The free version locks the listed missions and researches until the full game is bought.
/// </summary>
public class FullGameLocker : MonoSingletone<FullGameLocker>
{
    [SerializeField] private string[] lockedMissions = new string[0];
    [SerializeField] private ResearchType[] lockedResearches = new ResearchType[0];

    /// <summary>
    /// Set only by a successful purchase (ItemsShop) or by the settings it saved.
    /// </summary>
    public bool IsUnlocked { get; set; }

    public bool IsMissionLocked(string key)
    {
        return !IsUnlocked && Array.IndexOf(lockedMissions, key) >= 0;
    }

    public bool IsResearchLocked(ResearchType type)
    {
        return !IsUnlocked && Array.IndexOf(lockedResearches, type) >= 0;
    }
}

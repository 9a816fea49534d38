/*
 * Tracks one ability's cooldown: the constructor starts it from the ability data and GameTime, and
 * IsReady turns true once the remaining time reaches zero.
 */
using UnityEngine;

public struct AbilityCooldown
{
    public AbilityType AbilityType { get; private set; }
    public float Duration { get; private set; }

    private float endTime;

    public float RemainingTime
    {
        // Clamps at zero once the end time has passed; e.g. endTime 10 at time 12 gives 0.
        get { return Mathf.Clamp(endTime - GameTime.Time, 0, endTime); }
    }

    public bool IsReady
    {
        get { return RemainingTime <= 0; }
    }

    public AbilityCooldown(AbilityData abilityData)
    {
        this.AbilityType = abilityData.type;
        this.Duration = abilityData.coolDown;
        this.endTime = GameTime.Time + abilityData.coolDown;
    }
}

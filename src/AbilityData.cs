/*
 * Serializable pair of an ability kind and its cooldown, with no behaviour of its own.
 */
using System;

[Serializable]
public class AbilityData
{
    public AbilityType type;
    public float coolDown;
}

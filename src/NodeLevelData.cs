/*
 * One level's minerals, energy, build time and maximum health.
 */
using System;

[Serializable]
public class NodeLevelData
{
    public int mineralsRequired;
    public float energyRequired;
    public float buildTime;
    public float maxHealth;
}

/*
 * Node action that upgrades its node. RefreshInfo copies the next level's mineral and energy
 * requirements into the costs, CanUse also requires an upgradable node, and ApplyResearch upgrades
 * at once.
 */
using UnityEngine;

public class NodeUpgradeFeature : NodeFeatureBase
{
    public override void ApplyResearch()
    {
        base.ApplyResearch();
        Node.UpgradeImmediate();
    }

    public override void RefreshInfo()
    {
        base.RefreshInfo();

        if (Node.IsUpgradable())
        {
            var levelData = Node.objectData.GetLevelData(Node.ActualNextLevel);
            mineralsCost = levelData.mineralsRequired;
            energyCost = (int) levelData.energyRequired;
        }
    }

    public override bool CanUse()
    {
        return base.CanUse() && Node.IsUpgradable();
    }
}

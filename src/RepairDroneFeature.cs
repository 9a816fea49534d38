/*
 * Node action that takes a repair drone from the pool and binds it to the node; CanUse stays false
 * once this feature has spawned one.
 */
using UnityEngine;

public class RepairDroneFeature : NodeFeatureBase
{
    private RepairDrone repairDrone;

    public override void ApplyResearch()
    {
        base.ApplyResearch();
        repairDrone = PoolManager.GetFromPool(MonoSingletone<PrefabsFactory>.Instance.GetPrefab<RepairDrone>(),
                Game.Instance.map);
        repairDrone.Init(Node);
    }

    public override bool CanUse()
    {
        return base.CanUse() && repairDrone == null;
    }
}

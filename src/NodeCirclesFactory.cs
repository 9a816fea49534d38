/*
 * Builds pooled range rings for a selected node, based on its type.
 */
using System.Collections.Generic;

/// <summary>
/// Range rings shown around a selected node: a weapon's shot distances, a miner's reach.
/// </summary>
public static class NodeCirclesFactory
{
    public static List<BaseBehaviour> Create(NodeBehaviour node)
    {
        var circles = new List<BaseBehaviour>();
        var weapon = node as WeaponStructure;
        if (weapon != null)
        {
            // A node that is both a weapon and a miner gets two rings, and any other node gets an
            // empty list.
            circles.Add(CreateRing(weapon.MinShotDistance, weapon.MaxShotDistance, node));
        }

        var miner = node as Miner;
        if (miner != null)
        {
            circles.Add(CreateRing(0f, miner.MiningRadius, node));
        }

        return circles;
    }

    private static Torus2D CreateRing(float minRadius, float maxRadius, NodeBehaviour node)
    {
        var ring = PoolManager.GetFromPool(PrefabsFactory.Instance.GetPrefab<Torus2D>(), Game.Instance.map);
        // The ring is centred on the node's position at creation.
        ring.Init(minRadius, maxRadius, node.transform.position);
        return ring;
    }
}

using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Objects of the current mission sorted by allegiance; pooled objects are parented under it.
/// </summary>
public class Map : MonoBehaviour
{
    private readonly List<SpaceObjectBehaviour> allies = new List<SpaceObjectBehaviour>();
    private readonly List<SpaceObjectBehaviour> enemies = new List<SpaceObjectBehaviour>();
    private readonly List<SpaceObjectBehaviour> neutrals = new List<SpaceObjectBehaviour>();
    private readonly List<NodeBehaviour> nodes = new List<NodeBehaviour>();

    public event Action<SpaceObjectBehaviour> onEnemyAdded, onEnemyRemoved, onAllyAdded, onAllyRemoved;
    public event Action<NodeBehaviour> onNodeBehaviourAdded, onNodeBehaviourRemoved;

    public List<SpaceObjectBehaviour> AlliesObjects => allies;
    public List<SpaceObjectBehaviour> EnemiesObjects => enemies;
    /// <summary>Neutral objects such as resource deposits.</summary>
    public List<SpaceObjectBehaviour> NeutralObjects => neutrals;
    public List<NodeBehaviour> NodeStructures => nodes;

    public void Add(SpaceObjectBehaviour obj)
    {
        var list = obj.allegiance == Allegiance.ALLY ? allies : obj.allegiance == Allegiance.ENEMY ? enemies : neutrals;
        if (list.Contains(obj)) return;
        list.Add(obj);

        var node = obj as NodeBehaviour;
        if (node != null)
        {
            nodes.Add(node);
            onNodeBehaviourAdded?.Invoke(node);
        }

        if (list == allies) onAllyAdded?.Invoke(obj);
        else if (list == enemies) onEnemyAdded?.Invoke(obj);
    }

    public void Remove(SpaceObjectBehaviour obj)
    {
        var wasAlly = allies.Remove(obj);
        var wasEnemy = !wasAlly && enemies.Remove(obj);
        if (!wasAlly && !wasEnemy && !neutrals.Remove(obj)) return;

        var node = obj as NodeBehaviour;
        if (node != null && nodes.Remove(node)) onNodeBehaviourRemoved?.Invoke(node);

        if (wasAlly) onAllyRemoved?.Invoke(obj);
        else if (wasEnemy) onEnemyRemoved?.Invoke(obj);
    }

    /// <summary>
    /// Forgets every object without events and sends the pooled objects still out under the map
    /// (shells in flight, effects) back to the pool, so the next mission starts empty.
    /// </summary>
    public void Clear()
    {
        allies.Clear();
        enemies.Clear();
        neutrals.Clear();
        nodes.Clear();
        PoolManager.PushAll(transform);
    }
}

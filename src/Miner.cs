/*
 * A node that mines resources. While it is built and not destroyed, it keeps a target and searches
 * again when the target is missing, destroyed or empty. Output builds up as a fraction, and whole
 * units are taken from the resource into the game's minerals. The search checks the map's neutral
 * objects for the nearest non-empty ResourceObject within miningRadius. onStartMining and
 * onStopMining fire only when the mining state changes.
 */
using System;
using UnityEngine;

/// <summary>
/// A node that mines the nearest non-empty resource object within miningRadius into the player's
/// minerals: miningRate per second per level.
/// </summary>
public class Miner : NodeBehaviour
{
    [SerializeField] private float miningRadius = 3f;
    [SerializeField] private float miningRate = 1f;

    private ResourceObject resource;
    private float minedFraction;

    public event Action onStartMining, onStopMining;

    public bool IsMining { get; private set; }
    public float MiningRadius => miningRadius;

    protected override void Update()
    {
        base.Update();
        // An unbuilt or destroyed miner neither searches nor updates IsMining.
        if (!IsBuilt || IsDestroyed) return;

        if (resource == null || resource.IsDestroyed || resource.IsEmpty())
        {
            resource = FindResource();
        }
        SetMining(resource != null);
        if (!IsMining) return;

        // Scaled delta time is 0 while paused, so mining stops too. For example, rate 1 at level 2
        // over 0.3 s adds 0.6, which is not yet a whole unit.
        minedFraction += miningRate * Level * GameTime.DeltaTime;
        var count = (int)minedFraction;
        if (count > 0)
        {
            // The remainder carries over, so 1.6 takes 1 unit and leaves 0.6.
            minedFraction -= count;
            var mined = resource.TryToGetResource(count);
            // Only the amount the resource actually returned is credited.
            if (mined > 0) Game.Instance.resources.Add(ResourceType.MINERAL, mined);
        }
    }

    private ResourceObject FindResource()
    {
        var objects = Game.Instance.map.NeutralObjects;
        var bestDistance = float.MaxValue;
        ResourceObject found = null;
        for (var i = 0; i < objects.Count; i++)
        {
            var candidate = objects[i] as ResourceObject;
            if (candidate == null || candidate.IsEmpty() || candidate.IsDestroyed) continue;
            // Measures to the resource's Area when it has one, otherwise from centre to centre.
            var distance = candidate.Area != null
                    ? candidate.Area.Distance(transform.position)
                    : Vector2.Distance(transform.position, candidate.transform.position);
            // The comparison is strict, so on a tie the object found first is kept.
            if (distance <= miningRadius && distance < bestDistance)
            {
                bestDistance = distance;
                found = candidate;
            }
        }

        return found;
    }

    private void SetMining(bool mining)
    {
        if (IsMining == mining) return;
        IsMining = mining;
        if (mining) onStartMining?.Invoke();
        else onStopMining?.Invoke();
    }
}

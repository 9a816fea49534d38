/*
 * Recycles component instances instead of destroying them: PushToPool deactivates an instance and
 * files it under the prefab it came from, and GetFromPool reactivates a filed one or instantiates
 * a fresh copy. Both dictionaries compare keys by reference. Only instances created by GetFromPool
 * are recorded in prefabOf, so pushing any other instance destroys it.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pools of inactive instances per prefab. Destroyed instances are skipped when taken.
/// </summary>
public static class PoolManager
{
    private static readonly Dictionary<Component, List<Component>> pools =
            new Dictionary<Component, List<Component>>(ReferenceEqualityComparer.Instance);
    private static readonly Dictionary<Component, Component> prefabOf =
            new Dictionary<Component, Component>(ReferenceEqualityComparer.Instance);

    public static T GetFromPool<T>(T prefab, Component parent = null) where T : Component
    {
        Component instance = null;
        if (pools.TryGetValue(prefab, out var pool))
        {
            while (instance == null && pool.Count > 0)
            {
                // Takes from the end, so the most recently pushed instance is reused first.
                instance = pool[pool.Count - 1];
                pool.RemoveAt(pool.Count - 1);
                if (instance == null) prefabOf.Remove(instance);
            }
        }

        if (instance == null)
        {
            instance = parent == null ? Object.Instantiate(prefab) : Object.Instantiate(prefab, parent.transform);
            prefabOf[instance] = prefab;
        }
        else if (parent != null)
        {
            // A reused instance keeps its old parent when no parent is given.
            instance.transform.SetParent(parent.transform);
        }

        instance.gameObject.SetActive(true);
        return (T)instance;
    }

    public static void PushToPool<T>(T instance) where T : Component
    {
        if (!prefabOf.TryGetValue(instance, out var prefab))
        {
            Object.Destroy(instance.gameObject);
            return;
        }

        if (!pools.TryGetValue(prefab, out var pool)) pools[prefab] = pool = new List<Component>();
        // A repeated push is ignored, so one instance is never filed twice and handed out to two
        // users.
        if (pool.Contains(instance)) return;
        instance.gameObject.SetActive(false);
        pool.Add(instance);
    }

    /// <summary>
    /// Sends every active pooled instance parented under parent back to its pool.
    /// </summary>
    public static void PushAll(Transform parent)
    {
        foreach (var instance in new List<Component>(prefabOf.Keys))
        {
            if (instance != null && instance.gameObject.activeSelf && instance.transform.parent == parent)
                PushToPool(instance);
        }
    }
}

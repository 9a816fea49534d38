using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One bar per object, created on its first update and returned to the pool on removal.
/// </summary>
public abstract class BarsManger<T> : MonoBehaviour where T : Component
{
    private readonly Dictionary<T, AbstractObjectBar> bars = new Dictionary<T, AbstractObjectBar>();

    protected void UpdateBar(T obj, float value)
    {
        AbstractObjectBar bar;
        if (!bars.TryGetValue(obj, out bar))
        {
            bar = CreateBar(obj);
            bars.Add(obj, bar);
        }
        bar.UpdateBar(value);
    }

    protected void RemoveObjectBar(T obj)
    {
        AbstractObjectBar bar;
        if (bars.TryGetValue(obj, out bar))
        {
            bars.Remove(obj);
            PoolManager.PushToPool(bar);
        }
    }

    protected abstract AbstractObjectBar CreateBar(T obj);
}

/*
 * Singleton prefab lookup by component type: GetPrefab returns the first listed prefab of type T,
 * or logs an error and returns null.
 */
using System.Collections.Generic;
using UnityEngine;

public class PrefabsFactory : MonoSingletone<PrefabsFactory>
{
    [SerializeField] private List<BaseBehaviour> prefabs;

    public T GetPrefab<T>() where T : BaseBehaviour
    {
        for (var i = 0; i < prefabs.Count; i++)
        {
            if (prefabs[i] is T)
            {
                return prefabs[i] as T;
            }
        }

        Debug.LogErrorFormat("Can't find prefab {0} in list!", typeof (T));
        return null;
    }
}

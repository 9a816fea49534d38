/*
 * Each Awake overwrites Instance, so the latest object to wake wins.
 */
using UnityEngine;

public abstract class MonoSingletone<T> : MonoBehaviour where T : MonoSingletone<T>
{
    public static T Instance { get; private set; }

    protected virtual void Awake()
    {
        Instance = (T)this;
    }
}

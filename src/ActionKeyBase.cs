/*
 * Subclasses name a key and run MakeAction on the frame it goes down, but only while the blocker
 * list is empty. That list is static, so a single blocker silences every key action of every
 * subclass at once.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A key action, ignored while any StaticKeyBlocker is enabled.
/// </summary>
public abstract class ActionKeyBase : MonoBehaviour
{
    private static readonly List<StaticKeyBlocker> blockers = new List<StaticKeyBlocker>();

    [SerializeField]
    protected KeyCode key;

    public static void AddStaticBlocker(StaticKeyBlocker blocker)
    {
        // A blocker is added only once, so one Remove always takes it out.
        if (!blockers.Contains(blocker)) blockers.Add(blocker);
    }

    public static void RemoveStaticBlocker(StaticKeyBlocker blocker)
    {
        blockers.Remove(blocker);
    }

    protected abstract void MakeAction();

    protected virtual void Update()
    {
        if (Input.GetKeyDown(key) && blockers.Count == 0)
        {
            MakeAction();
        }
    }
}

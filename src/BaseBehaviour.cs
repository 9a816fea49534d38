using UnityEngine;

/// <summary>
/// Base of pooled behaviours: the lifecycle messages are virtual so subclasses extend them.
/// </summary>
public class BaseBehaviour : MonoBehaviour
{
    protected virtual void Awake()
    {
    }

    protected virtual void OnEnable()
    {
    }

    protected virtual void OnDisable()
    {
    }
}

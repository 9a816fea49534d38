using UnityEngine;

/// <summary>
/// An object's shape for hits and clicks.
/// </summary>
public abstract class AreaBase2D : MonoBehaviour
{
    public abstract Vector2 Center { get; }

    /// <summary>Distance from the point to the edge; 0 inside.</summary>
    public abstract float Distance(Vector2 point);
}

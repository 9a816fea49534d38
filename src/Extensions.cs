using UnityEngine;

public static class Extensions
{
    public static float SqrDistance(this Vector2 a, Vector2 b)
    {
        return (a - b).sqrMagnitude;
    }

    /// <summary>
    /// Squared 2D distance between the transforms' positions.
    /// </summary>
    public static float SqrDistance(this Component a, Component b)
    {
        return SqrDistance(a.transform.position, b.transform.position);
    }
}

/*
 * A circle around the transform's position. Distance is measured to its rim and is 0 at or inside
 * it; for example, radius 1 and a point 3 away give 2.
 */
using UnityEngine;

public class CircleArea2D : AreaBase2D
{
    public float radius = 1f;

    public override Vector2 Center => transform.position;

    public override float Distance(Vector2 point)
    {
        return Mathf.Max(0f, Vector2.Distance(Center, point) - radius);
    }
}

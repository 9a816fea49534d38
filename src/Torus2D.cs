using UnityEngine;

/// <summary>
/// A flat ring between two radii around a point (shot and mining ranges).
/// </summary>
public class Torus2D : BaseBehaviour
{
    public float MinRadius { get; private set; }
    public float MaxRadius { get; private set; }

    public void Init(float minRadius, float maxRadius, Vector3 position)
    {
        MinRadius = minRadius;
        MaxRadius = maxRadius;
        transform.position = position;
    }
}

using UnityEngine;

/// <summary>
/// A missile trail: fades with Alpha and clears when the pooled missile is reused.
/// </summary>
public class TrailRendererTiling : MonoBehaviour
{
    [SerializeField] private TrailRenderer trail;

    private float alpha = 1f;

    public float Alpha
    {
        get { return alpha; }
        set
        {
            alpha = value;
            if (trail == null) return;
            trail.startColor = WithAlpha(trail.startColor, alpha);
        }
    }

    public void Clear()
    {
        if (trail != null) trail.Clear();
    }

    private static Color WithAlpha(Color color, float a)
    {
        color.a = a;
        return color;
    }
}

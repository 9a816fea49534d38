using UnityEngine;

/// <summary>
/// A pooled bar that stands by a world object.
/// </summary>
public abstract class AbstractObjectBar : BaseBehaviour
{
    [SerializeField]
    private Vector3 offset;

    private Transform target;

    public void Init(Transform target)
    {
        this.target = target;
        AlignToTarget();
    }

    public abstract void UpdateBar(float value);

    protected void AlignToTarget()
    {
        if (target != null)
        {
            transform.position = target.position + offset;
        }
    }
}

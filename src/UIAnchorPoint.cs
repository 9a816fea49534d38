using UnityEngine;

/// <summary>
/// Where world UI (level icons, panels) attaches to an object.
/// </summary>
public class UIAnchorPoint : MonoBehaviour
{
    public Vector3 Position => transform.position;
}

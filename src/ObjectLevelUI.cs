using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Level sign of a node; pooled, so Init hides the icon left from an earlier use.
/// </summary>
public class ObjectLevelUI : BaseBehaviour
{
    [SerializeField]
    private Image image;

    public void Init(Vector3 position)
    {
        transform.position = position;
        image.enabled = false;
    }

    public void SetLevelIcon(Sprite sprite)
    {
        image.sprite = sprite;
        image.enabled = true;
    }
}

using UnityEngine;

/// <summary>
/// Panel whose whole content fades through one CanvasGroup.
/// </summary>
public class CanvasUIPanel : UIPanel
{
    [SerializeField]
    private CanvasGroup canvasGroup;

    public float Alpha
    {
        get { return canvasGroup.alpha; }
        set { canvasGroup.alpha = value; }
    }
}

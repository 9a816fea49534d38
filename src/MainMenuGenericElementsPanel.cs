using UnityEngine;

/// <summary>
/// This panel contains UI elements always visible at the main menu, such as coins counter
/// </summary>
public class MainMenuGenericElementsPanel : UIPanel
{
    /// <summary>
    /// Alpha set here covers every child of the canvas group at once.
    /// </summary>
    [SerializeField]
    private CanvasGroup canvas;

    /// <summary>
    /// Current alpha of the panel
    /// </summary>
    public float Alpha
    {
        get { return canvas.alpha; }

        set { canvas.alpha = value; }
    }
}

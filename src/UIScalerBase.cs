/*
 * Base for UI elements that switch to a scaled variant on small, wide screens: Awake calls Rescale
 * when the physical screen size is below 7 and the screen ratio is above 1.7. Subclasses define
 * both Rescale and ResetScale.
 */
using UnityEngine;

public abstract class UIScalerBase : MonoBehaviour
{
    private const float DISPLAY_SIZE_TO_SCALE = 7;
    private const float DISPLAY_RATIO_TO_SCALE = 1.7f;

    private RectTransform m_rectTransform;
    /// <summary>
    /// Looks up the RectTransform on first use and caches it.
    /// </summary>
    public RectTransform RectTransform
    {
        get
        {
            if (m_rectTransform == null)
            {
                m_rectTransform = GetComponent<RectTransform>();
            }
            return m_rectTransform;
        }
    }

    protected void Awake()
    {
        if (GraphicsManager.Instance.ScreenPhysicalSize < DISPLAY_SIZE_TO_SCALE && GraphicsManager.Instance.ScreenRatio > DISPLAY_RATIO_TO_SCALE)
            Rescale();
    }

    public abstract void Rescale();

    public abstract void ResetScale();
}

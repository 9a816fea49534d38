/*
 * Screen settings for the game: listing and switching resolutions, fullscreen, physical screen
 * size and aspect ratio, and turning an optional distortion effect on or off. The flag is stored
 * even when no effect is assigned.
 */
using UnityEngine;

public class GraphicsManager : MonoSingletone<GraphicsManager>
{
    /// <summary>
    /// The screen distortion effect; optional.
    /// </summary>
    [SerializeField] private Behaviour displacementEffect;

    private bool displacement = true;

    public static Resolution[] Resolutions => Screen.resolutions;

    public static bool ResolutionsEquals(Resolution a, Resolution b)
    {
        // Refresh rate is ignored, so modes that differ only in it compare equal.
        return a.width == b.width && a.height == b.height;
    }

    /// <summary>
    /// Diagonal in inches; unknown dpi counts as a large screen.
    /// </summary>
    public float ScreenPhysicalSize =>
        Screen.dpi > 0 ? Mathf.Sqrt((float)Screen.width * Screen.width + (float)Screen.height * Screen.height) / Screen.dpi : float.MaxValue;

    /// <summary>
    /// The larger side is divided by the smaller, so the result is at least 1 in either
    /// orientation. For example, 1080x1920 gives about 1.78.
    /// </summary>
    public float ScreenRatio => (float)Mathf.Max(Screen.width, Screen.height) / Mathf.Min(Screen.width, Screen.height);

    public bool DisplacementEffect
    {
        get { return displacement; }
        set
        {
            displacement = value;
            if (displacementEffect) displacementEffect.enabled = value;
        }
    }

    public void SetFullscreen(bool fullscreen)
    {
        Screen.fullScreen = fullscreen;
    }

    public void ChangeResoulution(int index)
    {
        Resolution resolution = Resolutions[index];
        // Keeps the current fullscreen mode. The index must be inside Resolutions, or the array
        // access throws.
        Screen.SetResolution(resolution.width, resolution.height, Screen.fullScreen);
    }
}

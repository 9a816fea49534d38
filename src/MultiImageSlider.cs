/*
 * Dims or restores a set of graphics along with the slider's interactable state.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Slider whose graphics dim together while it is not interactable.
/// </summary>
public class MultiImageSlider : Slider
{
    [SerializeField]
    private Graphic[] graphics;
    [SerializeField]
    private float disabledAlpha = 0.4f;

    public void SetNonInteractable(bool value)
    {
        interactable = !value;
        if (graphics == null || graphics.Length == 0)
        {
            graphics = GetComponentsInChildren<Graphic>();
        }
        for (int i = 0; i < graphics.Length; i++)
        {
            Color c = graphics[i].color;
            // Only alpha changes, so set colors are kept; enabling sets alpha to 1, not to its
            // earlier value.
            graphics[i].color = new Color(c.r, c.g, c.b, value ? disabledAlpha : 1f);
        }
    }
}

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Simple link representation UI
/// </summary>
public class UILink : MonoBehaviour
{
    [SerializeField]
    private Image image;

    [SerializeField]
    private Sprite activeSprite;

    [SerializeField]
    private Sprite disabledSprite;

    /// <summary>
    /// Set the link satus sprite
    /// </summary>
    /// <param name="active">Pass true to display active link status, false - disabled status</param>
    public void SetActive(bool active)
    {
        // Only the sprite changes; the colour is set apart through SetColor.
        image.sprite = active ? activeSprite : disabledSprite;
    }

    public void SetColor(Color color)
    {
        image.color = color;
    }
}

/*
 * Sets one color on a list of graphics, filled from its children when the list is empty.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Button coloured through several graphics at once.
/// </summary>
public class MultiImageButton : Button
{
    [SerializeField]
    private Graphic[] graphics;

    public void SetColor(Color color)
    {
        // GetComponentsInChildren includes this object itself, and the gathered list is kept for
        // later calls.
        if (graphics == null || graphics.Length == 0)
        {
            graphics = GetComponentsInChildren<Graphic>();
        }
        for (int i = 0; i < graphics.Length; i++)
        {
            graphics[i].color = color;
        }
    }
}

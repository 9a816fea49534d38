/*
 * Level icon whose image is fully opaque when active and faded to 0.2 alpha otherwise, keeping its
 * RGB color.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelIcon : BaseBehaviour
{
    public Image icon;
    private const float ALPHA = 0.2f;

    public void SetActive(bool active)
    {
        icon.color = new Color(icon.color.r, icon.color.g, icon.color.b, active ? 1 : ALPHA);
    }
}

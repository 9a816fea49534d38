/*
 * Requires a RectTransform and caches it in Awake.
 */
using UnityEngine;

[RequireComponent(typeof(RectTransform))]
public class LayoutFitter : MonoBehaviour
{
    private RectTransform rectTransform;
    private const float BORDER_WIDTH = 70f;
    private void Awake()
    {
        rectTransform = GetComponent<RectTransform>();
    }
}

/*
 * Serialized layout data: position, anchors and enabled flag for a RectTransform, with one set for
 * desktop and one for mobile.
 */
using UnityEngine;

[RequireComponent(typeof(RectTransform))]
public class PlatformLayoutElement : MonoBehaviour
{
    [Header("Desktop")]
    public Vector3 desktopPos;
    public Vector2 desktopAnchorMax;
    public Vector2 desktopAnchorMin;
    public bool enabledOnDesktop;
    [Header("Mobile")]
    public Vector3 mobilePos;
    public Vector2 mobileAnchorMax;
    public Vector2 mobileAnchorMin;
    public bool enabledOnMobile;
}

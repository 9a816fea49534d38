using UnityEngine;

/// <summary>
/// Simple parallax effect for UI images, sfollow specified x position with a specified multiplier
/// </summary>
public class UIParallax : MonoBehaviour
{
    /// <summary>
    /// Transform which's x position will be followed
    /// </summary>
    [SerializeField]
    private RectTransform followTransform;

    /// <summary>
    /// Speed multiplier for parallax effect, should be in the range [-1:0.25]
    /// </summary>
    [SerializeField]
    private float multiplier;

    /// <summary>
    /// This hides Component.transform inside the class.
    /// </summary>
    private RectTransform transform;
    private Vector2 offset;

    void Awake()
    {
        transform = GetComponent<RectTransform>();

        // The starting position is the base that the parallax offset is added to.
        offset = transform.anchoredPosition;
    }

    public void LateUpdate()
    {
        // Only x follows, e.g. follow x = -400 at multiplier 0.25 moves this by -100. y stays
        // fixed.
        transform.anchoredPosition = new Vector2(offset.x + followTransform.anchoredPosition.x * multiplier, offset.y);
    }
}

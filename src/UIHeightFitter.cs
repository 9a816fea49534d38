/*
 * Each frame sets this object's height to startSize plus how far fitBy's height differs from
 * childStartSize, then marks it for a layout rebuild. Example: startSize 200, childStartSize 100
 * and fitBy height 150 give a height of 250.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIHeightFitter : MonoBehaviour
{
    public RectTransform fitBy;
    public float startSize;
    public float childStartSize;

    private RectTransform rectTransform;

    private void Awake()
    {
        // Cached once; Update depends on it being set.
        rectTransform = GetComponent<RectTransform>();
    }

    private void Update()
    {
        float targetSize = fitBy.sizeDelta.y;

        float deltaSize = targetSize - childStartSize;

        rectTransform.sizeDelta = new Vector2(rectTransform.sizeDelta.x, startSize + deltaSize);

        LayoutRebuilder.MarkLayoutForRebuild(rectTransform);
    }
}

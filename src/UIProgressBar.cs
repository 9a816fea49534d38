/*
 * A panel that shows progress as the width of a bar.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIProgressBar : UIPanel
{
    [SerializeField]
    protected Image barImage;
    [SerializeField]
    protected float maxLength;

    protected float maxValue = 1f;

    public virtual void SetProgress(float progress)
    {
        // The value is divided by maxValue and clamped to 0..1: with maxLength 200, progress 0.3
        // gives a width of 60 and progress 1.5 gives 200.
        float normalizedValue = Mathf.Clamp(progress / maxValue, 0f, 1f);
        ChangeViewState(normalizedValue);
    }

    protected virtual void ChangeViewState(float normalizedValue)
    {        
        barImage.rectTransform.sizeDelta = new Vector2(maxLength * normalizedValue, barImage.rectTransform.sizeDelta.y);
    }
}

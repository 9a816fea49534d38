/*
 * Title screen whose Show and Hide only toggle hidableObjects, without calling the base panel. Two
 * progress methods slide the panel and a planet image along animationCurve for hide and show
 * transitions.
 */
using UnityEngine;

public class TitlePanel : UIPanel
{
    public GameObject background;

    public AnimationCurve animationCurve;
    public RectTransform planetTransform;
    public Vector2 planetStartPos;
    public Vector2 planetEndPos;
    
    public GameObject[] hidableObjects;

    public override void Show()
    {
        SetActiveHidables(true);
    }

    public override void Hide()
    {
        SetActiveHidables(false);
    }

    private void SetActiveHidables(bool active)
    {
        for (int i = 0; i < hidableObjects.Length; i++)
        {
            hidableObjects[i].SetActive(active);
        }
    }

    public void SetHideAnimationProgress(float progress)
    {
        // The curve value moves the panel x from 0 to -2 times its own width, and the planet from
        // its start to its end position. Example: width 800 and curve value 0.5 give x = -800.
        RectTransform.anchoredPosition = new Vector2(Mathf.Lerp(0, -2*RectTransform.rect.width, animationCurve.Evaluate(progress)), 0);

        planetTransform.anchoredPosition = Vector2.Lerp(planetStartPos, planetEndPos, animationCurve.Evaluate(progress));
    }

    public void SetShowAnimationProgress(float progress)
    {
        // Mirror of the hide motion: the panel returns from -2 widths to 0 and the planet moves
        // from its end back to its start.
        RectTransform.anchoredPosition = new Vector2(Mathf.Lerp(-2*RectTransform.rect.width, 0, animationCurve.Evaluate(progress)), 0);

        planetTransform.anchoredPosition = Vector2.Lerp(planetEndPos, planetStartPos, animationCurve.Evaluate(progress));
    }
}

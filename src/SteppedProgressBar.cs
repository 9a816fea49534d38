/*
 * Bar width grows in whole steps instead of continuously and is clamped to maxLength.
 */
using UnityEngine;

public class SteppedProgressBar : UIProgressBar
{
    [SerializeField]
    private float normStepProgress;
    [SerializeField]
    private float initStepLength;
    [SerializeField]
    private float defaultStepLength;

    protected override void ChangeViewState(float normalizedValue)
    {
        int nSteps = (int)(normalizedValue / normStepProgress);

        // Example with normStepProgress 0.1: value 0.05 gives 0 steps and width 0; 0.15 gives 1
        // step and initStepLength; 0.35 gives 3 steps and initStepLength + 3 * defaultStepLength.
        float barLength = nSteps > 0 ? nSteps > 1 ? initStepLength + defaultStepLength*nSteps : initStepLength : 0;

        barImage.rectTransform.sizeDelta = new Vector2(Mathf.Clamp(barLength, 0, maxLength), barImage.rectTransform.sizeDelta.y);
    }
}

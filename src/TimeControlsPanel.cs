/*
 * Time speed and pause controls. The slider value is an exponent of two for GameTime.Scale, and
 * the pause toggle pauses or resumes GameTime with this panel as the owner. While paused, the
 * slider is dimmed to DISABLE_ALPHA.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimeControlsPanel : MonoBehaviour
{
    [SerializeField]
    private Slider timeSlider;
    [SerializeField]
    private ButtonToggle pauseToggle;

    [SerializeField]
    private CanvasGroup sliderCanvas;

    private const float DISABLE_ALPHA = 0.4f;

	private void OnEnable()
	{
        timeSlider.onValueChanged.AddListener(ChangeTimeScale);

        // Inverse of ChangeTimeScale: scale 0.5 gives slider 0, scale 1 gives 1, scale 2 gives 2.
        // The listener is already attached, so a changed value writes the same scale back.
        timeSlider.value = Mathf.Log(GameTime.Scale, 2) + 1;
 
        // The toggle is set before PlayTime is subscribed, so this assignment doesn't call it; the
        // alpha is reset by hand below.
        pauseToggle.Value = true;
	    pauseToggle.onValueChanged += PlayTime;

        sliderCanvas.alpha = 1f;
    }


    private void OnDisable()
    {
        timeSlider.onValueChanged.RemoveListener(ChangeTimeScale);

        pauseToggle.onValueChanged -= PlayTime;
    }

    private void ChangeTimeScale(float sliderValue)
    {
        // Slider 3 gives scale 2^(3-1) = 4; slider 1 gives 1.
        GameTime.Scale = Mathf.Pow(2, (sliderValue - 1));
    }

    public void UnPause()
    {
        pauseToggle.Value = true;
    }

    private void PlayTime(bool play)
    {
        if (play)
        {
            GameTime.UnPause(this);

            sliderCanvas.alpha = 1f;
        }
        else
        {
            GameTime.Pause(this);

            sliderCanvas.alpha = DISABLE_ALPHA;
        }
    }
}

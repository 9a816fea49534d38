/*
 * A panel that shows the wave countdown while the time is non-negative and hides itself once it
 * turns negative.
 */
using UnityEngine;
using UnityEngine.UI;

public class WaveTimer : UIPanel
{
    [SerializeField]
    private Text timer;

    public void UpdateTimer(float time)
    {
        if (time >= 0f)
        {
            timer.text = GameTime.FormatTime(time);
        }
        else
        {
            Hide();
        }
    }
}

/*
 * Mirrors the energy counter in the HUD: each update event writes the energy value as text and
 * fills the progress bar with energy divided by capacity.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnergyCounterUI : MonoBehaviour
{
    [SerializeField]
    private Text text;
    [SerializeField]
    public UIProgressBar progressBar;

    private void OnEnable()
    {
        Game.Instance.energyCounter.onCounterUpdated += SetValues;
    }

    private void OnDisable()
    {
        if (Game.Instance != null)
        {
            Game.Instance.energyCounter.onCounterUpdated -= SetValues;
        }
    }

    private void SetValues(float capacity, float energy)
    {
        text.text = energy.ToString();

        // A capacity of zero or less shows an empty bar instead of being divided by; for example,
        // 30 of 120 gives 0.25.
        var progress = capacity <= 0 ? 0 : energy / capacity;
        progressBar.SetProgress(progress);
    }
}

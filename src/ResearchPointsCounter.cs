/*
 * Shows the research point count in a text label, set on enable and updated by each
 * onResearchPointsCountChanged event.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResearchPointsCounter : MonoBehaviour
{
    [SerializeField]
    private Text text;

	protected virtual void OnEnable()
	{
	    Game.Instance.researches.onResearchPointsCountChanged += UpdateCounterHandler;
        text.text = Game.Instance.researches.ResearchPoints.ToString();
    }

    protected virtual void OnDisable()
    {
        // When Game.Instance is null, unsubscribing is skipped instead of throwing.
        if (Game.Instance != null)
        {
            Game.Instance.researches.onResearchPointsCountChanged -= UpdateCounterHandler;
        }
    }

    private void UpdateCounterHandler(int count)
    {
        text.text = count.ToString();
    }
}

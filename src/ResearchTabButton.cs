/*
 * Keeps a counter badge equal to researches.AvailableCount. It is refreshed on enable, on each
 * research-point change and on each difficulty change. Both handlers ignore their argument and
 * re-read the count.
 */
using UnityEngine;

public class ResearchTabButton : MonoBehaviour
{
    [SerializeField]
    private AutoHideCounter counter;

    private void OnEnable()
    {
        Game.Instance.researches.onResearchPointsCountChanged += OnResearchPointsChanged;
        Difficulty.onDifficultyChanged += OnDifficultyChanged;
 
        counter.SetCount(Game.Instance.researches.AvailableCount);
    }

    private void OnDisable()
    {
        if (Game.Instance != null)
        {
            Game.Instance.researches.onResearchPointsCountChanged -= OnResearchPointsChanged;
        }
        
        // Difficulty.onDifficultyChanged is reached through the type, so it is removed outside the
        // Game.Instance null check.
        Difficulty.onDifficultyChanged -= OnDifficultyChanged;
    }

    private void OnDifficultyChanged(DifficultyValue difficulty)
    {
        counter.SetCount(Game.Instance.researches.AvailableCount);
    }

    private void OnResearchPointsChanged(int count)
    {
        counter.SetCount(Game.Instance.researches.AvailableCount);
    }
}

/*
 * Survival screen: reloads the leaderboard each time it is enabled and starts the survival mission
 * by its scene key.
 */
using UnityEngine;
using UnityEngine.UI;

public class SurvivalPanel : UIPanel
{
    [SerializeField]
    private string survivalMissionKey;

    [SerializeField]
    private Text text;

    [SerializeField]
    private Leaderboards leaderboard;
    [SerializeField]
    private UILeaderboard leaderboardUI;

    protected override void OnEnable()
    {
        base.OnEnable();

        UpdateLeaderboard();
    }

    public void UpdateLeaderboard()
    {
        leaderboardUI.ShowLoadingIndicator();
        // Shows the indicator, loads the top entries and fills the rows. It then requests the
        // player's own entry and inserts it, so Insert sees the filled rows. HideLoadingIndicator
        // runs right after LoadPlayerEntry is called, inside the top-entries callback.
        leaderboard.LoadTopEntries(delegate (LeaderboardEntryData[] entries)
        {
            leaderboardUI.Fill(entries);
            leaderboard.LoadPlayerEntry(delegate (LeaderboardEntryData playerEntry)
                {
                    leaderboardUI.Insert(playerEntry);
                });
            leaderboardUI.HideLoadingIndicator();
        });
    }

    public void StartSurvivalMode()
    {
        Game.Instance.missions.LoadMissionFromScene(survivalMissionKey);
    }
}

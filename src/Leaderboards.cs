using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;

/// <summary>
/// Survival leaderboard on the platform's social service. A score packs the day code above five
/// digits of survived seconds, so that boards can show today's results only.
/// </summary>
public class Leaderboards : MonoBehaviour
{
    [SerializeField] private string leaderboardId = "survival";

    public void LoadTopEntries(Action<LeaderboardEntryData[]> onLoaded)
    {
        Authenticated(() => Social.LoadScores(leaderboardId, scores =>
            Social.LoadUsers(scores.Select(s => s.userID).ToArray(), users =>
                onLoaded(scores.Select(s => ToEntry(s, users)).ToArray()))));
    }

    /// <summary>
    /// The local user's entry, or an entry with score 0 when the user has none.
    /// </summary>
    public void LoadPlayerEntry(Action<LeaderboardEntryData> onLoaded)
    {
        Authenticated(() => Social.LoadScores(leaderboardId, scores =>
        {
            IScore score = scores.FirstOrDefault(s => s.userID == Social.localUser.id);
            onLoaded(score != null ? ToEntry(score, new IUserProfile[] { Social.localUser })
                : new LeaderboardEntryData { name = Social.localUser.userName, isPlayer = true });
        }));
    }

    public void ReportSurvivalTime(float seconds)
    {
        Authenticated(() => Social.ReportScore(DateTime.DayCode * 100000L + (int)seconds, leaderboardId, success => { }));
    }

    private static LeaderboardEntryData ToEntry(IScore score, IUserProfile[] users)
    {
        IUserProfile user = users.FirstOrDefault(u => u.id == score.userID);
        return new LeaderboardEntryData
        {
            name = user != null ? user.userName : score.userID,
            score = (int)score.value,
            rank = score.rank,
            isPlayer = score.userID == Social.localUser.id
        };
    }

    private static void Authenticated(Action action)
    {
        if (Social.localUser.authenticated) action();
        else Social.localUser.Authenticate(success => action());
    }
}

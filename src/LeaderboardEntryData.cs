/// <summary>
/// Plain record for one leaderboard row, where isPlayer marks the local user.
/// </summary>
public class LeaderboardEntryData
{
    public string name;
    public int score;
    public int rank;
    public bool isPlayer;
}

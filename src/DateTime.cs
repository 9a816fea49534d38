/// <summary>
/// Day code of leaderboard scores: days since 1970-01-01, UTC.
/// </summary>
public static class DateTime
{
    public static int DayCode => (int)(System.DateTime.UtcNow - new System.DateTime(1970, 1, 1)).TotalDays;
}

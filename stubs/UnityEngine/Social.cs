// Plain stand-in for the Unity engine's API: the leaderboard service, kept in persistentDataPath/leaderboard.json.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Social
    {
        private class Entry { public string board { get; set; } public string userID { get; set; } public string userName { get; set; } public long value { get; set; } }

        private static readonly LocalUser user = new LocalUser();
        public static ILocalUser localUser => user;

        static string File => Path.Combine(Application.persistentDataPath, "leaderboard.json");
        static List<Entry> Read() => System.IO.File.Exists(File) ? JsonSerializer.Deserialize<List<Entry>>(System.IO.File.ReadAllText(File)) : new List<Entry>();

        // A user keeps their highest value per board.
        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            var all = Read();
            var e = all.FirstOrDefault(x => x.board == board && x.userID == user.id);
            if (e == null) all.Add(new Entry { board = board, userID = user.id, userName = user.userName, value = score });
            else if (score > e.value) { e.value = score; e.userName = user.userName; }
            System.IO.File.WriteAllText(File, JsonSerializer.Serialize(all));
            callback?.Invoke(true);
        }

        internal static Score[] Scores(string board) => Read().Where(e => e.board == board).OrderByDescending(e => e.value)
            .Select((e, i) => new Score(board, e.value, e.userID, e.userName, i + 1)).ToArray();

        public static void LoadScores(string board, Action<IScore[]> callback) => callback?.Invoke(Scores(board));
        public static ILeaderboard CreateLeaderboard() => new Leaderboard();
        public static void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback)
        {
            var all = Read();
            callback?.Invoke(userIDs.Select(id => (IUserProfile)new UserProfile(id, all.FirstOrDefault(e => e.userID == id)?.userName ?? id)).ToArray());
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public enum UserScope { Global, FriendsOnly }
    public enum TimeScope { Today, Week, AllTime }

    public struct Range
    {
        public int from, count;
        public Range(int fromValue, int valueCount) { from = fromValue; count = valueCount; }
    }

    public interface IUserProfile
    {
        string userName { get; }
        string id { get; }
    }

    public interface ILocalUser : IUserProfile
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface IScore
    {
        string leaderboardID { get; set; }
        long value { get; set; }
        string userID { get; }
        int rank { get; }
        string formattedValue { get; }
        DateTime date { get; }
        void ReportScore(Action<bool> callback);
    }

    public interface ILeaderboard
    {
        string id { get; set; }
        UserScope userScope { get; set; }
        Range range { get; set; }
        TimeScope timeScope { get; set; }
        bool loading { get; }
        IScore localUserScore { get; }
        IScore[] scores { get; }
        void LoadScores(Action<bool> callback);
    }

    internal sealed class LocalUser : ILocalUser
    {
        public string userName => string.IsNullOrEmpty(Environment.UserName) ? "Player" : Environment.UserName;
        public string id => "local";
        public bool authenticated { get; private set; }
        public void Authenticate(Action<bool> callback) { authenticated = true; callback?.Invoke(true); }
    }

    internal sealed class UserProfile : IUserProfile
    {
        public UserProfile(string id, string userName) { this.id = id; this.userName = userName; }
        public string userName { get; }
        public string id { get; }
    }

    internal sealed class Score : IScore
    {
        public Score(string board, long value, string userID, string userName, int rank)
        {
            leaderboardID = board; this.value = value; this.userID = userID; this.userName = userName; this.rank = rank;
        }
        public string leaderboardID { get; set; }
        public long value { get; set; }
        public string userID { get; }
        public string userName { get; }
        public int rank { get; }
        public string formattedValue => value.ToString();
        public DateTime date { get; } = DateTime.Now;
        public void ReportScore(Action<bool> callback) => Social.ReportScore(value, leaderboardID, callback);
    }

    internal sealed class Leaderboard : ILeaderboard
    {
        public string id { get; set; }
        public UserScope userScope { get; set; }
        public Range range { get; set; } = new Range(1, 10);
        public TimeScope timeScope { get; set; } = TimeScope.AllTime;
        public bool loading { get; private set; }
        public IScore localUserScore { get; private set; }
        public IScore[] scores { get; private set; } = new IScore[0];

        // Scores ranked 1..n by value, descending; `range` picks the page (from is 1-based).
        public void LoadScores(Action<bool> callback)
        {
            var all = Social.Scores(id);
            localUserScore = all.FirstOrDefault(s => s.userID == Social.localUser.id);
            scores = all.Skip(Math.Max(0, range.from - 1)).Take(range.count > 0 ? range.count : int.MaxValue).ToArray();
            callback?.Invoke(true);
        }
    }
}

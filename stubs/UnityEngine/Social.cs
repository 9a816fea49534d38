// Plain stand-in for the Unity engine's API: the leaderboard service, kept in persistentDataPath/leaderboard.json.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    /// <summary>
    /// Authenticate here always succeeds at once with no sign-in. In Unity the result comes from
    /// the active social platform and can be false.
    /// </summary>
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

        // Ranked 1..n by value, highest first.
        public static void LoadScores(string board, Action<IScore[]> callback) => callback?.Invoke(Read().Where(e => e.board == board)
            .OrderByDescending(e => e.value).Select((e, i) => (IScore)new Score(e.value, e.userID, i + 1)).ToArray());
        public static void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback)
        {
            var all = Read();
            callback?.Invoke(userIDs.Select(id => (IUserProfile)new UserProfile(id, all.FirstOrDefault(e => e.userID == id)?.userName ?? id)).ToArray());
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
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
        long value { get; }
        string userID { get; }
        int rank { get; }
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
        public Score(long value, string userID, int rank) { this.value = value; this.userID = userID; this.rank = rank; }
        public long value { get; }
        public string userID { get; }
        public int rank { get; }
    }
}

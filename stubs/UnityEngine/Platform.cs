// Plain stand-in for the Unity engine's API: Time, Debug, Screen, Application and PlayerPrefs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        private static double t, ut;
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; private set; }

        internal static void Advance(float dt)
        {
            unscaledDeltaTime = dt;
            deltaTime = dt * timeScale;
            unscaledTime = (float)(ut += dt);
            time = (float)(t += deltaTime);
            frameCount++;
        }
    }

    public static class Debug
    {
        // Plain log lines are not shown; errors go to standard error.
        public static void Log(object message) { }
        public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
        public static void LogErrorFormat(string format, params object[] args) => LogError(string.Format(format, args));
        public static void LogException(Exception exception) => Console.Error.WriteLine("Exception: " + exception);
    }

    public struct Resolution
    {
        public int width, height;
    }

    // The chosen resolution is kept in the PlayerPrefs, so that the game starts at it again.
    public static class Screen
    {
        private const string WidthKey = "screen width", HeightKey = "screen height";
        public static int width => PlayerPrefs.GetInt(WidthKey, 1920);
        public static int height => PlayerPrefs.GetInt(HeightKey, 1080);
        public static float dpi { get; set; } = 96;
        public static bool fullScreen { get; set; } = true;
        public static Resolution currentResolution => new Resolution { width = width, height = height };
        public static Resolution[] resolutions { get; } =
        {
            new Resolution { width = 1280, height = 720 },
            new Resolution { width = 1366, height = 768 },
            new Resolution { width = 1600, height = 900 },
            new Resolution { width = 1920, height = 1080 },
        };
        /// <summary>
        /// The width and height change at once here, while Unity applies a resolution change only
        /// when the current frame ends.
        /// </summary>
        public static void SetResolution(int w, int h, bool full) { PlayerPrefs.SetInt(WidthKey, w); PlayerPrefs.SetInt(HeightKey, h); fullScreen = full; }
    }

    public static class Application
    {
        private static string m_PersistentDataPath = Path.Combine(Path.GetTempPath(), "spacegame-data");
        /// <summary>
        /// This is a fixed value here, while Unity gives the version set in the player settings.
        /// </summary>
        public static string version => "1.0";
        public static string identifier => "com.example.spacegame";
        public static string streamingAssetsPath => AppContext.BaseDirectory + "StreamingAssets";
        public static string persistentDataPath
        {
            get { Directory.CreateDirectory(m_PersistentDataPath); return m_PersistentDataPath; }
            set => m_PersistentDataPath = value;
        }
        public static void OpenURL(string url) => Console.WriteLine("OpenURL: " + url);
    }

    // Kept in persistentDataPath/playerprefs.json, written on every change.
    public static class PlayerPrefs
    {
        private static Dictionary<string, object> prefs;
        private static string loadedFrom;
        private static string File => Path.Combine(Application.persistentDataPath, "playerprefs.json");

        private static Dictionary<string, object> Prefs
        {
            get
            {
                if (prefs != null && loadedFrom == File) return prefs;
                loadedFrom = File;
                prefs = new Dictionary<string, object>();
                if (System.IO.File.Exists(File))
                    foreach (var p in JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(System.IO.File.ReadAllText(File)))
                        prefs[p.Key] = p.Value.ValueKind == JsonValueKind.String ? p.Value.GetString()
                            : p.Value.TryGetInt32(out var i) ? i : (object)p.Value.GetSingle();
                return prefs;
            }
        }

        private static void Set(string key, object value) { Prefs[key] = value; Save(); }
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value);
        public static int GetInt(string key, int defaultValue = 0) => Prefs.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) =>
            Prefs.TryGetValue(key, out var v) ? v is float f ? f : v is int i ? i : defaultValue : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Prefs.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static bool HasKey(string key) => Prefs.ContainsKey(key);
        public static void Save() => System.IO.File.WriteAllText(File, JsonSerializer.Serialize(Prefs));
    }
}

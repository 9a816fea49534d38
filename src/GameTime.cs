using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Game clock over the engine time: pausing or scaling sets Time.timeScale, so scaled waits stop
/// too. Paused while any owner holds a pause.
/// </summary>
public static class GameTime
{
    private static readonly HashSet<object> pauseOwners = new HashSet<object>(ReferenceEqualityComparer.Instance);
    private static float scale = 1f;
    private static float startTime;

    public static float Time => UnityEngine.Time.time - startTime;

    public static float DeltaTime => UnityEngine.Time.deltaTime;

    public static bool IsPaused => pauseOwners.Count > 0;

    public static float Scale
    {
        get { return scale; }
        set
        {
            scale = value;
            Apply();
        }
    }

    public static void Pause(object owner)
    {
        pauseOwners.Add(owner);
        Apply();
    }

    public static void UnPause(object owner)
    {
        pauseOwners.Remove(owner);
        Apply();
    }

    public static void Reset()
    {
        startTime = UnityEngine.Time.time;
    }

    /// <summary>
    /// "mm:ss", e.g. 75 gives "01:15".
    /// </summary>
    public static string FormatTime(float seconds)
    {
        var total = Mathf.Max(0, (int)seconds);
        return string.Format("{0:00}:{1:00}", total / 60, total % 60);
    }

    private static void Apply()
    {
        UnityEngine.Time.timeScale = IsPaused ? 0f : scale;
    }
}

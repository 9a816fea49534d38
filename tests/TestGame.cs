using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game through the project's start, as the example does, and plays it as a player:
/// clicks on object paths, keys and waiting.
/// </summary>
public static class TestGame
{
    public const string MENU = "/Canvas/MainMenu/";
    public const string MAP = MENU + "mapPanel/";
    public const string HUD = "/Canvas/GameUI/";

    public static string Start(string saveFolder = null)
    {
        saveFolder = saveFolder ?? Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Application.persistentDataPath = saveFolder;
        Difficulty.DifficultyValue = DifficultyValue.NORMAL;
        // A mission left unfinished by an earlier test would keep the static game clock paused.
        ((HashSet<object>)typeof(GameTime).GetField("pauseOwners", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
        GameTime.Scale = 1;
        GameStart.Launch();
        PlayerLoop.Run(0.1f);
        return saveFolder;
    }

    public static GameObject Find(string path) => GameObject.Find(path) ?? throw new Exception("not shown: " + path);

    public static bool Shown(string path) => GameObject.Find(path) != null;

    public static void Click(string path, float wait = 0.1f)
    {
        EventSystem.Click(Find(path));
        PlayerLoop.Run(wait);
    }

    public static void ClickWorld(Vector2 point, float wait = 0.1f)
    {
        EventSystem.Click(Find("/World"), point);
        PlayerLoop.Run(wait);
    }

    public static string Text(string path) => Find(path).GetComponent<Text>().text;

    public static void Wait(float seconds) => PlayerLoop.Run(seconds);

    /// <summary>Waits for the mission's end, however long its last fight lasts, and its panel's fade.</summary>
    public static void WaitForGameOver()
    {
        for (var i = 0; i < 200 && !Shown(HUD + "gameOverPanel"); i++) Wait(1);
        Wait(2);
    }

    /// <summary>
    /// Play, then the campaign map's mission button.
    /// </summary>
    public static void OpenMap()
    {
        Click(MENU + "titlePanel/Play", 1);
    }

    public static void StartMission(string key)
    {
        OpenMap();
        Click(MAP + "contentContainer/" + key);
        Click(MAP + "missionInfoPanel/Start", 0.5f);
        if (Shown("/Canvas/cautionPanel/confirm")) Click("/Canvas/cautionPanel/confirm", 0.5f);
    }
}

/*
 * Plays the first mission through the TestGame helpers, which click UI paths, click the world,
 * wait game seconds and read texts, and checks the HUD counters, wave timing, time controls and
 * the victory and defeat screens. The last two facts test PlayerResources alone, with no scene.
 * Each scene fact calls Start() first, so it does not depend on what an earlier fact left behind.
 * GameTime.Scale is static and outlives a fact, so the fact that changes it puts it back in a
 * finally block.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using static TestGame;

public class MissionTests
{
    /// <summary>
    /// Path prefixes under HUD; child names are appended to them, e.g. OVER + "header".
    /// </summary>
    const string OVER = HUD + "gameOverPanel/", TIME = HUD + "timeControls/";

    /// <summary>A fresh start, free of a pause that an earlier test's unfinished mission holds.</summary>
    internal static void PlayMission1()
    {
        // Each click on the dialog screen advances one line, with 0.04 s between clicks. The loop
        // ends when the screen hides, so the mission runs freely after this returns.
        StartMission("MISSION_1");
        while (Shown("/Canvas/dialogScreen")) Click("/Canvas/dialogScreen", 0.04f);
    }

    /// <summary>
    /// Reads the width of the barImage inside the owner's progressBar. The asserts compare it with
    /// the counter's value, e.g. 99 once energy has dropped to 99.
    /// </summary>
    static float Bar(object owner) => ((Image)GameStart.Get(GameStart.Get(owner, "progressBar"), "barImage")).rectTransform.sizeDelta.x;

    /// <summary>
    /// True if a clip with that name was ever recorded on the sound source, whatever was played
    /// after it.
    /// </summary>
    public static bool Played(string clip) => ((AudioSource)GameStart.Get(AudioManager.Instance, "soundSource")).Played.Any(c => c.name == clip);

    [Fact]
    public void HudShowsTheCountersAndTheWaveTimerAsTheMissionGoes()
    {
        Start();
        PlayMission1();
        var hud = UIController.Instance.gameUIScreen;
        // An alpha of 1 means the HUD group is fully visible once the dialog is gone.
        Assert.Equal(1f, hud.Alpha);
        Assert.Equal(("100", "100", "0"), (Text(HUD + "minerals/text"), Text(HUD + "energy/text"), Text(HUD + "researchPoints/text")));
        Assert.Equal(100f, Bar(hud.GetComponentInChildren<MineralsCounter>()));
        // The first wave counts down from 20 seconds, and the enemy counter stays hidden until
        // ships exist.
        Assert.Equal("00:20", Text(HUD + "waveTimer/timer"));
        Assert.False(Shown(HUD + "enemies/textRoot"));
        // A node being built pays its energy as it goes.
        Click(HUD + "buildingsPanel/MINER", 0);
        // A delay of 0 lets no game time pass between steps, so the cost can be read before any
        // mining adds minerals.
        ClickWorld(new Vector2(-3, -3), 0);
        Click(HUD + "buyMenu/Apply", 0);
        PlayerLoop.Frame();
        // Minerals drop from 100 to 60, so the miner costs 40. Energy reads 99 after a single
        // frame because building draws energy as it goes.
        Assert.Equal(("60", "99", 99f), (Text(HUD + "minerals/text"), Text(HUD + "energy/text"), Bar(hud.GetComponentInChildren<EnergyCounterUI>())));

        // After 5 s the wave timer reads 00:15 (20 − 5), and the miners have already added
        // minerals above 60.
        Wait(5);
        Assert.Equal("00:05", Text(HUD + "time/text"));
        Assert.Equal("00:15", Text(HUD + "waveTimer/timer"));
        Assert.Equal("100", Text(HUD + "energy/text"));
        Assert.True(int.Parse(Text(HUD + "minerals/text")) > 60);
        // At 21 s in total, the first wave (at 20 s) has placed 2 enemies. The next countdown has
        // restarted near 20; the range allows for rounding.
        Wait(16);
        Assert.Equal("2", Text(HUD + "enemies/textRoot"));
        Assert.InRange(Text(HUD + "waveTimer/timer"), "00:18", "00:20");
        // By 42 s the last wave has come, and the wave timer is hidden for good.
        Wait(21);
        Assert.False(Shown(HUD + "waveTimer"));
    }

    [Fact]
    public void WavesCountDownThenPlaceTheirShips()
    {
        Start();
        var timers = new List<float>();
        var ships = new List<SpaceObjectBehaviour>();
        var starts = 0;
        // The subscriptions are made before the mission starts, so the very first timer tick is
        // caught.
        Game.Instance.events.onWaveStart.Subscribe(() => starts++);
        Game.Instance.events.onWaveTimer.Subscribe(timers.Add);
        Game.Instance.map.onEnemyAdded += ships.Add;
        PlayMission1();
        Wait(20);
        // One tick per second from 20 down to 1, then −1 when the wave fires. Only the first 21
        // values are compared.
        Assert.Equal(Enumerable.Range(1, 20).Reverse().Select(i => (float)i).Append(-1f), timers.Take(21));
        Assert.Equal(new[] { "laser", "laser" }, ships.Select(s => s.name));
        // Each ship is placed between 16 and about 20 units from the origin.
        Assert.All(ships, s => Assert.InRange(((Vector2)s.transform.position).magnitude, 16f, 20.01f));
        Assert.Equal(2, starts);
        Wait(21);
        Assert.Equal(new[] { "laser", "laser", "laser", "kamikaze", "laser" }, ships.Select(s => s.name));
        // The count is still 2 after the second group of three ships arrives, so that group
        // published no onWaveStart.
        Assert.Equal(2, starts);
    }

    [Fact]
    public void TimeControlsScaleAndPauseGameTime()
    {
        Start();
        PlayMission1();
        var slider = Find(TIME + "timeSlider");
        try
        {
            // Clicking 50 units to the right of the slider sets the top speed of 4.
            EventSystem.Click(slider, new Vector2(slider.transform.position.x + 50, 0));
            Assert.Equal(4f, GameTime.Scale);
            var before = GameTime.Time;
            Wait(1);
            // One real second at scale 4 moves game time by about 4 seconds.
            Assert.InRange(GameTime.Time - before, 3.9f, 4.1f);

            Click(TIME + "pauseToggle", 0);
            var canvas = (CanvasGroup)GameStart.Get(Find(TIME).GetComponent<TimeControlsPanel>(), "sliderCanvas");
            Assert.True(GameTime.IsPaused);
            // The slider group is dimmed to 0.4 while paused.
            Assert.Equal(0.4f, canvas.alpha);
            var seconds = new WaitForGameSeconds(0.1f);
            var change = new WaitForGameTimeChange();
            before = GameTime.Time;
            // Both waits must keep waiting on every paused frame, and game time must not move.
            for (var i = 0; i < 10; i++) { PlayerLoop.Frame(); Assert.True(seconds.keepWaiting && change.keepWaiting); }
            Assert.Equal(before, GameTime.Time);
            Click(TIME + "pauseToggle", 0);
            // The change-wait is released by the unpause itself, while the seconds-wait needs one
            // more frame (below) to see time pass.
            Assert.False(GameTime.IsPaused || change.keepWaiting);
            Assert.Equal(1f, canvas.alpha);
            PlayerLoop.Frame();
            Assert.False(seconds.keepWaiting);

            Input.PressKey(KeyCode.P);
            PlayerLoop.Frame();
            Assert.True(Shown(HUD + "pausePanel"), "panel");
            Assert.True(GameTime.IsPaused);
            Click(HUD + "pausePanel/Continue");
            Assert.False(Shown(HUD + "pausePanel") || GameTime.IsPaused);
            EventSystem.Click(slider, new Vector2(slider.transform.position.x - 50, 0));
            Assert.Equal(1f, GameTime.Scale);
        }
        finally
        {
            // Puts the static scale back even if an assert failed, so later facts do not run at
            // 4×.
            GameTime.Scale = 1;
        }
    }

    [Fact]
    public void VictorySavesProgressAndDefeatShowsTheLossThenBothReturnToTheMap()
    {
        Start();
        StartMission("MISSION_1");
        // Dialogs are not skipped here; WaitForGameOver runs the whole mission.
        WaitForGameOver();
        var stats = MissionStats.Instance;
        var hud = UIController.Instance.gameUIScreen;
        Assert.Equal("VICTORY", Text(OVER + "header"));
        // Gathered minerals are the current count less the starting 100. Nothing is built, so
        // spent and built are 0. Destroyed nodes are 3 less those still standing.
        Assert.Equal($"Time: {GameTime.FormatTime(stats.Time)}\nMinerals gathered: {Game.Instance.resources.Count(ResourceType.MINERAL) - 100}\n" +
            $"Minerals spent: 0\nNodes built: 0\nNodes destroyed: {3 - Game.Instance.map.NodeStructures.Count}\nEnemies destroyed: " + stats.EnemiesDestoyed, Text(OVER + "stats"));
        // The wave ships number 5 in all, and 4 or 5 of them are destroyed.
        Assert.InRange(stats.EnemiesDestoyed, 4, 5);
        Assert.Equal("Score: " + MissionStats.FormatScore(stats.Score), Text(OVER + "score"));
        Assert.True(Played("win"));
        Assert.Equal("win", Find(OVER + "image").GetComponent<Image>().sprite.name);
        // The HUD is hidden (alpha 0) while the result panel is fully shown.
        Assert.Equal((0f, 1f), (hud.Alpha, Find(OVER).GetComponentInChildren<CanvasGroup>().alpha));
        Game.Instance.events.onWaveStart.Publish();
        // A wave event published after the game is over must not bring the wave timer back.
        Assert.False(Shown(HUD + "waveTimer"));
        var progress = Game.Instance.missions.GetDataByKey("MISSION_1").Progress;
        // Victory marks the mission completed, records a reward of 2, and stores this score as the
        // best.
        Assert.Equal((true, 2, stats.Score), (progress.isCompleted, progress.receivedReward, progress.bestScore));
        var best = progress.bestScore;

        Click(OVER + "Continue", 1);
        Assert.True(Shown(MAP) && !Shown(HUD) && Game.Instance.missions.IsOpened("MISSION_2"));
        // Leaving to the map destroys the mission object.
        Assert.Null(Object.FindObjectOfType<MissionBase>());
        // The rate-us panel may come up once mission 1 is done; it is closed so that it does not
        // block the map clicks.
        if (Shown("/Canvas/rateUsPanel")) Click("/Canvas/rateUsPanel/Close");
        Click(MAP + "contentContainer/MISSION_1");
        Click(MAP + "missionInfoPanel/Start", 0.5f);
        // The dialog left unread in the first play shows once more, each line once.
        var lines = new List<string>();
        // Collects the text of each line before the click that advances it.
        for (; Shown("/Canvas/dialogScreen"); Click("/Canvas/dialogScreen", 0.04f)) lines.Add(Text("/Canvas/dialogScreen/text"));
        Assert.Equal(new[] { "DIALOG_1_1", "DIALOG_1_2", "DIALOG_1_3" }.Select(LocalizationManager.Instance.Get), lines);
        // The hot-key starts a node drag, which the defeat below cuts short.
        Key(KeyCode.Alpha1);
        // Damage of Health + 1 destroys every node. The loop runs over a copy, so the list can
        // change as nodes die.
        foreach (var node in Game.Instance.map.NodeStructures.ToArray()) node.ApplyDamage(node.Health + 1);
        // The result is not shown at once; it appears within the 2.5 s waited below.
        Assert.False(Shown(OVER) && Find(OVER).GetComponentInChildren<CanvasGroup>().alpha > 0);
        Wait(2.5f);
        Assert.Equal("DEFEAT", Text(OVER + "header"));
        Assert.Contains("Nodes destroyed: 3\nEnemies destroyed: 0", Text(OVER + "stats"));
        // A defeat shows no score: its localized text component is disabled.
        Assert.False(Find(OVER + "score").GetComponent<UITextLocalization>().enabled);
        Assert.True(Played("defeat"));
        Assert.Equal("defeat", Find(OVER + "image").GetComponent<Image>().sprite.name);
        // A defeat leaves the best score from the victory unchanged.
        Assert.Equal(best, progress.bestScore);
        // Keys do nothing while the result shows, and the cut hot-key drag leaves no hot-key mode.
        Key(KeyCode.P);
        Key(KeyCode.Alpha1);
        ClickWorld(new Vector2(-3, -3));
        Click(OVER + "Continue", 1);
        Assert.True(Shown(MAP) && !Shown(HUD));
        Click(MAP + "contentContainer/MISSION_1");
        Click(MAP + "missionInfoPanel/Start", 0.5f);
        while (Shown("/Canvas/dialogScreen")) Click("/Canvas/dialogScreen", 0.04f);
        // The P pressed while the result showed left no pause behind.
        Assert.False(GameTime.IsPaused || Shown(HUD + "pausePanel"));
        // Only one Miner exists, so the Alpha1 press and world click during the result built
        // nothing.
        Assert.Single(Object.FindObjectsOfType<Miner>());
        Click(HUD + "buildingsPanel/MINER");
        ClickWorld(new Vector2(-3, -3));
        // A normal button drag still opens the buy menu, so no hot-key mode survived.
        Assert.True(Shown(HUD + "buyMenu"));
    }

    /// <summary>
    /// Presses a key, then waits 0.1 s of game time so the game can react to it.
    /// </summary>
    static void Key(KeyCode key)
    {
        Input.PressKey(key);
        Wait(0.1f);
    }

    [Fact]
    public void ResourcesSpendAllOrNothing()
    {
        var resources = new PlayerResources();
        resources.Add(ResourceType.MINERAL, 30);
        int spent = 0;
        resources.onSpent += (type, count) => spent += count;

        // Asking for 31 of 30 fails and leaves the count whole.
        Assert.False(resources.TryToSpend(ResourceType.MINERAL, 31));
        Assert.Equal(30, resources.Count(ResourceType.MINERAL));
        Assert.True(resources.TryToSpend(ResourceType.MINERAL, 30));
        Assert.Equal(0, resources.Count(ResourceType.MINERAL));
        // Only the successful spend is reported, so the total is 30 and not 61.
        Assert.Equal(30, spent);
    }

    [Fact]
    public void ResourcesKeepRefundsApartAndReloadTheirSave()
    {
        var resources = new PlayerResources();
        var changes = new List<(ResourceType, int)>();
        var added = 0;
        resources.onChange += (t, c) => changes.Add((t, c));
        resources.onAddNew += (t, c) => added += c;
        resources.Add(ResourceType.MINERAL, 30);
        // The add flagged true raises the count but not onAddNew: the count is 50, while onAddNew
        // saw only 30.
        resources.Add(ResourceType.MINERAL, 20, true);
        Assert.Equal((50, 30), (resources.Count(ResourceType.MINERAL), added));
        var save = resources.Save();
        resources.Add((ResourceType)7, 5);
        resources.TryToSpend(ResourceType.MINERAL, 45);
        changes.Clear();
        // Loading the save taken at 50 undoes the later add and spend. The other type is reset to
        // 0 with its own change event, and the mineral change to 50 comes last.
        resources.Load(save);
        Assert.Equal((50, 0), (resources.Count(ResourceType.MINERAL), resources.Count((ResourceType)7)));
        Assert.Contains(((ResourceType)7, 0), changes);
        Assert.Equal((ResourceType.MINERAL, 50), changes.Last());
    }
}

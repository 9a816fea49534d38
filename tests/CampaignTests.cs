/*
 * Drives the campaign menu. MenuSave writes a playerprefs.json into a fresh temporary folder and
 * starts the game on it, so each test chooses its own mission progress, unlocked researches and
 * rated flag. The tests then open the map and act on it with clicks, hovers and drags. They check
 * which panels are shown, along with texts, colours, sprites, the sounds played and the scroll
 * offset. The last two follow Start through the caution panel to a loaded mission, or straight
 * into one when no warning applies.
 */
using System;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using static TestGame;

/// <summary>
/// Starts on a save whose PlayerPrefs hold campaign progress on NORMAL ("MISSION_1=2": completed
/// with that reward, best score 1234) and unlocked researches ("A,B").
/// </summary>
internal static class MenuSave
{
    /// <summary>
    /// missions is a space-separated list of KEY=reward pairs, and each becomes a completed NORMAL
    /// entry with best score 1234. For example, "MISSION_1=2 MISSION_2=3" gives rewards 2 and 3.
    /// researches is comma-separated. Empty entries are dropped, so "" gives an empty object. A
    /// pair without '=' fails at m[1], and a repeated key makes ToDictionary throw.
    /// </summary>
    public static string Start(string missions, string researches = "", bool rated = true)
    {
        // A new GUID folder per call, so no two starts share saved prefs.
        var folder = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        var progress = missions.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(m => m.Split('=')).ToDictionary(m => m[0],
            m => new { NORMAL = new { isCompleted = true, receivedReward = int.Parse(m[1]), bestScore = 1234 } });
        var unlocked = researches.Split(',', StringSplitOptions.RemoveEmptyEntries).Select(r => new { type = r, isUnlocked = true });
        var prefs = new System.Collections.Generic.Dictionary<string, string>
        {
            ["MISSIONS"] = JsonConvert.SerializeObject(progress),
            ["RESEARCHES"] = JsonConvert.SerializeObject(new { researches = unlocked }),
        };
        // With rated false the key is left out altogether rather than written as false.
        if (rated) prefs["IS_RATED"] = "True";
        File.WriteAllText(Path.Combine(folder, "playerprefs.json"), JsonConvert.SerializeObject(prefs));
        // The prefs file has to be on disk before the game starts on the folder.
        return TestGame.Start(folder);
    }

    /// <summary>
    /// Every clip the menu's sound source has played so far, which lets tests count sounds by name.
    /// </summary>
    public static System.Collections.Generic.List<AudioClip> Sounds => Find("/Game/soundSource").GetComponent<AudioSource>().Played;
}

public class CampaignTests
{
    /// <summary>
    /// Each path ends in '/' so child names can be appended directly.
    /// </summary>
    private const string C = MAP + "contentContainer/", INFO = MAP + "missionInfoPanel/", CAUTION = "/Canvas/cautionPanel/";
    /// <summary>
    /// Cyan and Grey are what the tests expect for open or earned items and for locked or unearned
    /// ones.
    /// </summary>
    private static readonly Color Cyan = new Color(0.3f, 0.8f, 1f), Grey = new Color(0.4f, 0.4f, 0.4f);

    private static MissionButton Button(string key) => Find(C + key).GetComponent<MissionButton>();

    private static string Sprite(string path) => Find(path).GetComponent<Image>().sprite.name;

    /// <summary>
    /// Colours of every Image under the path, in GetComponentsInChildren order, so the result also
    /// includes an Image on the object itself.
    /// </summary>
    private static Color[] Icons(string path) => Find(path).GetComponentsInChildren<Image>().Select(i => i.color).ToArray();

    [Fact]
    public void PlayShowsTheMapWithLocksAndRewardsAndBackShowsTheTitle()
    {
        // One completed mission with reward 1. MISSION_2 is then open, and MISSION_3 is locked,
        // with no name or reward bar.
        MenuSave.Start("MISSION_1=1");
        OpenMap();

        Assert.Equal(GameMode.CAMPAIGN, GameModeInitializer.Mode);
        Assert.False(Shown(MENU + "titlePanel/Play"));
        Assert.Equal(1f, Find(MENU + "genericPanel").GetComponent<MainMenuGenericElementsPanel>().Alpha);
        Assert.Equal(Vector2.zero, Find(MAP).GetComponent<MapPanel>().RectTransform.anchoredPosition);
        Assert.Equal("1", Text(C + "MISSION_1/name"));
        Assert.Equal("2", Text(C + "MISSION_2/name"));
        Assert.Equal("LOCKED", Text(C + "MISSION_3/lock/label"));
        Assert.False(Shown(C + "MISSION_3/name") || Shown(C + "MISSION_3/rewardBar"));
        // Reward 1 of the two icons gives one cyan icon, then one grey.
        Assert.Equal(new[] { Cyan, Grey }, Icons(C + "MISSION_1/rewardBar"));
        Assert.Equal(("link_active", "link_disabled"), (Sprite(C + "MISSION_1/link/image"), Sprite(C + "MISSION_2/link/image")));
        Assert.Equal(3, Icons(C + "MISSION_2/rewardBar").Length);
        Assert.Equal(Grey, Button("MISSION_3").Color);
        // Scrolled to centre the last open mission (at 1200 in a 2400 wide content, a 1920 wide panel), each time.
        var content = (RectTransform)Find(MAP + "contentContainer").transform;
        // Centring is worked out as 1920 / 2 - 1200 = 960 - 1200 = -240, compared to 3 decimal
        // places.
        Assert.Equal(-240, content.anchoredPosition.x, 3);

        Click(MENU + "genericPanel/Back", 1);
        Assert.True(Shown(MENU + "titlePanel/Play"));
        Assert.False(Shown(MAP) || Shown(MENU + "genericPanel"));
        // Reopening scrolls back to the same offset, not to where the map was left.
        OpenMap();
        Assert.Equal(-240, content.anchoredPosition.x, 3);
    }

    [Fact]
    public void ChoosingAMissionSelectsItAndShowsItsInfo()
    {
        MenuSave.Start("MISSION_1=1");
        OpenMap();
        var first = Button("MISSION_1");

        // Hovering turns the button white, and leaving restores its open-mission cyan.
        EventSystem.Enter(first.gameObject);
        Assert.Equal(Color.white, first.Color);
        EventSystem.Exit(first.gameObject);
        Assert.Equal(Cyan, first.Color);

        Click(C + "MISSION_1");
        // A selected mission's button turns yellow and its name turns black.
        Assert.Equal((Color.yellow, Color.black), (first.Color, Find(C + "MISSION_1/name").GetComponent<Text>().color));
        Assert.Equal(Color.yellow, Find(MAP + "selection").GetComponent<Image>().color);
        Assert.Equal("First contact: hold the base against two small waves.", Text(INFO + "description"));
        Assert.Equal(MissionStats.FormatScore(1234), Text(INFO + "bestScore"));
        Assert.Equal(new[] { Cyan, Grey }, Icons(INFO + "rewardCounter"));
        Assert.Single(MenuSave.Sounds, s => s.name == "mission_show");

        // Clicking the selected mission again plays no second mission_show. Clicking the locked
        // MISSION_3 plays "disabled" and keeps MISSION_1 selected.
        Click(C + "MISSION_1");
        Click(C + "MISSION_3");
        Assert.Single(MenuSave.Sounds, s => s.name == "mission_show");
        Assert.Single(MenuSave.Sounds, s => s.name == "disabled");
        Assert.Equal(Color.yellow, first.Color);

        Click(C + "MISSION_2");
        Assert.Equal(Cyan, first.Color);
        // MISSION_2 has no saved progress, so the placeholder is shown instead of a score.
        Assert.Equal("------", Text(INFO + "bestScore"));

        // Starting a drag on the map hides both the info panel and the selection frame.
        EventSystem.BeginDrag(Find(MAP));
        Assert.False(Shown(INFO) || Shown(MAP + "selection"));
        Click(C + "MISSION_1");
        Click(INFO + "Close");
        Assert.False(Shown(MAP + "selection"));
        Assert.Equal(Cyan, first.Color);

        // The map left with a mission chosen shows none when it comes back, and takes it again.
        Click(C + "MISSION_1");
        Click(MENU + "genericPanel/Back", 1);
        OpenMap();
        Assert.False(Shown(MAP + "selection"));
        Click(C + "MISSION_1");
        Assert.True(Shown(INFO + "Start"));
    }

    [Fact]
    public void StartWarnsOfLockedRecommendedResearchThenLoadsTheMission()
    {
        // Reward 2 on MISSION_1, but no researches are unlocked, so starting MISSION_2 raises the
        // caution panel.
        MenuSave.Start("MISSION_1=2");
        OpenMap();
        Click(C + "MISSION_2");
        Click(INFO + "Start");

        Assert.Equal("These researches are recommended first:\n– TURRET UPGRADE\n", Text(CAUTION + "text"));
        Assert.Equal("START MISSION", Text(CAUTION + "confirm"));
        // Cancel leads to the research tree, not back to the map.
        Click(CAUTION + "cancel");
        Assert.True(Shown(MENU + "researchPanel/researchTree"));
        Assert.False(Shown(CAUTION + "text") || Shown(MAP));

        Click(MENU + "genericPanel/Back");
        Click(C + "MISSION_2");
        Click(INFO + "Start");
        // The confirm button is clicked through EventSystem here. The loading panel shows at once,
        // and the HUD replaces it within half a second.
        EventSystem.Click(Find(CAUTION + "confirm"));
        Assert.True(Shown("/Canvas/missionLoadingPanel/label"));
        Assert.False(Shown(MENU) || Shown(CAUTION + "text"));
        Wait(0.5f);
        Assert.True(Shown(HUD + "time"));
        Assert.False(Shown("/Canvas/missionLoadingPanel"));
        Assert.Equal("MISSION_2", Game.Instance.missions.CurrentMissionData.nameKey);
    }

    [Fact]
    public void NoWarningOnceTheResearchIsUnlockedOrTheMissionIsCompleted()
    {
        // Two saves, each started fresh. In one the research is unlocked. In the other MISSION_2
        // is already completed with reward 3 and nothing is unlocked.
        foreach (var (missions, researches) in new[] { ("MISSION_1=2", "WEAPON_UPGRADE"), ("MISSION_1=2 MISSION_2=3", "") })
        {
            MenuSave.Start(missions, researches);
            OpenMap();
            Click(C + "MISSION_2");
            Click(INFO + "Start", 0.5f);
            Assert.False(Shown(CAUTION + "text"));
            Assert.True(Shown(HUD + "time"));
        }
    }
}

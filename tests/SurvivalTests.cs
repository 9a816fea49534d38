/*
 * Drives the survival and training screens from the title menu. The first test writes a
 * leaderboard file into a fresh save folder before starting, the second plays a survival run to
 * its end and reads the saved score back, and the third opens and starts a training mission.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static TestGame;

public class SurvivalTests
{
    const string BOARD = MENU + "survivalPanel/leaderboardUI/", TRAINING = MENU + "trainingPanel/";

    /// <summary>
    /// Joins a row's rank, name and score labels with spaces, so an empty row reads as two spaces.
    /// </summary>
    static string Row(int i) => string.Join(" ", new[] { "rank", "name", "score" }.Select(l => Text(BOARD + "row" + i + "/" + l + "Label")));

    [Fact]
    public void SurvivalScreenRanksTodaysEntriesOnlyAndHighlightsThePlayer()
    {
        var folder = Path.Combine(Path.GetTempPath(), "game-tests", System.Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        // Values keep the day code above the lowest five digits and seconds below: today + 300 is
        // 300 seconds today, shown 05:00; today - 100000 + 900 is yesterday.
        long today = DateTime.DayCode * 100000L;
        File.WriteAllText(Path.Combine(folder, "leaderboard.json"), "[" + string.Join(",",
            new[] { ("a", "Ann", today + 300), ("b", "Bob", today - 100000 + 900), ("local", Social.localUser.userName, today + 200), ("c", "Cid", today + 125) }
            .Select(e => $"{{\"board\":\"survival\",\"userID\":\"{e.Item1}\",\"userName\":\"{e.Item2}\",\"value\":{e.Item3}}}"))
            + $",{{\"board\":\"other\",\"userID\":\"e\",\"userName\":\"Eve\",\"value\":{today + 999}}}]");
        Start(folder);
        Click(MENU + "titlePanel/Survival", 1);

        Assert.Equal(GameMode.SURVIVAL, GameModeInitializer.Mode);
        Assert.False(Shown(MENU + "genericPanel/difficultyDropdown") || Shown(MENU + "survivalPanel/leaderboardUI/loadingIndicator"));
        // Bob's entry is from another day and Eve's is on another board, so only three rows fill,
        // highest time first, and the fourth stays blank.
        Assert.Equal(new[] { "1 Ann 05:00", "2 " + Social.localUser.userName + " 03:20", "3 Cid 02:05", "  " }, Enumerable.Range(1, 4).Select(Row));
        var rows = Find(BOARD).GetComponentsInChildren<UILeaderboardElement>();
        // Only the local player's row gets a yellow background.
        Assert.Equal(new[] { false, true, false }, rows.Take(3).Select(r => ((Image)GameStart.Get(r, "back")).color == Color.yellow));
        Click(MENU + "genericPanel/Back", 1);
        Assert.True(Shown(MENU + "titlePanel/Play") && !Shown(MENU + "survivalPanel"));
    }

    [Fact]
    public void SurvivalWavesNeverEndAndTheSurvivedTimeGoesToTheBoard()
    {
        var folder = Start();
        Click(MENU + "titlePanel/Survival", 1);
        Click(MENU + "survivalPanel/Start", 0.5f);
        Wait(45);
        Assert.Equal(GameMode.SURVIVAL, GameModeInitializer.Mode);
        Assert.True(Shown(HUD + "waveTimer") && !Shown(HUD + "gameOverPanel"));
        // Damage one above each node's remaining health ends the run; the loop walks a copy of the
        // list.
        foreach (var node in Game.Instance.map.NodeStructures.ToArray()) node.ApplyDamage(node.Health + 1);
        Wait(2.5f);
        var time = (int)MissionStats.Instance.Time;
        Assert.Equal("RESULT", Text(HUD + "gameOverPanel/header"));
        Assert.StartsWith("Time: " + GameTime.FormatTime(time), Text(HUD + "gameOverPanel/stats"));
        // The saved value uses the same day-code encoding with the whole seconds from
        // MissionStats.
        Assert.Contains($"\"value\":{DateTime.DayCode * 100000L + time}", File.ReadAllText(Path.Combine(folder, "leaderboard.json")));

        Click(HUD + "gameOverPanel/Continue", 1);
        // Continue returns to the survival board, where this run is alone at rank one.
        Assert.Equal("1 " + Social.localUser.userName + " " + GameTime.FormatTime(time), Row(1));
    }

    [Fact]
    public void TrainingPanelSelectsAMissionAndStartsIt()
    {
        Start();
        Click(MENU + "titlePanel/Training", 1);
        var selection = ((RectTransform)GameStart.Get(Find(TRAINING).GetComponent<TrainingPanel>(), "selection")).gameObject;
        // The selection highlight stays hidden until a mission button is clicked, then sits on
        // that button's position.
        Assert.False(selection.activeSelf);
        Click(TRAINING + "TRAINING_1");
        Assert.True(selection.activeSelf);
        Assert.Equal(Find(TRAINING + "TRAINING_1").GetComponent<RectTransform>().anchoredPosition, selection.GetComponent<RectTransform>().anchoredPosition);
        Assert.Equal("Learn to build, mine and defend.", Text(TRAINING + "infoPanel/description"));
        Assert.True(MissionTests.Played("training_show"));
        Click(TRAINING + "infoPanel/Close");
        Assert.False(selection.activeSelf || Shown(TRAINING + "infoPanel"));

        Click(TRAINING + "TRAINING_1");
        Click(TRAINING + "infoPanel/Start", 0.5f);
        Assert.Equal(GameMode.TRAINING, GameModeInitializer.Mode);
        Assert.Equal("TRAINING_1", Game.Instance.missions.CurrentMissionData.nameKey);
        Assert.True(Shown(HUD) && !Shown("/Canvas/cautionPanel"));
    }
}

/*
 * Covers mission dialogs and the end video. The first test counts dialog starts and clicks through
 * the localized lines. It checks that a dialog started while another is shown waits for it, and
 * that starting one closes the build drag UI. The second wins missions 1 and 2, then follows the
 * end video to its close by click, by reaching its end, or by a missing file. It reads private
 * fields through GameStart.Get.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static TestGame;

public class DialogVideoTests
{
    const string DIALOG = "/Canvas/dialogScreen";

    [Fact]
    public void MissionDialogShowsLocalizedLinesClickByClickThenTheQueuedOne()
    {
        Start();
        var started = 0;
        Game.Instance.dialogs.onDialogStart += d => started++;
        StartMission("MISSION_1");
        var screen = UIController.Instance.dialogScreen;
        Assert.Equal(1, started);
        Assert.True(screen.IsBlockControls);
        Assert.Equal("Commander, enemy ships are coming.", Text(DIALOG + "/text"));
        // Started while a dialog is showing, this one is queued, so the start count stays at 1.
        Game.Instance.dialogs.StartDialog(new DialogData { lines = new[] { "TRAINING_1_HINT" } });
        Assert.Equal(1, started);
        // Two clicks move through the mission's lines, and each later click shows the next one
        // until the queued hint appears.
        Click(DIALOG);
        Click(DIALOG);
        Assert.Equal("Build more when minerals allow. Good luck!", Text(DIALOG + "/text"));
        Click(DIALOG);
        Assert.Equal("Build a miner beside the asteroid to gather minerals.", Text(DIALOG + "/text"));
        Click(DIALOG);
        Assert.False(Shown(DIALOG) || screen.IsBlockControls);

        // Key 1 opens the build drag UI, and starting a dialog then closes it.
        Input.PressKey(KeyCode.Alpha1);
        PlayerLoop.Frame();
        Assert.True(Shown(HUD + "objectDragUI"));
        Game.Instance.dialogs.StartDialog(new DialogData { lines = new[] { "DIALOG_1_2" } });
        Assert.Equal(2, started);
        Assert.False(Shown(HUD + "objectDragUI"));
        Click(DIALOG);
        Assert.False(Shown(DIALOG));
    }

    [Fact]
    public void EndVideoPlaysAfterVictoryAndEndsOnClickItsEndOrAnError()
    {
        Start();
        MissionTests.PlayMission1();
        WaitForGameOver();
        Click(HUD + "gameOverPanel/Continue", 1);
        if (Shown("/Canvas/rateUsPanel")) Click("/Canvas/rateUsPanel/Close");
        Click(MAP + "contentContainer/MISSION_2");
        Click(MAP + "missionInfoPanel/Start");
        Click("/Canvas/cautionPanel/confirm", 0.5f);
        // After 55 s, remaining enemies are killed each second until the game-over panel appears.
        // Health + 1 makes each hit fatal.
        Wait(55);
        while (!Shown(HUD + "gameOverPanel"))
        {
            foreach (var ship in Game.Instance.map.EnemiesObjects.OfType<BaseSpaceshipBehaviour>().ToArray()) ship.ApplyDamage(ship.Health + 1);
            Wait(1);
        }
        Wait(2);
        Assert.Equal("VICTORY", Text(HUD + "gameOverPanel/header"));
        var player = VideoPlayer.Instance;
        var unity = (UnityEngine.Video.VideoPlayer)GameStart.Get(player, "unityVideoPlayer");
        var rt = (RenderTexture)GameStart.Get(UIController.Instance.GetComponentInChildren<UIVideo>(true), "rt");
        var ends = 0;
        player.onVideoEnd += () => ends++;

        Click(HUD + "gameOverPanel/Continue");
        // The video plays over the game-over panel, which stays shown beneath it.
        Assert.True(Shown("/Canvas/Video") && unity.isPlaying && !rt.IsReleased);
        Assert.EndsWith("/Videos/" + GameData.END_VIDEO, unity.url);
        Assert.True(Shown(HUD + "gameOverPanel"));
        // A click ends the video once: onVideoEnd fires, the render texture is released and the
        // map returns.
        Click("/Canvas/Video");
        Assert.Equal(1, ends);
        Assert.True(Shown(MAP) && !Shown(HUD) && !Shown("/Canvas/Video") && rt.IsReleased && !unity.isPlaying);

        var after = 0;
        // Still playing after 0.5 s but ended by 1.5 s. Both the callback and onVideoEnd fire
        // once.
        player.Play(GameData.END_VIDEO, () => after++);
        Wait(0.5f);
        Assert.True(unity.isPlaying && after == 0);
        Wait(1);
        Assert.Equal((1, 2), (after, ends));
        Assert.False(Shown("/Canvas/Video"));
        // A missing file ends on the next frame, and its callback and onVideoEnd still fire.
        player.Play("missing.mp4", () => after++);
        PlayerLoop.Frame();
        Assert.Equal((2, 3), (after, ends));
        Assert.False(Shown("/Canvas/Video"));

        // A callback that plays the next video keeps the canvas for it.
        player.Play(GameData.END_VIDEO, () => player.Play(GameData.END_VIDEO));
        Click("/Canvas/Video");
        Assert.True(Shown("/Canvas/Video") && unity.isPlaying);
        Click("/Canvas/Video");
        Assert.False(Shown("/Canvas/Video"));
    }
}

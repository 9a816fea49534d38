/*
 * Checks UI helpers in a running game: dpi-based scaling, keys blocked by dialogs, the abilities
 * panel, animated and laid-out visuals, and an ability cooldown. Key presses one key and runs 0.1
 * seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static TestGame;

public class UiHelperTests
{
    private const string PLAY = MENU + "titlePanel/Play/label";

    private static T Get<T>(string path) where T : Component => Find(path).GetComponent<T>();

    private static void Key(KeyCode key)
    {
        Input.PressKey(key);
        Wait(0.1f);
    }

    [Fact]
    public void SmallWideScreensGetTheScaledLayout()
    {
        // A high dpi selects the scaled layout: bigger labels and buildings panel, no minimap.
        Screen.dpi = 400;
        var save = Start();
        var play = Get<Text>(PLAY);
        Assert.Equal(20, play.fontSize);
        StartMission("MISSION_1");
        Assert.Equal(new Vector3(1.5f, 1.5f, 1), Find(HUD + "buildingsPanel").transform.localScale);
        Assert.False(Get<MiniMap>(HUD + "miniMap").enabled);
        // Resetting every scaler, inactive ones included, restores the unscaled values.
        foreach (var scaler in Find("/Canvas").GetComponentsInChildren<UIScalerBase>(true)) scaler.ResetScale();
        Assert.Equal(16, play.fontSize);
        Assert.Equal(Vector3.one, Find(HUD + "buildingsPanel").transform.localScale);
        Assert.True(Get<MiniMap>(HUD + "miniMap").enabled);

        Screen.SetResolution(1920, 1200, true);
        // Restarting at 1920x1200 with the same save gives the unscaled font size again.
        Start(save);
        Assert.Equal(16, Get<Text>(PLAY).fontSize);
        Screen.dpi = 96;
    }

    [Fact]
    public void KeysActOnlyWhileNoDialogShows()
    {
        Start();
        StartMission("MISSION_1");
        Key(KeyCode.P);
        // P is ignored while a dialog screen shows; the loop clicks through every dialog first.
        Assert.False(Shown(HUD + "pausePanel"));
        while (Shown("/Canvas/dialogScreen")) Click("/Canvas/dialogScreen");
        Key(KeyCode.P);
        Assert.True(Shown(HUD + "pausePanel"));
    }

    [Fact]
    public void AbilitiesShowOnceTheirResearchIsUnlocked()
    {
        Start();
        StartMission("MISSION_1");
        Assert.False(Shown(HUD + "abilitiesPanel"));
        // Buying the EMP missiles research makes the panel appear after a short wait.
        Game.Instance.researches.Buy(Game.Instance.researches.GetResearch(ResearchType.EMP_MISSILES));
        Wait(0.1f);
        Assert.True(Shown(HUD + "abilitiesPanel"));
    }

    [Fact]
    public void VisualHelpersFollowTheirSources()
    {
        Start();
        Wait(1);
        var phase = Get<UIMeshRenderer>(MENU + "titlePanel/planet").materialForRendering.GetFloat("_Phase");
        // The planet's shader phase follows unscaled time at 0.05 per second, checked to four
        // decimals.
        Assert.Equal(Time.unscaledTime * 0.05f, phase, 4);
        OpenMap();
        var content = (RectTransform)Find(MAP + "contentContainer").transform;
        content.anchoredPosition = new Vector2(-400, 0);
        Wait(0.1f);
        // Scrolling the content to x -400 moves the stars to -100, a quarter of the scroll.
        Assert.Equal(-100, ((RectTransform)Find(MAP + "stars").transform).anchoredPosition.x, 3);
        Click(MAP + "contentContainer/MISSION_1");
        ((RectTransform)Find(MAP + "missionInfoPanel/description").transform).sizeDelta = new Vector2(100, 160);
        Wait(0.1f);
        // A description 160 high gives a 360-high panel, 200 above the description's height.
        Assert.Equal(360, ((RectTransform)Find(MAP + "missionInfoPanel").transform).sizeDelta.y);

        Click(MAP + "missionInfoPanel/Start", 0.5f);
        var mesh = Find("/Mission/Asteroid").GetComponent<MeshFilter>().mesh;
        Assert.Equal(("asteroid", 4, 6, 0f), (mesh.name, mesh.vertexCount, mesh.triangles.Length, mesh.vertices[2].z));
        var minerals = (UIProgressBar)SceneFiller.Get(Get<MineralsCounter>(HUD + "minerals"), "progressBar");
        var bar = Find(HUD + "minerals/progressBar/barImage").GetComponent<Image>().rectTransform;
        // Progress 0.2 leaves the bar empty, 0.3 and 0.6 give widths 10 and 55, and 2 stops at
        // 100.
        foreach (var (progress, length) in new[] { (0.2f, 0f), (0.3f, 10f), (0.6f, 55f), (2f, 100f) })
        {
            minerals.SetProgress(progress);
            Assert.Equal(length, bar.sizeDelta.x, 3);
        }
    }

    [Fact]
    public void CooldownCountsGameTimeDown()
    {
        Start();
        var cooldown = new AbilityCooldown(new AbilityData { type = AbilityType.EMP_STRIKE, coolDown = 5 });
        Assert.False(cooldown.IsReady);
        Wait(2);
        // After 2 of the 5 seconds about 3 remain; the range allows for frame steps.
        Assert.InRange(cooldown.RemainingTime, 2.8f, 3.1f);
        Wait(3.1f);
        Assert.Equal(0, cooldown.RemainingTime);
        Assert.True(cooldown.IsReady);
    }
}

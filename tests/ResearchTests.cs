/*
 * Checks the research tab on the menu: the tree colours and glows, the points count, buying, and
 * resetting. The points follow mission rewards less what the visible researches cost. For example,
 * with rewards 2 + 3 = 5 and MINER_UPGRADE bought, 4 points are shown, and buying WEAPON_UPGRADE
 * for 2 leaves 2. Saves made by MenuSave.Start are reloaded with Start(save) to show that the
 * changes are kept.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static TestGame;

public class ResearchTests
{
    /// <summary>
    /// Nested path prefixes: the tree and info panel paths are built on the research panel path.
    /// </summary>
    private const string R = MENU + "researchPanel/", T = R + "researchTree/", I = R + "infoPanel/";
    /// <summary>
    /// In the asserts, Cyan marks researched or available nodes and edges, and Grey marks locked
    /// ones.
    /// </summary>
    private static readonly Color Cyan = new Color(0.3f, 0.8f, 1f), Grey = new Color(0.4f, 0.4f, 0.4f);

    private static void OpenResearches()
    {
        OpenMap();
        Click(MENU + "genericPanel/researchTab");
    }

    private static Color Colour(string path) => Find(path).GetComponent<Graphic>().color;

    private static bool Interactable(string path) => Find(path).GetComponent<Selectable>().interactable;

    [Fact]
    public void TheResearchTabShowsTheTreeAndPoints()
    {
        MenuSave.Start("MISSION_1=2 MISSION_2=3", "MINER_UPGRADE");
        OpenMap();
        Assert.Equal("2", Text(MENU + "genericPanel/researchTab/counter/text"));
        Click(MENU + "genericPanel/researchTab");

        // The open tab disables its own button, and no info panel is shown until a node is picked.
        Assert.False(Interactable(MENU + "genericPanel/researchTab"));
        Assert.False(Shown(MAP) || Shown(MENU + "survivalPanel") || Shown(I));
        Assert.Equal("Start", Find(R + "animator").GetComponent<Animator>().LastTrigger);
        Assert.Equal("4", Text(R + "points/text"));
        Assert.True(Interactable(R + "resetButton"));
        Assert.Equal(Cyan, Colour(T + "MINER_UPGRADE/name"));
        Assert.Equal(Cyan, Colour(T + "MINER_UPGRADE_WEAPON_UPGRADE"));
        // A researched node has no glow and uses the researched circle sprite. An available one
        // glows.
        Assert.False(Shown(T + "MINER_UPGRADE/glow"));
        Assert.Equal(("researched", "research"), (Find(T + "MINER_UPGRADE/circle").GetComponent<Image>().sprite.name, Find(T + "WEAPON_UPGRADE/circle").GetComponent<Image>().sprite.name));
        Assert.Equal(Cyan, Colour(T + "WEAPON_UPGRADE/name"));
        Assert.True(Shown(T + "WEAPON_UPGRADE/glow"));
        Assert.Equal(Grey, Colour(T + "WEAPON_UPGRADE_EMP_MISSILES"));
        Assert.Equal(Grey, Colour(T + "ENERGY_CAPACITY/name"));
        Assert.False(Shown(T + "ENERGY_CAPACITY/glow"));
    }

    [Fact]
    public void PointsAreRewardsLessVisibleResearchesNeverBelowZero()
    {
        MenuSave.Start("MISSION_1=2", "MINER_UPGRADE,WEAPON_UPGRADE,HIDDEN_BONUS");
        OpenMap();
        Assert.False(Shown(MENU + "genericPanel/researchTab/counter"));
        Click(MENU + "genericPanel/researchTab");
        // Reward 2 less the two visible researches would go below zero, so 0 is shown.
        Assert.Equal("0", Text(R + "points/text"));

        MenuSave.Start("MISSION_1=2", "HIDDEN_BONUS");
        OpenResearches();
        // HIDDEN_BONUS costs nothing, so the full reward of 2 remains. There is nothing visible to
        // reset, so the reset button is disabled.
        Assert.Equal("2", Text(R + "points/text"));
        Assert.False(Interactable(R + "resetButton"));
    }

    [Fact]
    public void BuyingAResearchUnlocksItAndRedraws()
    {
        MenuSave.Start("MISSION_1=2 MISSION_2=3", "MINER_UPGRADE");
        OpenResearches();
        Click(T + "ENERGY_CAPACITY");
        // A locked research cannot be bought.
        Assert.False(Interactable(I + "researchButton"));

        Click(T + "WEAPON_UPGRADE");
        Assert.Equal("Turret upgrade", Text(I + "header"));
        Assert.Equal("Turrets can be upgraded to shoot farther.", Text(I + "description"));
        // The price of 2 is drawn as two images.
        Assert.Equal(2, Find(I + "priceCounter").GetComponentsInChildren<Image>().Length);
        Click(I + "researchButton");

        Assert.True(Game.Instance.researches.IsUnlocked(ResearchType.WEAPON_UPGRADE));
        Assert.Equal("Turret upgrade", Text(I + "header"));
        // A bought research keeps its info panel but hides the buy button. The points go from 4 to
        // 2.
        Assert.False(Shown(I + "researchButton"));
        Assert.Equal("2", Text(R + "points/text"));
        Assert.Equal("1", Text(MENU + "genericPanel/researchTab/counter/text"));
        Assert.False(Shown(T + "WEAPON_UPGRADE/glow"));
        Assert.Equal(Cyan, Colour(T + "WEAPON_UPGRADE_EMP_MISSILES"));

        Click(MENU + "genericPanel/Back");
        Assert.True(Shown(C("MISSION_1")) && Shown(MENU + "genericPanel/difficultyDropdown"));
        Assert.False(Shown(R));
        Assert.True(Interactable(MENU + "genericPanel/researchTab"));
    }

    /// <summary>
    /// Path of a mission entry on the map.
    /// </summary>
    private static string C(string key) => MAP + "contentContainer/" + key;

    [Fact]
    public void ResetRefundsVisibleResearchesAndSaves()
    {
        var save = MenuSave.Start("MISSION_1=2 MISSION_2=3", "MINER_UPGRADE,REPAIR_DRONE,HIDDEN_BONUS");
        OpenResearches();
        // 5 points less 1 each for MINER_UPGRADE and REPAIR_DRONE gives 3.
        Assert.Equal("3", Text(R + "points/text"));
        Click(T + "MINER_UPGRADE");
        Click(R + "resetButton");

        Assert.Equal("5", Text(R + "points/text"));
        Assert.False(Shown(I));
        Assert.False(Interactable(R + "resetButton"));
        Assert.Equal(Grey, Colour(T + "MINER_UPGRADE_WEAPON_UPGRADE"));
        // Reset refunds only the visible researches (back to 5) and keeps HIDDEN_BONUS.
        Assert.True(Game.Instance.researches.IsUnlocked(ResearchType.HIDDEN_BONUS));

        Start(save);
        OpenResearches();
        Assert.Equal("5", Text(R + "points/text"));
    }

    [Fact]
    public void BoughtResearchStaysAfterARestartAndRaisesTheEnergyCapacity()
    {
        var save = MenuSave.Start("MISSION_1=2 MISSION_2=3", "REPAIR_DRONE");
        OpenResearches();
        Click(T + "ENERGY_CAPACITY");
        Click(I + "researchButton");

        Start(save);
        OpenResearches();
        Assert.Equal("2", Text(R + "points/text"));
        Assert.False(Shown(T + "ENERGY_CAPACITY/glow"));
        Click(MENU + "genericPanel/Back");
        Click(C("MISSION_1"));
        Click(MAP + "missionInfoPanel/Start", 0.5f);
        // ENERGY_CAPACITY, bought and kept across the restart, raises the mission's starting
        // energy from 100 to 150.
        Assert.Equal("150", Text(HUD + "energy/text"));
    }
}

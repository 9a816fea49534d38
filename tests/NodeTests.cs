/*
 * Checks node building, selection, node features, mining, fire-range rings and zoom inside the
 * first mission. Each fact begins with Mission(), which starts the game, skips the dialog and can
 * add minerals. The helpers find nodes by name prefix, find the one node being dragged but not yet
 * placed, and gather every ring that is drawn.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using static TestGame;

public class NodeTests
{
    private const string MENU = HUD + "objectMenu/";
    private static Map Map => Game.Instance.map;
    /// <summary>
    /// Takes the first node of type T whose name starts with the prefix; First throws if there is
    /// none.
    /// </summary>
    private static T Node<T>(string name) where T : NodeBehaviour => Map.NodeStructures.OfType<T>().First(n => n.name.StartsWith(name));

    /// <summary>
    /// Extra minerals go on top of the starting amount, and the default of 0 adds nothing.
    /// </summary>
    private static void Mission(int minerals = 0)
    {
        Start();
        StartMission("MISSION_1");
        while (Shown("/Canvas/dialogScreen")) Click("/Canvas/dialogScreen");
        Game.Instance.resources.Add(ResourceType.MINERAL, minerals);
    }

    /// <summary>
    /// The one node of type T in the scene that is not yet on the map, i.e. the one being dragged.
    /// Single throws if there are none or several.
    /// </summary>
    private static T Unplaced<T>() where T : NodeBehaviour => Object.FindObjectsOfType<T>().Single(n => !Map.NodeStructures.Contains(n));

    private static bool Interactable(string path) => Find(path).GetComponent<Button>().interactable;

    /// <summary>
    /// Rings under the map are also found by the scene-wide search, so Distinct stops them being
    /// counted twice.
    /// </summary>
    private static Torus2D[] Rings() => Map.GetComponentsInChildren<Torus2D>().Concat(Object.FindObjectsOfType<Torus2D>()).Distinct().ToArray();

    private static void Key(KeyCode key)
    {
        Input.PressKey(key);
        Wait(0.1f);
    }

    [Fact]
    public void NodeIsBuiltByButtonDropAndApplyOrCancelledOrBoughtAtOnceByHotKey()
    {
        Mission(100);
        Click(HUD + "buildingsPanel/MINER");
        // While a node is being dragged the other build buttons are disabled; they come back once
        // it is dropped.
        Assert.False(Interactable(HUD + "buildingsPanel/TURRET"));
        Assert.True(Shown(HUD + "objectDragUI"));
        ClickWorld(new Vector2(-3, -3));
        Assert.Equal("40", Text(HUD + "buyMenu/price"));
        Assert.True(Interactable(HUD + "buildingsPanel/TURRET"));
        Click(HUD + "buyMenu/Apply");
        // Apply charges the price of 40 shown in the buy menu.
        Assert.Equal(40, MissionStats.Instance.MineralsSpent);
        var miner = Map.NodeStructures.Last();
        Assert.Equal(new Vector3(-3, -3, 0), miner.transform.position);
        Assert.Equal(ProcessType.BUILDING, miner.CurrentProcess.Type);
        Assert.False(miner.IsBuilt);
        // Building takes under 3.5 s.
        Wait(3.5f);
        Assert.True(miner.IsBuilt);

        Click(HUD + "buildingsPanel/TURRET");
        ClickWorld(new Vector2(3, -3));
        var turret = Unplaced<WeaponStructure>();
        Click(HUD + "buyMenu/Cancel");
        // Cancel destroys the dropped turret and leaves it off the map.
        Assert.True(turret.IsDestroyed);
        Assert.DoesNotContain(turret, Map.NodeStructures);

        Key(KeyCode.Alpha2);
        ClickWorld(new Vector2(-3, 3));
        // A hot-key build buys at once, with no buy menu. The total spent goes from 40 to 100, so
        // the turret costs 60.
        Assert.False(Shown(HUD + "buyMenu"));
        Assert.Equal(100, MissionStats.Instance.MineralsSpent);
        Assert.Equal(2, MissionStats.Instance.NodesBuilded);

        Click(HUD + "buildingsPanel/MINER");
        var dragged = Unplaced<Miner>();
        Game.Instance.dialogs.StartDialog(new DialogData { lines = new[] { "DIALOG_1_1" } });
        Wait(0.1f);
        // A dialog starting mid-drag destroys the dragged node and re-enables the buttons.
        Assert.True(dragged.IsDestroyed);
        Assert.True(Interactable(HUD + "buildingsPanel/MINER"));
    }

    [Fact]
    public void ClickSelectsNodesShipsAndLayer8ResourcesAndEmptyWorldHidesTheMenu()
    {
        Mission();
        SpaceObjectBehaviour selected = null;
        Game.Instance.events.objectSelected.Subscribe(o => selected = o);
        ClickWorld(new Vector2(3, 0));
        Assert.Equal("100/100", Text(HUD + "objectInfoPanel/health"));
        // The upgrade feature is shown exactly when MINER_UPGRADE is unlocked.
        Assert.True(Shown(MENU + "feature0") == Game.Instance.researches.IsUnlocked(ResearchType.MINER_UPGRADE));
        Assert.All(Rings(), r => Assert.Equal(3f, r.MaxRadius));

        var ship = Map.AlliesObjects.OfType<AllyAttackSpaceshipBehaviour>().First();
        ClickWorld(ship.transform.position);
        Assert.Same(ship, selected);
        Assert.Equal("60/60", Text(HUD + "objectInfoPanel/health"));
        // Selecting a ship removes the rings the node selection drew.
        Assert.Empty(Rings());

        var asteroid = Map.NeutralObjects.OfType<ResourceObject>().Single();
        ClickWorld(new Vector2(5, 0));
        Assert.Same(asteroid, selected);
        // Moving the asteroid off layer 8 makes it unselectable. The click at the origin first
        // moves the selection elsewhere, so the null below is not left over from before.
        asteroid.gameObject.layer = 0;
        ClickWorld(new Vector2(0, 0));
        selected = null;
        ClickWorld(new Vector2(5, 0));
        Assert.Null(selected);

        ClickWorld(new Vector2(0, 0));
        Assert.True(Shown(MENU));
        ClickWorld(new Vector2(8, 8));
        // A click on empty space hides the object menu.
        Assert.False(Shown(MENU));
    }

    [Fact]
    public void FeaturesUpgradeWithIconSendOneRepairDroneAndSwapTheShellOnce()
    {
        Mission(500);
        var baseNode = Node<NodeBehaviour>("Base");
        ClickWorld(Vector2.zero);
        // The base at the origin offers an upgrade for 50, and no repair drone before the research
        // is unlocked.
        Assert.Equal("Upgrade 50", Text(MENU + "feature0/label"));
        Assert.False(Shown(MENU + "feature1"));
        Click(MENU + "feature0");
        // The button stays disabled while the upgrade runs.
        Assert.False(Interactable(MENU + "feature0"));
        Wait(5.5f);
        Assert.Equal(2, baseNode.Level);
        // At level 2 the base has 450 health, its level icon shows the level2 sprite, and the info
        // bar shows 2 level icons.
        Assert.Equal("450/450", Text(HUD + "objectInfoPanel/health"));
        var icon = Object.FindObjectOfType<LevelsUIManger>().GetLevelUI(baseNode).GetComponentInChildren<Image>();
        Assert.True(icon.enabled);
        Assert.Equal("level2", icon.sprite.name);
        Assert.Equal(2, Find(HUD + "objectInfoPanel/levelBar/root").GetComponentsInChildren<LevelIcon>().Length);

        Game.Instance.researches.Unlock(ResearchType.REPAIR_DRONE);
        baseNode.ApplyDamage(100);
        Wait(0.1f);
        Click(MENU + "feature1");
        Wait(5.5f);
        var health = baseNode.Health;
        Wait(2);
        // The drone heals about 4 health in 2 s, to within one unit.
        Assert.Equal(health + 4, baseNode.Health, 1);
        Assert.Single(Object.FindObjectsOfType<RepairDrone>());
        // Only one drone is sent, and the button stays disabled while it exists.
        Assert.False(Interactable(MENU + "feature1"));

        var turret = Node<WeaponStructure>("Turret");
        Game.Instance.researches.Unlock(ResearchType.EMP_MISSILES);
        ClickWorld(new Vector2(0, 3));
        Click(MENU + "feature0");
        Wait(5.5f);
        Assert.IsType<ShellEmpMissleAntiShip>(turret.weapon.shell);
        // The EMP upgrade swaps the turret's shell, and afterwards the feature is no longer
        // offered.
        Assert.False(Shown(MENU + "feature0"));
    }

    [Fact]
    public void MinerFillsMineralsUntilTheResourceIsEmpty()
    {
        Mission();
        var asteroid = Map.NeutralObjects.OfType<ResourceObject>().Single();
        var minerals = Game.Instance.resources.Count(ResourceType.MINERAL);
        var left = asteroid.ResourceCount;
        Wait(3);
        var mined = Game.Instance.resources.Count(ResourceType.MINERAL) - minerals;
        // About one mineral per second is mined, and the asteroid loses exactly what was mined.
        Assert.InRange(mined, 2, 4);
        Assert.Equal(left - mined, asteroid.ResourceCount);
        var bar = Find(HUD + "minerals/progressBar").GetComponentsInChildren<Image>(true).Last().rectTransform;
        Assert.Equal(100f, bar.sizeDelta.x);

        var empty = 0;
        asteroid.onEmpty += () => empty++;
        // Asking for 10 more than is left returns only what is left, and onEmpty fires once.
        Assert.Equal(asteroid.ResourceCount, asteroid.TryToGetResource(asteroid.ResourceCount + 10));
        Assert.Equal(1, empty);
        Wait(0.5f);
        Assert.False(Node<Miner>("Miner").IsMining);
        // Once the asteroid is empty the miner stops, and the minerals bar drops to 0.
        Assert.Equal(0f, bar.sizeDelta.x);
    }

    [Fact]
    public void FireRangesShowARingPerWeaponFollowNodesAndUpgradesAndAllReturnWhenHidden()
    {
        Mission(500);
        Game.Instance.researches.Unlock(ResearchType.WEAPON_UPGRADE);
        Click(HUD + "fireRanges/toggle");
        var ring = Rings().Single();
        // The starting turret at (0, 3) draws one ring from radius 1 to 6.
        Assert.Equal(new Vector2(1, 6), new Vector2(ring.MinRadius, ring.MaxRadius));
        Assert.Equal(new Vector3(0, 3, 0), ring.transform.position);

        Key(KeyCode.Alpha2);
        ClickWorld(new Vector2(-4, 0));
        Assert.Equal(2, Rings().Length);
        Wait(3.5f);
        ClickWorld(new Vector2(-4, 0));
        Click(MENU + "feature0", 5.5f);
        ClickWorld(Map.AlliesObjects.OfType<AllyAttackSpaceshipBehaviour>().First().transform.position);
        // Selecting the ship drops the selection rings, leaving one fire-range ring per turret: 6
        // for the old one and 7 for the upgraded one.
        Assert.Equal(new[] { 6f, 7f }, Rings().Select(r => r.MaxRadius).OrderBy(r => r));

        Node<WeaponStructure>("Turret").DestroyImmediate();
        Wait(0.1f);
        // A destroyed turret's ring goes away with it.
        Assert.Single(Rings());
        Key(KeyCode.R);
        // R hides the fire ranges, so every ring is gone.
        Assert.Empty(Rings());
    }

    [Fact]
    public void ScrollOverTheWorldZoomsAndScalesTheMenuButNotWhilePaused()
    {
        Mission();
        ClickWorld(Vector2.zero);
        EventSystem.Scroll(Find("/World"), 2);
        Wait(0.1f);
        // A scroll of 2 zooms to 0.8, and the object menu scales by the same amount.
        Assert.Equal(0.8f, Game.Instance.camControls.Zoom, 3);
        Assert.Equal(0.8f, Find(HUD + "objectMenu").transform.localScale.x, 3);

        Key(KeyCode.P);
        EventSystem.Scroll(Find("/World"), -2);
        Wait(0.1f);
        // Scrolling while paused leaves the zoom unchanged.
        Assert.Equal(0.8f, Game.Instance.camControls.Zoom, 3);
        Click(HUD + "pausePanel/Continue");
        EventSystem.Scroll(Find("/World"), -2);
        Wait(0.1f);
        Assert.Equal(1f, Game.Instance.camControls.Zoom, 3);
    }
}

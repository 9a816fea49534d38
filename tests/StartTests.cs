/*
 * Boots the game to the title menu, checks its labels and that map and HUD stay hidden, then
 * starts the first mission and checks its scene.
 */
using System.Linq;
using Xunit;
using static TestGame;

public class StartTests
{
    [Fact]
    public void StartShowsTheTitleMenuAndAMissionKeyLoadsItsScene()
    {
        Start();
        Assert.Equal(new[] { "PLAY", "SURVIVAL", "TRAINING", "SETTINGS" }, new[] { "Play", "Survival", "Training", "Settings" }.Select(b => Text(MENU + "titlePanel/" + b + "/label")));
        Assert.False(Shown(MAP) || Shown(HUD));

        StartMission("MISSION_1");
        var map = Game.Instance.map;
        Assert.Equal(new[] { "Base", "Miner", "Turret" }, map.NodeStructures.Select(n => n.name));
        // Both escort ships must defend the first structure, the base.
        Assert.Equal(2, map.AlliesObjects.OfType<AllyAttackSpaceshipBehaviour>().Count(s => s.defenseTarget == map.NodeStructures[0]));
        Assert.Single(map.NeutralObjects.OfType<ResourceObject>());
    }
}

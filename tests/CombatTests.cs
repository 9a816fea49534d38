/*
 * Checks combat in mission 1. Mission starts the game and the mission, clicks through the opening
 * dialog, and can remove the allied attack ships, the weapon structures, or both, so a test sees
 * one side's fire alone. Spawn places an enemy through the current mission and overrides its
 * speed, where 0 keeps it in place. Tests then advance time in steps. They check destruction,
 * health, kill counts, shells counted by object name, EMP slowing, and health bars and explosions.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static TestGame;

public class CombatTests
{
    private static Map Map => Game.Instance.map;

    /// <summary>Mission 1 with its dialog read; without allied ships (and turret) when asked.</summary>
    private static void Mission(bool noShips, bool noTurret)
    {
        Start();
        StartMission("MISSION_1");
        while (Shown("/Canvas/dialogScreen")) Click("/Canvas/dialogScreen");
        // && binds tighter than ||, so a ship is removed only when noShips is set and a structure
        // only when noTurret is set. The list is copied first, so destroying objects does not
        // alter what the loop walks over.
        foreach (var ally in Map.AlliesObjects.Where(a => noShips && a is AllyAttackSpaceshipBehaviour || noTurret && a is WeaponStructure).ToList())
            ally.DestroyImmediate();
    }

    private static SpaceObjectBehaviour Spawn(string name, float x, float y, float speed = 2)
    {
        // Every name passed must spawn a BaseSpaceshipBehaviour, or the cast that follows throws.
        var ship = Game.Instance.missions.CurrentMission.spawnEnemy(name, new Vector2(x, y));
        ((BaseSpaceshipBehaviour)ship).speed = speed;
        return ship;
    }

    /// <summary>
    /// pooled is passed as includeInactive, so inactive (pooled) instances are counted too. Names
    /// must match the prefab name exactly.
    /// </summary>
    private static int Active(string prefab, bool pooled = false) =>
            Map.GetComponentsInChildren<Transform>(pooled).Count(t => t.name == prefab);

    /// <summary>
    /// The total health of all nodes, so any damage to any node lowers it.
    /// </summary>
    private static float NodesHealth() => Map.NodeStructures.Sum(n => n.Health);

    [Fact]
    public void AlliedShipsKillANearEnemyAndChaseAFarOneThatHitsThem()
    {
        // Allied ships stay and the turret goes, so only the ships can make the kill.
        Mission(false, true);
        var near = Spawn("laser", 3, 3);
        Wait(8);
        Assert.True(near.IsDestroyed);
        Assert.Equal(1, MissionStats.Instance.EnemiesDestoyed);

        // An enemy that arrives farther than the target steals nothing, and is not hunted after it.
        var target = Spawn("laser", -2, -6, 0);
        // The half-second lets the allies take target before the farther enemy appears.
        Wait(0.5f);
        var far = Spawn("laser", -2, 15, 0);
        Wait(8);
        Assert.True(target.IsDestroyed);
        Assert.Equal(far.MaxHealth, far.Health);
        var ally = Map.AlliesObjects.OfType<AllyAttackSpaceshipBehaviour>().First();
        // far is passed as the damage source. After that hit the allies attack it, where before it
        // was ignored.
        ally.ApplyDamage(1, far);
        Wait(10);
        Assert.True(far.Health < far.MaxHealth);
    }

    [Fact]
    public void AlliedShipsNeverTargetAnEnemyMissile()
    {
        Mission(false, true);
        Spawn("missile", 5, -3);
        var allies = Map.AlliesObjects.OfType<AllyAttackSpaceshipBehaviour>().ToList();
        var missiles = 0;
        // 60 steps of 0.1 s give 6 s. The running total checks that a missile ever existed, so the
        // per-step check is not passed vacuously.
        for (var i = 0; i < 60; i++)
        {
            Wait(0.1f);
            missiles += Map.EnemiesObjects.OfType<EnemyMissleSpaceObject>().Count();
            Assert.DoesNotContain(allies, a => GameStart.Get(a, "attackTarget") is EnemyMissleSpaceObject);
        }
        Assert.True(missiles > 0);
    }

    [Theory]
    [InlineData("laser", "laserShell", 1)]
    [InlineData("impulse", "impulseShell", 1)]
    [InlineData("heavy", "heavyShell", 1)]
    [InlineData("kamikaze", "bombShell", 1)]
    [InlineData("missile", "antiNodeMissile", 1)]
    [InlineData("mlrs", "antiNodeMissile", 3)]
    public void EachEnemyWeaponFiresItsShellAndDamagesAlliedNodes(string ship, string shell, int shells)
    {
        Mission(true, true);
        var health = NodesHealth();
        var enemy = Spawn(ship, 5, -3);
        var fired = 0;
        // fired is recounted each step, not summed, and it includes pooled shells. The loop stops
        // once the expected count is reached or after 6 s.
        for (var i = 0; i < 60 && fired < shells; i++)
        {
            Wait(0.1f);
            fired = Active(shell, true);
        }
        Assert.Equal(shells, fired);
        Wait(3);
        Assert.True(NodesHealth() < health);
        // The bomb takes its own ship, and that is no kill.
        Assert.Equal(ship == "kamikaze", enemy.IsDestroyed);
        // No enemy death counts as a kill, including the kamikaze destroyed by its own bomb.
        Assert.Equal(0, MissionStats.Instance.EnemiesDestoyed);
    }

    [Fact]
    public void TurretKillsWithMissilesAndItsEmpSlowsShipsForAWhileEvenBesideAKill()
    {
        Mission(true, false);
        // Single also checks that exactly one weapon structure is left after Mission.
        var turret = Map.NodeStructures.OfType<WeaponStructure>().Single();
        var laser = Spawn("laser", 0, 8);
        Wait(7);
        Assert.True(laser.IsDestroyed);

        Game.Instance.researches.Unlock(ResearchType.EMP_MISSILES);
        // Selects what is at (0, 3) and presses the first feature of its object menu, with EMP
        // missiles unlocked just before.
        ClickWorld(new Vector2(0, 3));
        Click(HUD + "objectMenu/feature0", 5.5f);
        // The nearer ship dies in the blast; the one beside it, after it in the map's list, is hit too.
        var weak = Spawn("laser", 0, 8, 0);
        // This leaves 1 health, so any hit kills it.
        weak.ApplyDamage(weak.MaxHealth - 1);
        var heavy = (BaseSpaceshipBehaviour)Spawn("heavy", 0.6f, 8.2f, 0);
        // Polls up to 8 s for the weakened ship to die.
        for (var i = 0; i < 80 && !weak.IsDestroyed; i++) Wait(0.1f);
        // With the turret gone, what follows measures only the slow already applied.
        turret.ApplyDamage(turret.Health);
        Assert.True(heavy.Health < heavy.MaxHealth);
        // The speed is set back to 2, yet the ship stays put while its local time scale is 0, and
        // it returns to 1 after the effect.
        heavy.speed = 2;
        Wait(1.5f);
        Assert.Equal(0f, (float)heavy.localTimeScale);
        var position = heavy.transform.position;
        Wait(1);
        Assert.Equal(position, heavy.transform.position);
        Wait(5);
        Assert.Equal(1f, (float)heavy.localTimeScale);
    }

    [Fact]
    public void EnemyMissileIsOnTheMapWhileItFliesAndExplodesOnceWhenShot()
    {
        Mission(true, true);
        Spawn("missile", 9, -6);
        EnemyMissleSpaceObject missile = null;
        for (var i = 0; i < 60 && missile == null; i++)
        {
            Wait(0.1f);
            missile = Map.EnemiesObjects.OfType<EnemyMissleSpaceObject>().FirstOrDefault();
        }
        Assert.NotNull(missile);
        Assert.Equal("1", Text(HUD + "enemies/textRoot"));
        var health = NodesHealth();
        var explosions = Active("Explosion");

        // Damage then Destroy must give exactly one explosion. Afterwards the missile leaves the
        // enemy list and is deactivated, and the nodes take no damage.
        missile.ApplyDamage(1);
        missile.Destroy();
        Assert.Equal(explosions + 1, Active("Explosion"));
        Wait(1);
        Assert.DoesNotContain(missile, Map.EnemiesObjects);
        Assert.False(missile.gameObject.activeSelf);
        Assert.Equal(health, NodesHealth());
    }

    [Fact]
    public void DamagedEnemyGetsAFollowingHealthBarFreedWithAnExplosionWhenItDies()
    {
        Mission(true, true);
        var enemy = Spawn("laser", 15, 0, 0);
        // No health bar exists before any damage.
        Assert.Equal(0, Active("HealthBar"));
        enemy.ApplyDamage(10);
        Wait(0.1f);
        var bar = Map.GetComponentInChildren<HealthBar>();
        // 10 damage leaves 0.75 progress, which points to 40 maximum health. The later 30 damage
        // brings 40 - 10 - 30 to 0.
        Assert.Equal(0.75f, bar.GetComponentInChildren<UVBar>().Progress);
        enemy.transform.position = new Vector2(14, 2);
        Wait(0.1f);
        // The bar follows its enemy's moved x.
        Assert.Equal(14, bar.transform.position.x);

        enemy.ApplyDamage(30);
        Wait(0.1f);
        Assert.False(bar.gameObject.activeSelf);
        Assert.False(Shown(HUD + "enemies/textRoot"));
        // One explosion at the enemy's last position, freed within a second.
        var explosion = Map.GetComponentsInChildren<ExplosionEffect>().Single();
        Assert.Equal(new Vector3(14, 2, 0), explosion.transform.position);
        Wait(1);
        Assert.False(explosion.gameObject.activeSelf);
    }
}

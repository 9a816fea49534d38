/*
 * Build puts one mission's objects under a root that holds MissionBase, and gives the mission a
 * spawn callback that instantiates enemy prefabs by name under that root. Every prefab lives in
 * one name-keyed dictionary, which Prefabs fills on its first call and returns unchanged
 * afterwards. Build, the building panel and the factory therefore share the same assets. Shell,
 * Missile, Ship, Enemy, Node and Feature set up the individual pieces.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// What the mission scene files and the prefab assets hold. One builder serves every mission key:
/// allied nodes (a base, a miner beside a resource object, a weapon structure), allied ships
/// defending the base, and the mission, whose waves come from its data.
/// </summary>
public static class MissionScene
{
    /// <summary>
    /// Null until the first Prefabs call; after that it holds every prefab under its name and is
    /// never rebuilt.
    /// </summary>
    private static Dictionary<string, Component> prefabs;

    public static void Build(string key)
    {
        var root = new GameObject("Mission");
        var mission = root.AddComponent<MissionBase>();
        // The name must be an enemy key registered by Prefabs, such as "laser" or "mlrs"; an
        // unknown name throws KeyNotFoundException. Spawned ships become children of root.
        mission.spawnEnemy = (name, position) => Object.Instantiate((SpaceObjectBehaviour)Prefabs()[name], position, Quaternion.identity, root.transform);

        // Only one mineral cost is given, so Node makes two levels: level 1 with 300 health, and
        // level 2 costing 50 minerals, 20 energy and 5 seconds, with 450 health.
        var baseNode = Node<NodeBehaviour>(root, "Base", new Vector2(0, 0), 300, 0);
        // The base's upgrade needs no research and costs nothing; the repair drone research costs
        // 30 minerals and 10 energy.
        Feature<NodeUpgradeFeature>(baseNode, ResearchType.NONE, ProcessType.UPGRADING, 0, 0);
        Feature<RepairDroneFeature>(baseNode, ResearchType.REPAIR_DRONE, ProcessType.RESEARCH, 30, 10);
        baseNode.PlaceBuilt();

        var resource = GameStart.Add<ResourceObject>(root, "Asteroid");
        resource.gameObject.layer = 8;
        resource.allegiance = Allegiance.NEUTRAL;
        resource.transform.position = new Vector2(5, 0);
        GameStart.Set(resource, "m_initialResourceCount", 500);
        GameStart.Set(resource, "m_resourceCount", 500);
        resource.ResourcePoints = new[] { new ResourcePoint { resourceObject = resource } };
        SceneFiller.Fill(resource);
        resource.gameObject.AddComponent<CustomSpriteRenderer>().sprite = Sprite.Create("asteroid");
        resource.PlaceOnMap();

        // Scene copies of the Miner and Turret prefabs; placing them as built skips their building
        // process and its energy.
        var miner = (Miner)Object.Instantiate(Prefabs()["Miner"], root.transform);
        miner.transform.position = new Vector2(3, 0);
        miner.PlaceBuilt();
        var turret = (WeaponStructure)Object.Instantiate(Prefabs()["Turret"], root.transform);
        turret.transform.position = new Vector2(0, 3);
        turret.PlaceBuilt();

        for (var i = 0; i < 2; i++)
        {
            // Ally ships use impulse shells and have 60 health, speed 3, a squared attack distance
            // of 16 (a reach of 4) and a cooldown of 1.
            var ship = Ship<AllyAttackSpaceshipBehaviour, Weapon>(root, "Ally" + i, Allegiance.ALLY, Prefabs()["impulseShell"], 60, 3, 16, 1);
            // 2 * i - 1 gives y = -1 for i = 0 and y = 1 for i = 1.
            ship.transform.position = new Vector2(-2, 2 * i - 1);
            ship.defenseTarget = baseNode;
        }
    }

    /// <summary>
    /// Returns the first value of type T; First throws InvalidOperationException when there is
    /// none.
    /// </summary>
    public static T Prefab<T>() where T : Component => Prefabs().Values.OfType<T>().First();

    /// <summary>The nodes of the building panel, in its button order.</summary>
    public static NodeBehaviour[] BuildablePrefabs() => new[] { (NodeBehaviour)Prefabs()["Miner"], (NodeBehaviour)Prefabs()["Turret"] };

    /// <summary>
    /// The prefab assets, made once: shells, effects, bars, enemy ships and buildable nodes.
    /// </summary>
    public static List<BaseBehaviour> FactoryPrefabs() => Prefabs().Values.OfType<BaseBehaviour>().ToList();

    private static Dictionary<string, Component> Prefabs()
    {
        // The dictionary is assigned before it is filled. Prefab calls made while filling, such as
        // Ship and Node fetching the explosion, therefore see the entries added so far instead of
        // recursing.
        if (prefabs != null) return prefabs;
        prefabs = new Dictionary<string, Component>();
        // Order matters here: the explosion must be registered before any Node or Ship, and each
        // shell before the ship or turret that fires it.
        Asset<Image>("Icon");
        var explosion = Asset<ExplosionEffect>("Explosion");
        var levelIcon = Asset<LevelIcon>("LevelIcon");
        levelIcon.icon = levelIcon.gameObject.AddComponent<Image>();
        SceneFiller.Fill(Asset<ObjectLevelUI>("LevelUI"));
        SceneFiller.Fill(Asset<HealthBar>("HealthBar"));
        Asset<Torus2D>("Torus");
        Asset<RepairDrone>("RepairDrone");

        Shell<ShellEnemyLaser>("laserShell", 4);
        GameStart.Set(Shell<ShellImpulseLaser>("impulseShell", 5), "lifeTime", 0.1f);
        Shell<ShellHeavyEnemyLaser>("heavyShell", 3);
        // The bomb's damage curve falls linearly from 1 at 0 to 0 at 1.
        var bomb = Shell<KamikazeBombShell>("bombShell", 80);
        bomb.damgeSqrRadius = 6;
        GameStart.Set(bomb, "damageFunction", AnimationCurve.Linear(0, 1, 1, 0));
        GameStart.Set(bomb, "explosionPrefab", explosion);
        // Only the anti-node missile gets an EnemyMissleSpaceObject body and so is enemy-side; the
        // anti-ship and EMP missiles are allied and are used by the turret.
        var antiNode = Missile<ShellMissleAntiNode, EnemyMissleSpaceObject>("antiNodeMissile", 25, explosion);
        var antiShip = Missile<ShellMissleAntiShip, MissleSpaceObject>("antiShipMissile", 30, explosion);
        var emp = Missile<ShellEmpMissleAntiShip, MissleSpaceObject>("empMissile", 20, explosion);
        GameStart.Set(emp, "effectDuration", 3f);

        Enemy<Weapon>("laser", "laserShell", 40, 9, 1);
        Enemy<Weapon>("impulse", "impulseShell", 40, 12, 1.5f);
        GameStart.Set(Enemy<HeavyLaserWeapon>("heavy", "heavyShell", 80, 16, 0.1f), "attackSectorWidthSqr", 4f);
        Enemy<KamikazeBombWeapon>("kamikaze", "bombShell", 30, 1, 0);
        ((MissileWeapon)Enemy<MissileWeapon>("missile", "antiNodeMissile", 50, 36, 4)).detonationTimer = 8;
        // A squared distance of 49 gives the MLRS a reach of 7, the longest of the enemies.
        var mlrs = Enemy<MLRSWeapon>("mlrs", "antiNodeMissile", 60, 49, 6);
        GameStart.Set(mlrs, "missilesPerLaunch", 3u);
        GameStart.Set(mlrs, "singleLaunchCooldown", 0.3f);

        // A null parent makes Miner and Turret registered prefab assets. Mineral costs 40 and 60
        // become their two levels, with the Miner at 100 health, then 150.
        var minerPrefab = Node<Miner>(null, "Miner", Vector2.zero, 100, 40, 60);
        Feature<NodeUpgradeFeature>(minerPrefab, ResearchType.MINER_UPGRADE, ProcessType.UPGRADING, 0, 0);
        var turret = Node<WeaponStructure>(null, "Turret", Vector2.zero, 150, 60, 80);
        // The turret fires allied anti-ship missiles with a cooldown of 2. The EMP research,
        // costing 50 minerals and 20 energy, swaps that same weapon to the EMP shell.
        turret.weapon = turret.gameObject.AddComponent<Weapon>();
        turret.weapon.shell = antiShip;
        GameStart.Set(turret.weapon, "coolDownTimer", 2f);
        Feature<NodeUpgradeFeature>(turret, ResearchType.WEAPON_UPGRADE, ProcessType.UPGRADING, 0, 0);
        var swap = Feature<SwapWeaponShellFeature>(turret, ResearchType.EMP_MISSILES, ProcessType.RESEARCH, 50, 20);
        GameStart.Set(swap, "weapon", turret.weapon);
        GameStart.Set(swap, "shell", emp);
        return prefabs;
    }

    private static T Asset<T>(string name) where T : Component
    {
        // A name registered twice keeps the later component.
        var asset = GameObject.CreatePrefab(name).AddComponent<T>();
        prefabs[name] = asset;
        return asset;
    }

    private static T Shell<T>(string name, float damage) where T : ShellBehaviour
    {
        var shell = SceneFiller.Fill(Asset<T>(name));
        shell.damagePower = damage;
        return shell;
    }

    private static T Missile<T, TObject>(string name, float damage, ExplosionEffect explosion) where T : MissleBase where TObject : MissleSpaceObject
    {
        var missile = Shell<T>(name, damage);
        missile.startSpeed = 2;
        missile.maxSpeed = 6;
        missile.acceleration = 3;
        missile.angularSpeed = 270;
        missile.detonationTime = 6;
        missile.detonationDistance = 0.3f;
        missile.damgeRadius = 1.5f;
        missile.retargetSqrRadius = 100;
        missile.rotateToTarget = true;
        missile.dissoveTime = 0.5f;
        GameStart.Set(missile, "damageFunction", AnimationCurve.Linear(0, 1, 1, 0.5f));
        // The body is a second component on the missile's own object, with 1 health; shell and
        // body refer to each other.
        var body = missile.gameObject.AddComponent<TObject>();
        body.allegiance = typeof(TObject) == typeof(EnemyMissleSpaceObject) ? Allegiance.ENEMY : Allegiance.ALLY;
        GameStart.Set(body, "maxHealth", 1f);
        GameStart.Set(body, "destroyEffectPrefab", explosion);
        GameStart.Set(body, "missleShell", missile);
        GameStart.Set(missile, "missleObject", body);
        return missile;
    }

    private static Weapon Enemy<TWeapon>(string name, string shell, float health, float attackSqrDistance, float coolDown)
            where TWeapon : Weapon
    {
        // The shell is read with the indexer, so it must already be registered, or
        // KeyNotFoundException is thrown.
        var ship = Ship<EnemyAttackSpaceshipBehaviour, TWeapon>(null, name, Allegiance.ENEMY, prefabs[shell], health, 2,
                attackSqrDistance, coolDown);
        // Ship does not register the objects it creates, so Enemy does it here.
        prefabs[name] = ship;
        return ship.weapon;
    }

    private static TShip Ship<TShip, TWeapon>(GameObject parent, string name, Allegiance allegiance, Component shell,
            float health, float speed, float attackSqrDistance, float coolDown) where TShip : AttackSpaceshipBehaviour where TWeapon : Weapon
    {
        var ship = parent != null ? GameStart.Add<TShip>(parent, name) : GameObject.CreatePrefab(name).AddComponent<TShip>();
        ship.allegiance = allegiance;
        ship.speed = speed;
        // The ally ships' 16 gives a reach of 4 and a convergence distance of 4 * 0.8 - 0.3 = 2.9;
        // the kamikaze's 1 gives 0.5.
        ship.attackSqrDistance = attackSqrDistance;
        // Short of the attack distance by the move error, so a ship never stops out of reach.
        ship.convergenceDistance = Mathf.Sqrt(attackSqrDistance) * 0.8f - 0.3f;
        ship.moveErrorDistance = 0.3f;
        ship.targerRandomSqrDistance = 1;
        ship.gameObject.AddComponent<CircleArea2D>().radius = 0.5f;
        GameStart.Set(ship, "maxHealth", health);
        GameStart.Set(ship, "destroyEffectPrefab", Prefab<ExplosionEffect>());
        ship.weapon = ship.gameObject.AddComponent<TWeapon>();
        ship.weapon.shell = (ShellBehaviour)shell;
        GameStart.Set(ship.weapon, "coolDownTimer", coolDown);
        return ship;
    }

    /// <summary>
    /// A node with two levels of data; a null parent makes it a prefab asset.
    /// </summary>
    private static T Node<T>(GameObject parent, string name, Vector2 position, float health, params int[] minerals) where T : NodeBehaviour
    {
        // Through Asset, a prefab node is also registered in the dictionary under its name.
        var node = parent != null ? GameStart.Add<T>(parent, name) : Asset<T>(name);
        node.allegiance = Allegiance.ALLY;
        node.transform.position = position;
        node.gameObject.AddComponent<CircleArea2D>().radius = 0.8f;
        GameStart.Set(node, "destroyEffectPrefab", Prefab<ExplosionEffect>());
        var levels = new List<NodeLevelData>();
        // At least two levels are made, or one per given mineral cost. For a missing cost, index 1
        // falls back to 50 * 1 = 50.
        for (var level = 0; level < Mathf.Max(2, minerals.Length); level++)
        {
            levels.Add(new NodeLevelData
            {
                mineralsRequired = minerals.Length > level ? minerals[level] : 50 * level, energyRequired = 10 + 10 * level,
                buildTime = 3 + 2 * level, maxHealth = health * (1 + 0.5f * level)
            });
        }
        // "Turret" becomes the name key "TURRET".
        node.objectData = new NodeData { nameKey = name.ToUpperInvariant(), levels = levels.ToArray() };
        return node;
    }

    private static T Feature<T>(NodeBehaviour node, ResearchType research, ProcessType process, int minerals, int energy)
            where T : NodeFeatureBase
    {
        var feature = node.gameObject.AddComponent<T>();
        feature.research = research;
        feature.processType = process;
        feature.mineralsCost = minerals;
        feature.energyCost = energy;
        return feature;
    }
}

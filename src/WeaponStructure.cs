/*
 * Each frame, once the node is built and not destroyed, picks the closest enemy ship inside the
 * ring between the two shot distances and passes it to the weapon, whose cooldown decides whether
 * a shot is fired. The weapon is reset on every enable.
 */
using UnityEngine;

/// <summary>
/// A node whose weapon fires at the nearest enemy ship between its min and max shot distances;
/// the max distance grows with the level.
/// </summary>
public class WeaponStructure : NodeBehaviour
{
    public Weapon weapon;

    [SerializeField] private float minShotDistance = 1f;
    [SerializeField] private float maxShotDistance = 6f;
    [SerializeField] private float shotDistancePerLevel = 1f;

    public float MinShotDistance => minShotDistance;
    /// <summary>
    /// E.g. level 3 with the defaults reaches 6 + (3 - 1) × 1 = 8 units.
    /// </summary>
    public float MaxShotDistance => maxShotDistance + (Level - 1) * shotDistancePerLevel;

    protected override void OnEnable()
    {
        base.OnEnable();
        weapon.Init();
    }

    protected override void Update()
    {
        base.Update();
        if (!IsBuilt || IsDestroyed) return;

        var target = FindTarget();
        if (target != null)
        {
            weapon.TryToShot(this, target);
        }
    }

    private SpaceObjectBehaviour FindTarget()
    {
        var enemies = Game.Instance.map.EnemiesObjects;
        // Squared distances avoid square roots; with min 1, an enemy at distance 0.5 gives 0.25 <
        // 1 and is skipped.
        float minSqr = MinShotDistance * MinShotDistance, maxSqr = MaxShotDistance * MaxShotDistance;
        var bestSqr = float.MaxValue;
        SpaceObjectBehaviour target = null;
        for (var i = 0; i < enemies.Count; i++)
        {
            var sqr = this.SqrDistance(enemies[i]);
            if (enemies[i] is BaseSpaceshipBehaviour && sqr >= minSqr && sqr <= maxSqr && sqr < bestSqr)
            {
                bestSqr = sqr;
                target = enemies[i];
            }
        }

        return target;
    }
}

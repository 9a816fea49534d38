/*
 * Targeting for allied attack ships: it picks the nearest enemy spaceship for the base class's
 * idle state, optionally searching around a defended object, and reacts to each enemy the map adds
 * through UpdateTarget. OnEnable subscribes to the map and initializes the weapon, while OnDisable
 * clears both targets and unsubscribes.
 */
using UnityEngine;

public class AllyAttackSpaceshipBehaviour : AttackSpaceshipBehaviour
{
    protected override void OnEnable()
    {
        base.OnEnable();

        Game.Instance.map.onEnemyAdded += UpdateTarget;
        weapon.Init();
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        attackTarget = null;
        defenseTarget = null;

        // Guarded because the Game instance may no longer exist when the ship is disabled.
        if (Game.Instance != null)
        {
            Game.Instance.map.onEnemyAdded -= UpdateTarget;
        }
    }

    protected override SpaceObjectBehaviour FindTarget()
    {
        var sqrDistance = float.MaxValue;
        var sqrDefenseDistance = 25;
        // With a defense target, candidates must lie within twice the larger of 25 and
        // attackSqrDistance, in squared units; e.g. attackSqrDistance 40 gives a limit of 80.
        // Without one the range is unlimited.
        var searchDistance = defenseTarget == null
                ? float.MaxValue
                : Mathf.Max(sqrDefenseDistance, attackSqrDistance) * 2;
        SpaceObjectBehaviour target = null;
        Vector2 searchPoint = transform.position;

        // The search centres on the defense target only when its allegiance differs from this
        // ship's; otherwise it stays on the ship itself.
        if (defenseTarget != null && defenseTarget.allegiance != allegiance)
        {
            searchPoint = defenseTarget.transform.position;
        }

        for (var i = 0; i < Game.Instance.map.EnemiesObjects.Count; i++)
        {
            if (Game.Instance.map.EnemiesObjects[i] is BaseSpaceshipBehaviour)
            {
                // A random extra of up to targerRandomSqrDistance is added to each squared
                // distance, so among enemies at similar range the pick varies between calls, and
                // an enemy near the limit may fall outside it.
                var distance = Extensions.SqrDistance(searchPoint,
                        Game.Instance.map.EnemiesObjects[i].transform.position) +
                        UnityEngine.Random.Range(0.0F, targerRandomSqrDistance);
                if (distance < sqrDistance && distance <= searchDistance)
                {
                    sqrDistance = distance;
                    target = Game.Instance.map.EnemiesObjects[i];
                }
            }
        }

        return target;
    }

    /// <summary>
    /// Switches to the new enemy only when it is a spaceship nearer than the current target.
    /// </summary>
    protected override void UpdateTarget(SpaceObjectBehaviour obj)
    {
        if (!(obj is BaseSpaceshipBehaviour)) return;
        if (attackTarget == null ||
                attackTarget != null &&
                this.SqrDistance(obj) < this.SqrDistance(attackTarget))
        {
            attackTarget = obj;
            MoveTo(AttackPosition(attackTarget));
        }
    }
}

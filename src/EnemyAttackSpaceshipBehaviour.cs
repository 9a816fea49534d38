using UnityEngine;

/// <summary>
/// Hunts the nearest allied object, nodes included; mirrors AllyAttackSpaceshipBehaviour.
/// </summary>
public class EnemyAttackSpaceshipBehaviour : AttackSpaceshipBehaviour
{
    protected override void OnEnable()
    {
        base.OnEnable();
        Game.Instance.map.onAllyAdded += UpdateTarget;
        weapon.Init();
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        attackTarget = null;
        defenseTarget = null;

        if (Game.Instance != null)
        {
            Game.Instance.map.onAllyAdded -= UpdateTarget;
        }
    }

    protected override void Update()
    {
        base.Update();
        // Keeps facing the target, as sector weapons (heavy laser) aim along the ship's up.
        if (attackTarget != null && !attackTarget.IsDestroyed)
        {
            transform.rotation = Quaternion.LookRotation(Vector3.forward, attackTarget.transform.position - transform.position);
        }
    }

    protected override SpaceObjectBehaviour FindTarget()
    {
        var allies = Game.Instance.map.AlliesObjects;
        var sqrDistance = float.MaxValue;
        SpaceObjectBehaviour target = null;
        for (var i = 0; i < allies.Count; i++)
        {
            // Jitter up to targerRandomSqrDistance spreads the attackers over near targets.
            var distance = this.SqrDistance(allies[i]) + Random.Range(0f, targerRandomSqrDistance);
            if (distance < sqrDistance)
            {
                sqrDistance = distance;
                target = allies[i];
            }
        }

        return target;
    }

    /// <summary>
    /// Switches to the new ally only when it is nearer than the current target.
    /// </summary>
    protected override void UpdateTarget(SpaceObjectBehaviour obj)
    {
        if (attackTarget == null || this.SqrDistance(obj) < this.SqrDistance(attackTarget))
        {
            attackTarget = obj;
            MoveTo(AttackPosition(attackTarget));
        }
    }
}

/*
 * Shared combat AI for attacking spaceships, run every frame from Update through AICycle. In IDLE
 * it asks the subclass's FindTarget for a target and heads for it, or else returns to the defense
 * target. In ATTACK it fires when in range and otherwise follows a target that has moved. Taking
 * damage forces ATTACK on the nearer of the current target and the damager. Every move goes
 * through AttackPosition, which records the target's position for the moved-target check, and
 * through MoveTo, which adds random error.
 */
using UnityEngine;
using Random = UnityEngine.Random;

public abstract class AttackSpaceshipBehaviour : BaseSpaceshipBehaviour
{
    public float attackSqrDistance;
    public float moveErrorDistance;
    public float convergenceDistance;
    public float targerRandomSqrDistance;
    public Weapon weapon;

    protected SpaceObjectBehaviour attackTarget;
    public SpaceObjectBehaviour defenseTarget;
    protected Vector3 previousTargetPosition;

    protected SpaceshipAIState CurrentAIState { get; private set; }

    protected override void MoveTo(Vector2 position)
    {
        // Offsets each axis by a random amount between -moveErrorDistance and moveErrorDistance
        // before moving.
        position +=
                new Vector2(Random.Range(moveErrorDistance, -moveErrorDistance),
                        Random.Range(moveErrorDistance, -moveErrorDistance));
        base.MoveTo(position);
    }

    protected abstract SpaceObjectBehaviour FindTarget();
    protected abstract void UpdateTarget(SpaceObjectBehaviour obj);

    protected virtual void AICycle()
    {
        // Re-entering the current state each frame is what runs that state's per-frame logic.
        SwitchAIState(CurrentAIState);
    }

    protected virtual bool CanAttack()
    {
        return this.SqrDistance(attackTarget) <= attackSqrDistance;
    }

    protected override void Update()
    {
        base.Update();
        AICycle();
    }

    private void SwitchAIState(SpaceshipAIState newAiState)
    {
        CurrentAIState = newAiState;

        switch (CurrentAIState)
        {
            case SpaceshipAIState.ATTACK:

                // A missing or destroyed target drops back to IDLE, which searches for a new
                // target within the same call.
                if (attackTarget == null || attackTarget.IsDestroyed)
                {
                    SwitchAIState(SpaceshipAIState.IDLE);
                    break;
                }

                if (CanAttack())
                {
                    if (weapon.TryToShot(this, attackTarget))
                    {
                        // attackTarget is checked again after TryToShot, because the shot may have
                        // left it null.
                        if (attackTarget == null)
                            SwitchAIState(SpaceshipAIState.IDLE);
                        else MoveTo(AttackPosition(attackTarget));
                    }
                }
                else
                {
                    // Re-paths only when the target has moved since the last AttackPosition call,
                    // so the ship does not receive a new MoveTo every frame.
                    if (previousTargetPosition != attackTarget.transform.position)
                    {
                        MoveTo(AttackPosition(attackTarget));
                    }
                }

                break;

            case SpaceshipAIState.IDLE:

                attackTarget = FindTarget();

                if (attackTarget != null)
                {
                    // Sets the state directly instead of recursing, so the ATTACK logic first runs
                    // on the next frame.
                    CurrentAIState = SpaceshipAIState.ATTACK;
                    MoveTo(AttackPosition(attackTarget));
                }
                else if (defenseTarget != null)
                {
                    MoveTo(defenseTarget.transform.position);
                }

                break;
        }
    }

    public override void ApplyDamage(float damage, SpaceObjectBehaviour damager = null)
    {
        base.ApplyDamage(damage, damager);

        if (!IsDestroyed && damager != null)
        {
            // Keeps the current target only when the damager is farther away; when the damager is
            // nearer or at the same distance, it becomes the target.
            attackTarget = attackTarget == null ? damager : Vector2.SqrMagnitude(damager.transform.position - transform.position) >
                                                            Vector2.SqrMagnitude(
                                                                    attackTarget.transform.position - transform.position)
                    ? attackTarget
                    : damager;

            CurrentAIState = SpaceshipAIState.ATTACK;
            MoveTo(AttackPosition(attackTarget));
        }
    }

    protected virtual Vector2 AttackPosition(SpaceObjectBehaviour target)
    {
        // Records the target position for the ATTACK state's moved-target check. The returned
        // point lies convergenceDistance from the target, on the line toward this ship; e.g.
        // target (0,0), ship (10,0) and distance 3 give (3,0).
        previousTargetPosition = target.transform.position;
        return previousTargetPosition +
                (transform.position - previousTargetPosition).normalized * convergenceDistance;
    }

    public override void DestroyImmediate()
    {
        // Leaves the map before the base destruction runs.
        Game.Instance.map.Remove(this);
        base.DestroyImmediate();
    }
}

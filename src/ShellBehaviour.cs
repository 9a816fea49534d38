/*
 * Base for projectiles. Shoot records the shooter, the target and a damage multiplier, then starts
 * the subclass's flight coroutine; by default, damage hits only the target.
 */
using System.Collections;
using UnityEngine;

public abstract class ShellBehaviour : BaseBehaviour
{
    public float damagePower;
    
    private Coroutine shotRoutine;
    private float damageMultiplier;

    public SpaceObjectBehaviour Shooter { get; protected set; }
    public SpaceObjectBehaviour Target { get; protected set; }

    public virtual void Shoot(SpaceObjectBehaviour shellShooter, SpaceObjectBehaviour shootTarget, float multiplier = 1f)
    {
        Shooter = shellShooter;
        Target = shootTarget;
        damageMultiplier = multiplier;
        // Stopping the previous routine lets a reused shell restart without two routines running
        // at once.
        if (shotRoutine != null)
        {
            StopCoroutine(shotRoutine);
        }
        shotRoutine = StartCoroutine(ShootRoutine());
    }

    protected virtual void ApplyDamage()
    {
        if (Target != null)
        {
            Target.ApplyDamage(damagePower * damageMultiplier, Shooter);
        }
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        // References are cleared on disable so a pooled shell keeps no old shooter or target.
        Target = null;
        Shooter = null;
    }

    protected abstract IEnumerator ShootRoutine();
}

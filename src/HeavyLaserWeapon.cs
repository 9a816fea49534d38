/*
 * Fires a sustained laser only when the target lies near the shooter's line of fire, and reuses
 * one pooled laser shell while it lives. Each accepted shot extends that shell's life and repeats
 * its damage. When the shell disables itself, its event clears the weapon's reference, so the next
 * shot takes a fresh shell from the pool.
 */
using UnityEngine;
///Long range laser, tracking enemy object along attack direction
public class HeavyLaserWeapon : Weapon
{
    [SerializeField]
    protected float attackSectorWidthSqr;

    private ShellHeavyEnemyLaser laser;
      
    public override bool TryToShot(SpaceObjectBehaviour shellShooter, SpaceObjectBehaviour shootTarget)
    {
        // The cooldown is divided by the shooter's local time scale: with coolDownTimer 1 and a
        // scale of 0.5, shots come 2 game seconds apart.
        if (GameTime.Time - lastShotTime >= coolDownTimer / shellShooter.localTimeScale)
        {
            lastShotTime = GameTime.Time;
            UseWeapon(shellShooter, shootTarget);
            return true;
        }
        return false;
    }

    protected override void UseWeapon(SpaceObjectBehaviour shellShooter, SpaceObjectBehaviour shootTarget)
    {
        float dist = Vector3.Distance(shellShooter.transform.position, shootTarget.transform.position);
        Vector3 endPoint = shellShooter.transform.position + shellShooter.transform.up * dist;
        // The target must lie within the square root of attackSectorWidthSqr of a point straight
        // ahead at the target's own distance: a value of 4 means within 2 units.
        if (Vector3.SqrMagnitude(shootTarget.transform.position - endPoint) <= attackSectorWidthSqr)
        {
            if (laser == null)
            {
                laser = PoolManager.GetFromPool((ShellHeavyEnemyLaser)shell, Game.Instance.map);
                laser.transform.position = GetShellPosition();
                SignLaser(laser);
                sound.Play();
            }            
            laser.UpdateEndTime();
            laser.Shoot(shellShooter, shootTarget);
        }
    }

    private void SignLaser(ShellHeavyEnemyLaser heavyLaser)
    {
        heavyLaser.onDisable += UnsignLaser;
    }

    private void UnsignLaser()
    {
        if (laser != null)
        {
            laser.onDisable -= UnsignLaser;
            laser = null;
        }        
    }

    private void OnDisable()
    {
        UnsignLaser();
    }
}

/*
 * Fires once and then refuses every later call without checking any cooldown, until Init clears
 * the used flag.
 */
using UnityEngine;
///Creates single bomb (KamikazeBombShell) and destroy shell shooter
public class KamikazeBombWeapon : Weapon
{
    private bool isUsed;

    public override void Init()
    {
        base.Init();
        isUsed = false;
    }

    public override bool TryToShot(SpaceObjectBehaviour shellShooter, SpaceObjectBehaviour shootTarget)
    {
        if (isUsed)
        {
            return false;
        }
        isUsed = true;
        UseWeapon(shellShooter, shootTarget);
        return true;
    }
}

/*
 * A single-missile weapon that, after the base tuning, copies its detonation timer onto each
 * missile shell.
 */
using UnityEngine;
///Create single missle
public class MissileWeapon : Weapon
{      
    public float detonationTimer;

    protected override void TuneShell(ShellBehaviour shell)
    {
        base.TuneShell(shell);
        MissleBase missleShell = shell as MissleBase;
        missleShell.detonationTime = detonationTimer;
    }
}

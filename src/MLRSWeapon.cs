/*
 * Launches a salvo by calling the base weapon repeatedly from a coroutine, and reports the damage
 * of the whole salvo.
 */
using System.Collections;
using UnityEngine;
///Create series of missles, which are short and long range
public class MLRSWeapon : Weapon
{
    [SerializeField]
    private uint missilesPerLaunch;
    [SerializeField]
    private float singleLaunchCooldown;

    public override float DamagePower
    {
        get
        {
            // Base damage 10 with 4 missiles per launch reports 40.
            return base.DamagePower * missilesPerLaunch;
        }
    }

    protected override void UseWeapon(SpaceObjectBehaviour shellShooter, SpaceObjectBehaviour shootTarget)
    {
        StartCoroutine(UseWeaponRoutine(shellShooter, shootTarget));
    }

    private IEnumerator UseWeaponRoutine(SpaceObjectBehaviour shellShooter, SpaceObjectBehaviour shootTarget)
    {
        for (uint i = 0; i < missilesPerLaunch; i++)
        {
            base.UseWeapon(shellShooter, shootTarget);
            // With 4 missiles and a 0.25 cooldown, launches happen at 0, 0.25, 0.5 and 0.75 game
            // seconds; a wait also follows the last missile.
            yield return new WaitForGameSeconds(singleLaunchCooldown);
        }       
    }

    protected override Vector2 GetShellPosition()
    {
        // Each missile starts at a random point in a 1 by 1 square centred on the weapon.
        return new Vector2(Random.Range(-0.5f, 0.5f) + transform.position.x, Random.Range(-0.5f, 0.5f) + transform.position.y);
    }
}

/*
 * A missile that damages and retargets only enemy objects that are spaceships, and credits the
 * shooter with the damage. Where a ship has an area, distance is measured to that area.
 */
using UnityEngine;
///Anti ship missle, damaging only enemy ships and retarget them only
public class ShellMissleAntiShip : MissleBase
{
    protected override void ApplyDamage()
    {
        //deal damage
        for (int i = Game.Instance.map.EnemiesObjects.Count - 1; i >= 0; i--)
        {
            if (Game.Instance.map.EnemiesObjects[i] is BaseSpaceshipBehaviour)
            {
                AreaBase2D area = Game.Instance.map.EnemiesObjects[i].Area;
                float targedDistance = area == null ? Vector2.Distance(transform.position, Game.Instance.map.EnemiesObjects[i].transform.position) : area.Distance(transform.position);
                if (targedDistance <= damgeRadius)
                {
                    // The curve takes a linear distance ratio: with damgeRadius 10, a ship 5 units
                    // away evaluates the curve at 0.5.
                    Game.Instance.map.EnemiesObjects[i].ApplyDamage(damagePower * damageFunction.Evaluate(targedDistance / damgeRadius), Shooter);
                }
            }
        }
    }

    protected override SpaceObjectBehaviour Retarget()
    {
        for (int i = 0; i < Game.Instance.map.EnemiesObjects.Count; i++)
        {
            // Picks the first spaceship in list order within range, which may not be the nearest
            // one, and returns null if none qualifies.
            if (Game.Instance.map.EnemiesObjects[i] is BaseSpaceshipBehaviour &&
                ((Vector2)transform.position).SqrDistance(Game.Instance.map.EnemiesObjects[i].transform.position) < retargetSqrRadius)
            {
                return Game.Instance.map.EnemiesObjects[i];
            }
        }
        return null;
    }
}

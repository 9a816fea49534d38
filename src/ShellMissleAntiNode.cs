/*
 * A missile that damages allied objects within its radius and retargets only onto allies.
 */
using UnityEngine;
///Anti node missle, damaging only allies objects and retarget them only
public class ShellMissleAntiNode : MissleBase
{
    protected override void ApplyDamage()
    {        
        for (int i = Game.Instance.map.AlliesObjects.Count - 1; i >= 0; i--)
        {
            AreaBase2D area = Game.Instance.map.AlliesObjects[i].Area;
            // Objects with an area use the distance to that area, others the distance to their
            // centre. With damgeRadius 5 and a distance of 2, the curve is evaluated at 0.4.
            float targedDistance = area == null ? Vector2.Distance(transform.position, Game.Instance.map.AlliesObjects[i].transform.position) : area.Distance(transform.position);
            if (targedDistance <= damgeRadius)
            {
                Game.Instance.map.AlliesObjects[i].ApplyDamage(damagePower * damageFunction.Evaluate(targedDistance / damgeRadius));
            }
        }
    }

    protected override SpaceObjectBehaviour Retarget()
    {
        // Returns the first ally in list order within the square root of retargetSqrRadius, which
        // may not be the nearest one, or null when none is close enough.
        for (int i = 0; i < Game.Instance.map.AlliesObjects.Count; i++)
        {
            if (((Vector2)transform.position).SqrDistance(Game.Instance.map.AlliesObjects[i].transform.position) < retargetSqrRadius)
            {
                return Game.Instance.map.AlliesObjects[i];
            }
        }
        return null;
    }
}

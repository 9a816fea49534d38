/*
 * Explodes in the same frame it is shot. It destroys its own shooter, damages each ally inside a
 * squared radius, plays a pooled explosion, and returns itself to the pool one frame later.
 */
using System.Collections;
using UnityEngine;

public class KamikazeBombShell : ShellBehaviour
{
    public float damgeSqrRadius;      

    [SerializeField]
    protected AnimationCurve damageFunction;
    [SerializeField]
    private ExplosionEffect explosionPrefab;

    public override void Shoot(SpaceObjectBehaviour shellShooter, SpaceObjectBehaviour shootTarget, float multiplier = 1f)
    {
        base.Shoot(shellShooter, shootTarget, multiplier);
        ApplyDamage();
        PoolManager.GetFromPool(explosionPrefab, Game.Instance.map).Play(transform.position);
    }

    protected override void ApplyDamage()
    {
        Shooter.Destroy();
        for (int i = Game.Instance.map.AlliesObjects.Count - 1; i >= 0; i--)
        {
            float dist = ((Vector2)transform.position).SqrDistance(Game.Instance.map.AlliesObjects[i].transform.position);
            if (dist <= damgeSqrRadius)
            {
                // The curve input is a ratio of squared distances: with damgeSqrRadius 16, an ally
                // 2 units away evaluates the curve at 4/16 = 0.25.
                Game.Instance.map.AlliesObjects[i].ApplyDamage(damagePower * damageFunction.Evaluate(dist/damgeSqrRadius));
            }
        }
    }

    protected override IEnumerator ShootRoutine()
    {
        yield return null;
        PoolManager.PushToPool(this);
    }
}

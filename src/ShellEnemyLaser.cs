/*
 * Shows a brief laser from the shell to its target and waits 0.04 game seconds. It then hides the
 * line, applies damage and returns to the pool.
 */
using System.Collections;
using UnityEngine;
///Laser on instant path between shell shooter and current shoot target
public class ShellEnemyLaser : ShellBehaviour
{
    [SerializeField]
    private LineRenderer laserLine;
    [SerializeField]
    private ParticleSystem ps;

    protected override IEnumerator ShootRoutine()
    {
        laserLine.enabled = true;
        // Both line points are set only once, so the beam does not follow a moving target.
        laserLine.SetPosition(1, Target.transform.position);
        laserLine.SetPosition(0, transform.position);
        if (ps != null)
        {
            ps.transform.position = Target.transform.position;
        }
        yield return new WaitForGameSeconds(0.04f);
        laserLine.enabled = false;       
        ApplyDamage();
        PoolManager.PushToPool(this);
    }
}

/*
 * A laser shell that damages its target on each Shoot and stays drawn until the end time set by
 * UpdateEndTime. That call must come before Shoot, or the routine ends at once. Disabling the
 * shell raises onDisable for the weapon that owns it.
 */
using System.Collections;
using UnityEngine;
///Laser on instant path between shell shooter and current shoot target with life time
public class ShellHeavyEnemyLaser : ShellBehaviour
{
    [SerializeField]
    private LineRenderer laserLine;
    [SerializeField]
    private ParticleSystem ps;

    private float endTime;    

    private const float LIFE_TIME = 0.2f;

    public event System.Action onDisable;

    protected override IEnumerator ShootRoutine()
    {
        laserLine.enabled = true;
        laserLine.SetPosition(0, transform.position);
        laserLine.SetPosition(1, Target.transform.position);
        ps.transform.position = Target.transform.position;
        ApplyDamage();
        while (GameTime.Time <= endTime)
        {
            yield return null;
        }
        laserLine.enabled = false;  
        PoolManager.PushToPool(this);
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        if (onDisable == null)
        {
            return;
        }
        onDisable();
    }

    public void UpdateEndTime()
    {
        // Each call allows another 0.2 game seconds from now, so repeated shots keep one beam
        // alive.
        endTime = GameTime.Time + LIFE_TIME;
    }
}

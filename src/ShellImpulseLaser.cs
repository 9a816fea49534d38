using System.Collections;
using UnityEngine;
///Laser on instant path between shell shooter and current shoot target with life time
public class ShellImpulseLaser : ShellBehaviour
{
    [SerializeField]
    private LineRenderer laserLine;
    [SerializeField]
    private float lifeTime;
    [SerializeField]
    private ParticleSystem ps;

    protected override IEnumerator ShootRoutine()
    {
        laserLine.enabled = true;
        laserLine.SetPosition(0, transform.position);
        laserLine.SetPosition(1, Target.transform.position);
        ps.transform.position = Target.transform.position;
        // Damage lands at once; the beam then stays for lifeTime in game time.
        ApplyDamage();
        yield return new WaitForGameSeconds(lifeTime);
        laserLine.enabled = false;     
        PoolManager.PushToPool(this);        
    }
}

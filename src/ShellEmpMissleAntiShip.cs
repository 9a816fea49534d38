/*
 * An anti-ship missile whose explosion deals distance-scaled damage to each enemy spaceship in
 * range. It also slows each ship it hits, using a coroutine that runs on that ship. The same curve
 * value scales both the damage and how long the slowdown is held.
 */
using System.Collections;
using UnityEngine;
///Anti ship missle, whicn apply special effect to colliding enemy ships
public class ShellEmpMissleAntiShip : ShellMissleAntiShip
{
    [SerializeField]
    private float effectDuration;   

    protected override void ApplyDamage()
    {        
        for (int i = Game.Instance.map.EnemiesObjects.Count - 1; i >= 0; i--)
        {
            if (Game.Instance.map.EnemiesObjects[i] is BaseSpaceshipBehaviour)
            {
                AreaBase2D area = Game.Instance.map.EnemiesObjects[i].Area;
                float targedDistance = area == null ? Vector2.Distance(transform.position, Game.Instance.map.EnemiesObjects[i].transform.position) : area.Distance(transform.position);
                if (targedDistance <= damgeRadius)
                {
                    // With effectDuration 4 and a curve value of 0.5, the damage is halved and the
                    // slowdown is held for 2 game seconds.
                    float multiplier = damageFunction.Evaluate(targedDistance / damgeRadius);
                    SpaceObjectBehaviour target = Game.Instance.map.EnemiesObjects[i];
                    target.ApplyDamage(damagePower * multiplier, Shooter);
                    // The coroutine is started on the target, so the effect outlives the pooled
                    // missile and stops if the target object is deactivated.
                    target.StartCoroutine(EffectRotine(target, effectDuration * multiplier));
                }
            }
        }
    }

    private IEnumerator EffectRotine(SpaceObjectBehaviour target, float duration)
    {
        // Ramps a time-scale multiplier down from 1 to 0 over about one game second, holds for the
        // given duration, then ramps it back up to 1.
        float progress = 1f;
        float previousMultiplier;
        while (progress > 0f)
        {
            previousMultiplier = progress;
            progress -= GameTime.DeltaTime;
            progress = progress < 0f ? 0f : progress;
            target.localTimeScale.AddMultiplier(progress);
            yield return null;
            target.localTimeScale.RemoveMultiplier(previousMultiplier);
        }
        yield return new WaitForGameSeconds(duration);
        while (progress < 1f)
        {
            previousMultiplier = progress;
            progress += GameTime.DeltaTime;
            progress = progress > 1f ? 1f : progress;
            target.localTimeScale.AddMultiplier(progress);
            yield return null;
            target.localTimeScale.RemoveMultiplier(previousMultiplier);
        }
    }
}

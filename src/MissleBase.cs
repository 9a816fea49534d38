/*
 * Flies a homing missile frame by frame, then hands detonation to its space object, whose Destroy
 * calls Explode. Explode stops the flight, hides the body, applies the subclass's area damage and
 * fades the trail, then returns the shell to the pool. Subclasses choose which side takes damage
 * and how a new target is found.
 */
using System.Collections;

using UnityEngine;

public abstract class MissleBase : ShellBehaviour
{
    private const float RETARGET_COOLDOWN = 0.5f;

    public float startSpeed;
    public float maxSpeed;
    public float acceleration;
    public float angularSpeed;
    public float detonationTime;
    public float detonationDistance;
    public float damgeRadius;
    public float retargetSqrRadius;
    public bool rotateToTarget;
    public bool detonateIfNegativeDirection;
    public float dissoveTime;   

    [SerializeField]
    protected AnimationCurve damageFunction;
    [SerializeField]
    private Renderer missleBodyRenderer;
    [SerializeField]
    private TrailRendererTiling trail;
    [SerializeField]
    protected MissleSpaceObject missleObject;

    protected override IEnumerator ShootRoutine()
    {
        missleBodyRenderer.enabled = true;
        trail.Alpha = 1f;
        trail.Clear();

        // The fuse counts down by plain GameTime.DeltaTime rather than the local time scale, so a
        // slowed missile moves less per frame but its fuse is not lengthened.
        float detonationTimer = detonationTime;
        float speed = startSpeed;
        float targedDistance = float.MaxValue;
        Vector2 targetDir = Vector2.zero;
        if (rotateToTarget)
        {
            transform.rotation = Quaternion.LookRotation(Vector3.forward, Target.transform.position - transform.position);
        }
        else
        {
            transform.rotation = Shooter.transform.rotation;
        }

        while (detonationTimer > 0f && targedDistance > detonationDistance)
        {
            // A null or destroyed target triggers a retarget; during that frame the last direction
            // and distance are kept.
            if (Target?.IsDestroyed ?? true)
            {
                Target = Retarget();
            }
            else
            {
                targetDir = Target.Area.Center - (Vector2)transform.position;
                targedDistance = Target.Area.Distance(transform.position);
                if (detonateIfNegativeDirection)
                {
                    // The dot product is not normalised, so the distance turns negative when the
                    // target is behind: distance 3 with a dot of −2 gives −6, which ends the loop
                    // for any non-negative detonationDistance.
                    targedDistance *= Vector2.Dot(transform.up, targetDir); //if someone fly away from missle
                }
            }
                        
            float scaledDeltaTime = missleObject.localTimeScale * GameTime.DeltaTime;

            transform.position += transform.up * speed * scaledDeltaTime;

            Quaternion targetRotation = Quaternion.LookRotation(Vector3.forward, targetDir);
            transform.rotation = Quaternion.RotateTowards(transform.rotation, targetRotation, angularSpeed * scaledDeltaTime);

            if (speed < maxSpeed)
            {
                speed += acceleration * scaledDeltaTime;
            }

            detonationTimer -= GameTime.DeltaTime;

            yield return null;
        }

        // Destroy leads to Explode through MissleSpaceObject, and Explode stops this coroutine.
        missleObject.Destroy();
    }

    public virtual void Explode()
    {
        StopAllCoroutines();
        StartCoroutine(ExplodeRoutine());
    }

    private IEnumerator ExplodeRoutine()
    {
        missleBodyRenderer.enabled = false;

        //deal damage
        ApplyDamage();

        //hide trail
        float progress = 1f;

        while (progress >= 0f)
        {
            // With dissoveTime 0.5 and 0.1-second frames, alpha drops 0.2 per frame, so the trail
            // fades in about six frames before the shell is pooled.
            progress -= GameTime.DeltaTime / dissoveTime;
            trail.Alpha = progress;
            yield return null;
        }

        PoolManager.PushToPool(this);
    }

    protected abstract SpaceObjectBehaviour Retarget();
    
    protected abstract override void ApplyDamage();
}

/*
 * The body of a missile. Its Destroy runs only once, plays an optional pooled effect and triggers
 * the shell's explosion.
 */
using UnityEngine;

public class MissleSpaceObject : SpaceObjectBehaviour
{
    [SerializeField]
    private MissleBase missleShell;

    public override void Destroy()
    {
        if (!IsDestroyed)
        {
            IsDestroyed = true;
            if (destroyEffectPrefab != null)
            {
                PoolManager.GetFromPool(destroyEffectPrefab, Game.Instance.map).Play(transform.position);
            }
            missleShell.Explode();
        }
    }
}

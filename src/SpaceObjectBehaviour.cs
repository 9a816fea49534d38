/*
 * Tracks a map object's health and ends its life once: damage and repair clamp health between zero
 * and MaxHealth and raise onHealthChanged, and reaching zero calls Destroy. Destroy plays the
 * pooled explosion effect, then DestroyImmediate marks the object destroyed, removes it from the
 * map, raises onDestroyed and destroys its game object. ApplyDamage, Repair and Destroy return
 * early once IsDestroyed is set.
 */
using System;
using UnityEngine;

/// <summary>
/// An object of the map with allegiance and health. Health is restored on every enable, since
/// objects come back from the pool.
/// </summary>
public class SpaceObjectBehaviour : BaseBehaviour
{
    public Allegiance allegiance;
    public LocalTimeScale localTimeScale = new LocalTimeScale();

    [SerializeField] protected float maxHealth;
    [SerializeField] protected ExplosionEffect destroyEffectPrefab;
    [SerializeField] private AreaBase2D area;

    public event Action<SpaceObjectBehaviour> onHealthChanged;
    public event Action<SpaceObjectBehaviour> onDestroyed;

    public float Health { get; protected set; }
    public virtual float MaxHealth => maxHealth;
    public AreaBase2D Area => area;
    public bool IsDestroyed { get; protected set; }

    protected override void Awake()
    {
        base.Awake();
        if (area == null) area = GetComponent<AreaBase2D>();
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        Health = MaxHealth;
        IsDestroyed = false;
    }

    public virtual void ApplyDamage(float damage, SpaceObjectBehaviour damager = null)
    {
        if (IsDestroyed) return;
        // E.g. 5 health taking 8 damage stops at 0, not -3, and then triggers Destroy.
        Health = Mathf.Max(0f, Health - damage);
        onHealthChanged?.Invoke(this);
        if (Health <= 0f) Destroy();
    }

    public void Repair(float amount)
    {
        if (IsDestroyed) return;
        Health = Mathf.Min(MaxHealth, Health + amount);
        onHealthChanged?.Invoke(this);
    }

    /// <summary>
    /// Destruction with its explosion effect.
    /// </summary>
    public virtual void Destroy()
    {
        if (IsDestroyed) return;
        if (destroyEffectPrefab != null)
        {
            PoolManager.GetFromPool(destroyEffectPrefab, Game.Instance.map).Play(transform.position);
        }
        DestroyImmediate();
    }

    public virtual void DestroyImmediate()
    {
        // Set first, so onDestroyed handlers already see the object as destroyed.
        IsDestroyed = true;
        Game.Instance.map.Remove(this);
        OnObjectDestroy(this);
        Destroy(gameObject);
    }

    protected void OnObjectDestroy(SpaceObjectBehaviour obj)
    {
        onDestroyed?.Invoke(obj);
    }
}

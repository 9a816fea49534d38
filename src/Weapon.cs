using UnityEngine;

/// <summary>
/// Fires shells from the pool. The cooldown runs in game time and lengthens as the shooter's
/// local time scale drops.
/// </summary>
public class Weapon : MonoBehaviour
{
    public ShellBehaviour shell;

    [SerializeField] protected float coolDownTimer;
    [SerializeField] protected PlayableClip sound = new PlayableClip();

    protected float lastShotTime;

    public virtual float DamagePower => shell.damagePower;

    /// <summary>Ready to fire at once.</summary>
    public virtual void Init()
    {
        lastShotTime = -coolDownTimer;
    }

    public virtual bool TryToShot(SpaceObjectBehaviour shooter, SpaceObjectBehaviour target)
    {
        if (GameTime.Time - lastShotTime < coolDownTimer / shooter.localTimeScale) return false;
        lastShotTime = GameTime.Time;
        UseWeapon(shooter, target);
        return true;
    }

    protected virtual void UseWeapon(SpaceObjectBehaviour shooter, SpaceObjectBehaviour target)
    {
        var newShell = PoolManager.GetFromPool(shell, Game.Instance.map);
        newShell.transform.position = GetShellPosition();
        TuneShell(newShell);
        newShell.Shoot(shooter, target);
        sound.Play();
    }

    protected virtual Vector2 GetShellPosition()
    {
        return transform.position;
    }

    protected virtual void TuneShell(ShellBehaviour shell)
    {
    }
}

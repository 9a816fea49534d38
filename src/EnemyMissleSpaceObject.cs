/// <summary>
/// Keeps an enemy missile registered on the game map while it is enabled, and removes it when
/// disabled or destroyed immediately.
/// </summary>
public class EnemyMissleSpaceObject : MissleSpaceObject
{
    protected override void OnEnable()
    {
        base.OnEnable();
        Game.Instance.map.Add(this);
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        if (Game.Instance != null)
        {
            // Game.Instance may already be gone during teardown, so removal is skipped then.
            Game.Instance.map.Remove(this);
        }
    }

    public override void DestroyImmediate()
    {
        base.DestroyImmediate();
        Game.Instance.map.Remove(this);
    }
}

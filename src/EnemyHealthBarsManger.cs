/*
 * Keeps health bars for enemies through the BarsManger base class. On enable it hooks the
 * health-changed event of ships already on the map and of each enemy added later, of any kind.
 * Each health change passes the health fraction to the base UpdateBar, and CreateBar supplies a
 * pooled bar placed under the map and initialized with the enemy's transform. When an enemy leaves
 * the map, its handler is detached and its bar removed.
 */
using UnityEngine;

public class EnemyHealthBarsManger : BarsManger<SpaceObjectBehaviour>
{
    [SerializeField]
    private AbstractObjectBar healthBar;

    private void OnEnable()
    {
        Game.Instance.map.onEnemyAdded += SubscribeHealthBar;
        Game.Instance.map.EnemiesObjects.ForEach(s =>
        {
            if (s is BaseSpaceshipBehaviour)
                SubscribeHealthBar(s);
        });
        Game.Instance.map.onEnemyRemoved += UnsubscribeHealthBar;
    }

    private void OnDisable()
    {
        if (Game.Instance != null)
        {
            Game.Instance.map.onEnemyAdded -= SubscribeHealthBar;
            Game.Instance.map.onEnemyRemoved -= UnsubscribeHealthBar;
            // The ships that OnEnable subscribes again.
            Game.Instance.map.EnemiesObjects.ForEach(s =>
            {
                if (s is BaseSpaceshipBehaviour)
                    s.onHealthChanged -= UpdateBar;
            });
        }
    }

    private void SubscribeHealthBar(SpaceObjectBehaviour spaceObject)
    {
        spaceObject.onHealthChanged += UpdateBar;
    }

    private void UnsubscribeHealthBar(SpaceObjectBehaviour spaceObject)
    {
        spaceObject.onHealthChanged -= UpdateBar;
        RemoveObjectBar(spaceObject);
    }

    private void UpdateBar(SpaceObjectBehaviour spaceObject)
    {
        // The float cast keeps the division fractional: for example, 30 health of 120 gives 0.25.
        UpdateBar(spaceObject, spaceObject.Health / (float)spaceObject.MaxHealth);
    }

    protected override AbstractObjectBar CreateBar(SpaceObjectBehaviour spaceObj)
    {
        var bar = PoolManager.GetFromPool(healthBar, Game.Instance.map);
        bar.Init(spaceObj.transform);
        return bar;
    }
}

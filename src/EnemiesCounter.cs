/*
 * Shows how many enemy spaceships are on the map and hides the text when there are none. OnEnable
 * subscribes to the map's add and remove events, then recounts from the current enemy list, so the
 * count is rebuilt after each disable and enable.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnemiesCounter : MonoBehaviour
{
    [SerializeField]
    private Text textRoot;

    private int count;

    private void OnEnable()
    {
        Game.Instance.map.onEnemyAdded += IncreaseEnemyCounter;
        Game.Instance.map.onEnemyRemoved += DecreaseEnemyCounter;

        count = 0;
        for (int i = 0; i < Game.Instance.map.EnemiesObjects.Count; i++)
        {
            if (IsCountableEnemy(Game.Instance.map.EnemiesObjects[i]))
            {
                count++;
            }
        }

        RedrawCounter();
    }

    private void OnDisable()
    {
        // Game.Instance can already be gone when this is disabled during teardown, so
        // unsubscribing is skipped then.
        if (Game.Instance != null)
        {
            Game.Instance.map.onEnemyAdded -= IncreaseEnemyCounter;
            Game.Instance.map.onEnemyRemoved -= DecreaseEnemyCounter;
        }
    }

    private void IncreaseEnemyCounter(SpaceObjectBehaviour enemy)
    {
        if (IsCountableEnemy(enemy))
            count++;

        RedrawCounter();
    }

    private void DecreaseEnemyCounter(SpaceObjectBehaviour enemy)
    {
        if (IsCountableEnemy(enemy))
            count--;

        RedrawCounter();
    }

    private void RedrawCounter()
    {
        if (count > 0)
        {
            textRoot.gameObject.SetActive(true);
            textRoot.text = count.ToString();
        }
        else
        {
            textRoot.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Only BaseSpaceshipBehaviour enemies count; other enemy objects still cause a redraw but
    /// leave the count unchanged.
    /// </summary>
    private bool IsCountableEnemy(SpaceObjectBehaviour enemy) => enemy is BaseSpaceshipBehaviour;
}

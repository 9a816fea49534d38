/*
 * Toggles ring overlays that show each weapon structure's minimum and maximum shot distance around
 * its position. Showing subscribes to node add and remove events on the map and places a pooled
 * Torus2D for every node already built that is a weapon; the dictionary maps each weapon to its
 * ring, so a weapon gets at most one. A finished upgrade redraws that weapon's ring. Hiding
 * detaches the map events, returns all rings to the pool and empties the dictionary; disabling the
 * component hides the rings if they are visible.
 */
using System.Collections.Generic;
using UnityEngine;

public class FireRangesUI : MonoBehaviour
{
    private bool isVisible;
    private Dictionary<WeaponStructure, Torus2D> ranges = new Dictionary<WeaponStructure, Torus2D>();

    /// <summary>
    /// isVisible is reset here, so the next SwapVisibility after re-enabling shows the rings again.
    /// </summary>
    private void OnDisable()
    {
        if (isVisible)
        {
            isVisible = false;
            Hide();
        }
    }

    public void SwapVisibility()
    {
        isVisible = !isVisible;
        if (isVisible)
            Show();
        else
            Hide();
    }

    private void Show()
    {
        Init();
        foreach (var node in Game.Instance.map.NodeStructures)
        {
            AddNodeRange(node);
        }
    }

    private void Hide()
    {
        // Map events are detached first, then every ring goes back to the pool and its weapon's
        // upgrade handler is detached.
        Dispose();
        foreach (var range in ranges)
        {
            PoolManager.PushToPool(range.Value);
            range.Key.onUpgradingFinished -= RedrawRange;
        }
        ranges.Clear();
    }

    private void Init()
    {
        Game.Instance.map.onNodeBehaviourAdded += AddNodeRange;
        Game.Instance.map.onNodeBehaviourRemoved += RemoveNodeRange;
    }

    private void Dispose()
    {
        if (Game.Instance != null)
        {
            Game.Instance.map.onNodeBehaviourAdded -= AddNodeRange;
            Game.Instance.map.onNodeBehaviourRemoved -= RemoveNodeRange;
        }
    }

    private void AddNodeRange(NodeBehaviour node)
    {
        var weapon = node as WeaponStructure;
        // Non-weapon nodes are ignored, and the key check stops a weapon from getting a second
        // ring if it is seen both in the initial scan and through an add event.
        if (weapon != null && !ranges.ContainsKey(weapon))
        {
            var torus = PoolManager.GetFromPool(PrefabsFactory.Instance.GetPrefab<Torus2D>());
            torus.Init(weapon.MinShotDistance, weapon.MaxShotDistance, weapon.transform.position);
            ranges.Add(weapon, torus);

            // Upgrades can change the shot distances, so the ring is re-initialized when one
            // finishes; Hide and RemoveNodeRange detach this handler again.
            weapon.onUpgradingFinished += RedrawRange;
        }
    }

    private void RedrawRange(NodeBehaviour node)
    {
        Torus2D torus = null;
        var weapon = node as WeaponStructure;
        if (weapon != null && ranges.TryGetValue(weapon, out torus))
        {
            torus.Init(weapon.MinShotDistance, weapon.MaxShotDistance, weapon.transform.position);
        }
    }

    private void RemoveNodeRange(NodeBehaviour node)
    {
        var weapon = node as WeaponStructure;
        if (weapon != null && ranges.ContainsKey(weapon))
        {
            Torus2D torus = null;
            if (ranges.TryGetValue(weapon, out torus))
            {
                PoolManager.PushToPool(torus);
                ranges.Remove(weapon);
            }
            weapon.onUpgradingFinished -= RedrawRange;
        }
    }
}

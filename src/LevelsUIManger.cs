using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Displays levels of objects in game scene
/// (From 3-rd tech level in space objects)
/// </summary>
public class LevelsUIManger : MonoBehaviour
{
    /// <summary>
    /// A sequence of icons displaying space object levels
    /// </summary>
    public Sprite[] levelsIcons;
    
    /// <summary>
    /// Prefab of the icon displaying level of a space object
    /// </summary>
    [SerializeField]
    private ObjectLevelUI levelUI;

    /// <summary>
    /// Space object level corresponding to the first icon. Every next icon is one level higher than previous.
    /// </summary>
    private const int FIRST_ICONED_LEVEL = 2;

    /// <summary>
    /// Keys are nodes that reached at least FIRST_ICONED_LEVEL at some point; an icon stays even if
    /// the level later drops.
    /// </summary>
    protected Dictionary<NodeBehaviour, ObjectLevelUI> levelsMap = new Dictionary<NodeBehaviour, ObjectLevelUI>();

    /// <summary>
    /// Setting appropriate icon to an object
    /// </summary>
    protected void UpdateLevelUI(NodeBehaviour node)
    {
        // Lower-level nodes never get an icon; a node is only added once its level first reaches
        // FIRST_ICONED_LEVEL.
        if(!levelsMap.ContainsKey(node))
        {
            if (node.Level < FIRST_ICONED_LEVEL) return;
            // Create new one if does not exist
            ObjectLevelUI levelSign = CreateBar(node);
            // The clamp below maps levels past the last icon to the last icon, e.g. level 9 with 5
            // icons uses index 4.
            levelsMap.Add(node, levelSign);
        }
        // Switch icon according to level of the object
        levelsMap[node].SetLevelIcon(levelsIcons[Mathf.Clamp(node.Level - FIRST_ICONED_LEVEL, 0, levelsIcons.Length - 1)]);
    }

    /// <summary>
    /// Returns null when the node has never had an icon.
    /// </summary>
    public ObjectLevelUI GetLevelUI(NodeBehaviour node)
    {
        ObjectLevelUI value = null;

        levelsMap.TryGetValue(node, out value);

        return value;
    }

    protected ObjectLevelUI CreateBar(NodeBehaviour node)
    {
        // Icons come from the pool, so Init must reset any state left from earlier use.
        ObjectLevelUI instance = PoolManager.GetFromPool<ObjectLevelUI>(levelUI);
        instance.transform.SetParent(transform,false);
        // Uses the node's own position when it has no UI anchor point.
        instance.Init(node.uiAnchorPoint == null ? node.transform.position : node.uiAnchorPoint.Position);

        return instance;
    }

    protected void RemoveObjectUI(NodeBehaviour spaceObj)
    {
        ObjectLevelUI objectLevelUI;
        // Does nothing when the node has no icon, so repeated removal is harmless.
        if (levelsMap.TryGetValue(spaceObj, out objectLevelUI))
        {
            levelsMap.Remove(spaceObj);
            // The entry is removed before the instance goes back to the pool, so the map never
            // holds a pooled icon.
            PoolManager.PushToPool(objectLevelUI);
        }
    }

    private void OnEnable()
    {
        MonoSingletone<Game>.Instance.map.onNodeBehaviourAdded += SubscribeLevelUI;
        MonoSingletone<Game>.Instance.map.onNodeBehaviourRemoved += UnsubscribeLevelUI;
        // Nodes the mission scene placed before the HUD was shown.
        MonoSingletone<Game>.Instance.map.NodeStructures.ForEach(SubscribeLevelUI);
    }

    private void OnDisable()
    {
        // On shutdown the Game singleton may already be destroyed, so unsubscribing is skipped.
        if (MonoSingletone<Game>.Instance != null)
        {
            MonoSingletone<Game>.Instance.map.onNodeBehaviourAdded -= SubscribeLevelUI;
            MonoSingletone<Game>.Instance.map.onNodeBehaviourRemoved -= UnsubscribeLevelUI;
        }
    }

    private void SubscribeLevelUI(NodeBehaviour node)
    {
        // Only the level event is subscribed here; no icon is created until the level changes.
        node.onLevelChanged += UpdateLevelUI;
    }

    private void UnsubscribeLevelUI(NodeBehaviour node)
    {
        node.onLevelChanged -= UpdateLevelUI;
        RemoveObjectUI(node);
    }
}

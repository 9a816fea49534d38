/*
 * Harvestable map object holding a limited amount of one resource type. TryToGetResource hands out
 * up to the requested amount and lowers the count through the ResourceCount setter, which updates
 * the progress animator and raises onResourceCountChanged; reaching zero raises onEmpty. The
 * object publishes selection events and adds and removes itself on the map. DestroyImmediate marks
 * it destroyed, removes it from the map, reports the destruction and destroys the GameObject.
 */
using System;
using UnityEngine;
using UnityEngine.Serialization;

public class ResourceObject : SpaceObjectBehaviour, ISelectableWorldObject
{
    public event Action<ResourceObject> onResourceCountChanged;
    public event Action onEmpty;

    public ResourceType resourceType;
    public ResourcePoint[] ResourcePoints;

    [SerializeField] private ObjectsVisibilityProgressAnimator progressAnimator;

    [SerializeField] private int m_initialResourceCount;
    [SerializeField] private int m_resourceCount;
    [SerializeField] private int m_prefabID;

    public int PrefabID => m_prefabID;

    public int ResourceCount
    {
        get { return m_resourceCount; }
        protected set
        {
            m_resourceCount = value;
            progressAnimator.SetProgress(m_resourceCount, InitialResourceCount);
            if (onResourceCountChanged != null) onResourceCountChanged(this);
        }
    }

    public int InitialResourceCount
    {
        get { return m_initialResourceCount; }
    }

    protected override void Awake()
    {
        base.Awake();
        progressAnimator.SetProgress(ResourceCount, InitialResourceCount);
    }

    public int TryToGetResource(int count)
    {
        // Caps the take at what is left; e.g. with 7 left, asking for 10 returns 7 and leaves 0.
        if (ResourceCount < count)
        {
            count = ResourceCount;
        }

        ResourceCount -= count;
        // onEmpty fires on every call that leaves the count at or below zero, including later
        // calls that take nothing.
        if (ResourceCount <= 0)
        {
            if (onEmpty != null)
            {
                onEmpty();
            }
        }

        return count;
    }

    public bool IsEmpty()
    {
        return ResourceCount <= 0;
    }

    public virtual void OnWorldSelect()
    {
        // Only objects on layer 8 publish a selection, while a deselection is published on any
        // layer.
        if (gameObject.layer == 8)
        {
            Game.Instance.events.objectSelected.Publish(this);
        }
    }

    public virtual void OnWorldDeselect()
    {
        Game.Instance.events.objectDeselected.Publish(this);
    }

    #region map

    public void PlaceOnMap()
    {
        Game.Instance.map.Add(this);
    }

    public void RemoveFromMap()
    {
        Game.Instance.map.Remove(this);
    }

    public override void DestroyImmediate()
    {
        IsDestroyed = true;
        RemoveFromMap();
        OnObjectDestroy(this);
        Destroy(gameObject);
    }

    #endregion
}

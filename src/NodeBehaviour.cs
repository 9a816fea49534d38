using System;
using UnityEngine;

/// <summary>
/// An allied structure with levels. Building, upgrading and feature research run as a
/// NodeProcess paid from Game.energyCounter; one process at a time.
/// </summary>
public class NodeBehaviour : SpaceObjectBehaviour, ISelectableWorldObject, IDraggableWorldObject
{
    public NodeData objectData;
    public UIAnchorPoint uiAnchorPoint;

    [SerializeField] private float researchTime = 5f;

    private Action onProcessComplete;

    public event Action<NodeBehaviour> onLevelChanged, onUpgradingFinished, onBuildingFinished;

    public int Level { get; private set; } = 1;
    public int ActualNextLevel => Level + 1;
    public NodeProcess CurrentProcess { get; private set; } = new NodeProcess();
    public bool IsBuilt { get; private set; }
    public NodeFeatureBase[] Features => GetComponents<NodeFeatureBase>();

    /// <summary>From the level data when it has one, else the serialized maxHealth.</summary>
    public override float MaxHealth
    {
        get
        {
            var data = objectData?.GetLevelData(Level);
            return data != null && data.maxHealth > 0f ? data.maxHealth : maxHealth;
        }
    }

    public bool IsUpgradable()
    {
        return objectData.GetLevelData(ActualNextLevel) != null && !CurrentProcess.IsBusy;
    }

    /// <summary>
    /// Joins the map at once (it can be attacked while building); onBuildingFinished comes when
    /// the process ends.
    /// </summary>
    public void StartBuilding()
    {
        var data = objectData.GetLevelData(1);
        Game.Instance.map.Add(this);
        StartProcess(new NodeProcess(ProcessType.BUILDING, data.buildTime, data.energyRequired), () =>
        {
            IsBuilt = true;
            onBuildingFinished?.Invoke(this);
        });
    }

    /// <summary>A node placed by the scene is built from the start.</summary>
    public void PlaceBuilt()
    {
        IsBuilt = true;
        Game.Instance.map.Add(this);
    }

    /// <summary>
    /// An upgrade lasts the next level's buildTime, any other research researchTime.
    /// </summary>
    public void StartCustomResearch(NodeFeatureBase feature)
    {
        var next = feature.processType == ProcessType.UPGRADING ? objectData.GetLevelData(ActualNextLevel) : null;
        StartProcess(new NodeProcess(feature.processType, next != null ? next.buildTime : researchTime, feature.energyCost),
                feature.ApplyResearch);
    }

    public void UpgradeImmediate()
    {
        var previousMaxHealth = MaxHealth;
        Level++;
        // The gained maximum is added, so damage taken stays.
        Repair(MaxHealth - previousMaxHealth);
        onLevelChanged?.Invoke(this);
        onUpgradingFinished?.Invoke(this);
    }

    private void StartProcess(NodeProcess process, Action onComplete)
    {
        CurrentProcess = process;
        onProcessComplete = onComplete;
    }

    protected virtual void Update()
    {
        if (!CurrentProcess.IsBusy) return;
        CurrentProcess.Advance(GameTime.DeltaTime, Game.Instance.energyCounter);
        if (CurrentProcess.IsComplete)
        {
            // The node is idle again before the result applies, so it can chain a new process.
            var complete = onProcessComplete;
            CurrentProcess = new NodeProcess();
            onProcessComplete = null;
            complete();
        }
    }

    public virtual void OnWorldSelect()
    {
        Game.Instance.events.objectSelected.Publish(this);
    }

    public virtual void OnWorldDeselect()
    {
        Game.Instance.events.objectDeselected.Publish(this);
    }

    public virtual void OnDragMove(Vector2 worldPosition)
    {
        transform.position = worldPosition;
    }
}

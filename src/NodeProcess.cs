using UnityEngine;

/// <summary>
/// A node's timed process (building, upgrading, research), paid in energy as it runs.
/// </summary>
public class NodeProcess
{
    private readonly float duration;
    private readonly float energyCost;
    private float elapsed;

    public NodeProcess() : this(ProcessType.NONE, 0f, 0f)
    {
    }

    public NodeProcess(ProcessType type, float duration, float energyCost)
    {
        Type = type;
        this.duration = duration;
        this.energyCost = energyCost;
    }

    public ProcessType Type { get; }
    public bool IsBusy => Type != ProcessType.NONE;
    public float Progress => duration > 0f ? Mathf.Clamp01(elapsed / duration) : IsBusy ? 1f : 0f;
    public bool IsComplete => IsBusy && elapsed >= duration;

    /// <summary>
    /// Advances by deltaTime when this frame's share of the energy cost can be spent; without
    /// energy there is no progress. A process of no duration is complete at once.
    /// </summary>
    public void Advance(float deltaTime, EnergyCounter energy)
    {
        var step = Mathf.Min(deltaTime, duration - elapsed);
        if (step > 0f && energy.TryToSpend(energyCost * step / duration))
        {
            elapsed += step;
        }
    }
}

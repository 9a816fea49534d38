using System.Collections.Generic;

/// <summary>
/// An object's own time scale: the product of the multipliers added to it (1 with none).
/// </summary>
public class LocalTimeScale
{
    private readonly List<float> multipliers = new List<float>();
    private float value = 1f;

    public void AddMultiplier(float multiplier)
    {
        multipliers.Add(multiplier);
        Recalculate();
    }

    public void RemoveMultiplier(float multiplier)
    {
        multipliers.Remove(multiplier);
        Recalculate();
    }

    private void Recalculate()
    {
        value = 1f;
        for (var i = 0; i < multipliers.Count; i++)
        {
            value *= multipliers[i];
        }
    }

    public static implicit operator float(LocalTimeScale scale)
    {
        return scale.value;
    }
}

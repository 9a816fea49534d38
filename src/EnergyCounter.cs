using System;
using UnityEngine;

/// <summary>
/// Energy that node processes spend as they run; refills at its rate up to its capacity.
/// </summary>
public class EnergyCounter : MonoBehaviour
{
    [SerializeField] private ResearchableInt capacity;
    [SerializeField] private float rate = 10f;

    public event Action<float, float> onCounterUpdated;

    public float Energy { get; private set; }

    /// <summary>Researches can raise the capacity.</summary>
    public float Capacity => capacity;

    /// <summary>All or nothing.</summary>
    public bool TryToSpend(float amount)
    {
        if (amount > Energy) return false;
        Energy -= amount;
        Notify();
        return true;
    }

    public void Refill()
    {
        Energy = Capacity;
        Notify();
    }

    private void Update()
    {
        var capacityNow = Capacity;
        if (Energy < capacityNow)
        {
            Energy = Mathf.Min(capacityNow, Energy + rate * GameTime.DeltaTime);
            Notify();
        }
    }

    private void Notify()
    {
        // Whole units are reported, since the counter shows the number as is.
        onCounterUpdated?.Invoke(Capacity, Mathf.Floor(Energy));
    }
}

using UnityEngine;

/// <summary>
/// Count bar whose lit icons can be recoloured without a new count.
/// </summary>
public class CircleGrapicCountBar : FixedObjectsCountBar
{
    private int count;

    public override void SetCount(int count)
    {
        this.count = Mathf.Clamp(count, 0, maxCount);
        base.SetCount(count);
    }

    public void SetColor(Color color)
    {
        for (int i = 0; i < count && i < spawnedObjects.Count; i++)
        {
            spawnedObjects[i].color = color;
        }
    }
}

/*
 * An icon bar with a fixed number of slots: maxCount icons are shown, the first count of them in
 * the normal color and the rest in the disabled color.
 */
using UnityEngine;
using UnityEngine.UI;

public class FixedObjectsCountBar : GraphicCountBar
{
    public int maxCount;
    public Color normalIconColor = Color.white;
    public Color disabledIconColor = Color.white;

    public void SetCount(int count, int max)
    {
        maxCount = max;
        SetCount(count);
    }

    public override void SetCount(int count)
    {
        // For example, with maxCount 5, a count of 7 becomes 5 and a count of -1 becomes 0.
        count = Mathf.Clamp(count, 0, maxCount);

        // Icons are only ever added here; when maxCount shrinks, the second loop disables the
        // extra icons instead of removing them.
        int countToSpawn = maxCount - spawnedObjects.Count;
        for (int i = 0; i < countToSpawn; i++)
        {
            Graphic icon = Instantiate(iconPrefab);
            spawnedObjects.Add(icon);
            icon.transform.SetParent(transform, false);
            icon.transform.SetAsLastSibling();
        }

        for (int i = 0; i < spawnedObjects.Count; i++)
        {
            spawnedObjects[i].color = i < count ? normalIconColor : disabledIconColor;
            spawnedObjects[i].enabled = i < maxCount;
        }
    }
}

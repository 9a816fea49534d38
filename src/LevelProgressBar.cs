/*
 * Shows a row of level icons: the first icon set whose maxLevel covers the given maximum supplies
 * maxLevel pooled icons, and the first level of them are lit. Icons from the previous call go back
 * to the pool first.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LevelProgressBar : UIPanel
{
    [SerializeField]
    private LevelIconData[] iconsData;
    [SerializeField]
    private Transform root;

    private List<LevelIcon> spawnedIcons = new List<LevelIcon>();

    public void SetValue(int level, int maxLevel)
    {
        Clear();
        for (int i = 0; i < iconsData.Length; i++)
        {
            // The first matching entry wins, so the order of iconsData matters; if no entry
            // reaches maxLevel, no icons appear.
            if (maxLevel <= iconsData[i].maxLevel)
            {
                for (int j = 0; j < maxLevel; j++)
                {
                    LevelIcon icon = PoolManager.GetFromPool(iconsData[i].iconPrefab);
                    icon.transform.SetParent(root, false);
                    // Each new icon goes first, so with level 2 of 4 the lit icons j=0 and j=1 end
                    // up at the end of the row.
                    icon.transform.SetSiblingIndex(0);
                    spawnedIcons.Add(icon);
                    icon.SetActive(j < level);
                }
                break;
            }
        }
    }

    private void Clear()
    {
        for (int i = 0; i < spawnedIcons.Count; i++)
        {
            PoolManager.PushToPool(spawnedIcons[i]);
        }
        spawnedIcons.Clear();
    }
}

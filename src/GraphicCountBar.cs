/*
 * Shows count copies of an icon prefab under this transform, creating icons only when more are
 * needed and deactivating the extras.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GraphicCountBar : MonoBehaviour
{
    [SerializeField]
    protected Graphic iconPrefab;

    protected List<Graphic> spawnedObjects = new List<Graphic>();

    public virtual void SetCount(int count)
    {
        // This is zero or negative when enough icons exist, so the loop spawns nothing; icons are
        // never destroyed.
        int countToSpawn = count - spawnedObjects.Count;
        for (int i = 0; i < countToSpawn; i++)
        {
            Graphic icon = Instantiate(iconPrefab);
            spawnedObjects.Add(icon);
            icon.transform.SetParent(transform, false);
            // New icons go first among the siblings, the opposite of FixedObjectsCountBar.
            icon.transform.SetAsFirstSibling();
        }

        for (int i = 0; i < spawnedObjects.Count; i++)
        {
            spawnedObjects[i].gameObject.SetActive(i < count);
        }
    }
}

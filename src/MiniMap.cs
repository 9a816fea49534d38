using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Marks allied and enemy objects of the map inside its area, the world centre at the area's centre.
/// </summary>
public class MiniMap : MonoBehaviour
{
    [SerializeField]
    private RectTransform area;
    [SerializeField]
    private Graphic allyMarker, enemyMarker;
    [SerializeField]
    private float worldRadius = 50f;

    private readonly List<Graphic> allies = new List<Graphic>();
    private readonly List<Graphic> enemies = new List<Graphic>();

    private void LateUpdate()
    {
        float scale = area.rect.width / 2f / worldRadius;
        Place(Game.Instance.map.AlliesObjects, allies, allyMarker, scale);
        Place(Game.Instance.map.EnemiesObjects, enemies, enemyMarker, scale);
    }

    private void Place(List<SpaceObjectBehaviour> objects, List<Graphic> markers, Graphic prefab, float scale)
    {
        while (markers.Count < objects.Count)
        {
            markers.Add(Instantiate(prefab, area));
        }
        for (int i = 0; i < markers.Count; i++)
        {
            bool used = i < objects.Count;
            if (markers[i].gameObject.activeSelf != used)
            {
                markers[i].gameObject.SetActive(used);
            }
            if (used)
            {
                Vector2 offset = (Vector2)objects[i].transform.position * scale;
                markers[i].transform.position = area.position + (Vector3)offset;
            }
        }
    }
}

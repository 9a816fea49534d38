/*
 * Contract for world objects that follow a drag in world coordinates.
 */
using UnityEngine;

public interface IDraggableWorldObject
{
    void OnDragMove(Vector2 worldPosition);
}

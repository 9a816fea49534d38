using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Clicks and scrolls on the world (not on the UI): selecting objects, dropping a dragged node,
/// zooming. Clicks are ignored while a dialog blocks the controls.
/// </summary>
public class WorldInputsManager : MonoSingletone<WorldInputsManager>, IPointerClickHandler, IScrollHandler
{
    private const float SELECT_SQR_DISTANCE = 1f;

    private NodeBehaviour draggedNode;
    private SpaceObjectBehaviour selected;

    public event Action<bool> onDraggingControlsEnabled;
    public event Action onWorldClick;

    public bool IsDragging => draggedNode != null;

    /// <summary>
    /// The next world click drops the node there.
    /// </summary>
    public void EnableObjectDraggingControls(NodeBehaviour node)
    {
        draggedNode = node;
        onDraggingControlsEnabled?.Invoke(true);
        Game.Instance.events.dragBegin.Publish(node);
    }

    public void DisableObjectDraggingControls()
    {
        if (ReferenceEquals(draggedNode, null)) return;
        draggedNode = null;
        onDraggingControlsEnabled?.Invoke(false);
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (UIController.Instance != null && UIController.Instance.dialogScreen.IsBlockControls) return;

        Vector2 point = eventData.pointerCurrentRaycast.worldPosition;
        if (IsDragging)
        {
            var node = draggedNode;
            node.OnDragMove(point);
            DisableObjectDraggingControls();
            Game.Instance.events.dragFinish.Publish(node);
            return;
        }

        var target = FindSelectable(point);
        if (selected != null && selected != target)
        {
            ((ISelectableWorldObject)selected).OnWorldDeselect();
        }
        selected = target;

        if (target != null) ((ISelectableWorldObject)target).OnWorldSelect();
        else onWorldClick?.Invoke();
    }

    public void OnScroll(PointerEventData eventData)
    {
        Game.Instance.camControls.ZoomBy(eventData.scrollDelta.y);
    }

    /// <summary>
    /// The nearest selectable object on the map whose area holds the point (or within one unit
    /// of it when it has no area).
    /// </summary>
    private SpaceObjectBehaviour FindSelectable(Vector2 point)
    {
        var map = Game.Instance.map;
        SpaceObjectBehaviour found = null;
        var bestSqr = float.MaxValue;
        foreach (var list in new List<SpaceObjectBehaviour>[] { map.AlliesObjects, map.EnemiesObjects, map.NeutralObjects })
        {
            for (var i = 0; i < list.Count; i++)
            {
                var obj = list[i];
                if (!(obj is ISelectableWorldObject) || obj.IsDestroyed) continue;
                var sqr = point.SqrDistance(obj.transform.position);
                var hit = obj.Area != null ? obj.Area.Distance(point) <= 0f : sqr <= SELECT_SQR_DISTANCE;
                if (hit && sqr < bestSqr)
                {
                    bestSqr = sqr;
                    found = obj;
                }
            }
        }

        return found;
    }
}

using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Camera zoom factor (1 = the camera's base size); locked while any owner (e.g. a modal panel)
/// holds it.
/// </summary>
public class CameraControls : MonoBehaviour
{
    [SerializeField] private float zoom = 1f;
    [SerializeField] private float minZoom = 0.5f;
    [SerializeField] private float maxZoom = 2f;
    [SerializeField] private float zoomStep = 0.1f;

    private readonly HashSet<object> lockOwners = new HashSet<object>(ReferenceEqualityComparer.Instance);

    public event Action onZoomChanged;

    public bool IsLocked => lockOwners.Count > 0;

    public float Zoom => zoom;

    public void Lock(object owner)
    {
        lockOwners.Add(owner);
    }

    public void Unlock(object owner)
    {
        lockOwners.Remove(owner);
    }

    /// <summary>Scrolling up zooms in.</summary>
    public void ZoomBy(float scrollDelta)
    {
        if (IsLocked) return;
        var newZoom = Mathf.Clamp(zoom - scrollDelta * zoomStep, minZoom, maxZoom);
        if (newZoom == zoom) return;
        zoom = newZoom;
        onZoomChanged?.Invoke();
    }
}

/*
 * Scales this transform uniformly with the camera zoom, e.g. baseScale 1 at zoom 2 gives scale 2;
 * it rescales on enable and on each zoom change.
 */
using UnityEngine;

public class UIMobileZoomTransformScaler : MonoBehaviour
{
    [SerializeField]
    private CameraControls camera;
    [SerializeField]
    protected float baseScale = 1;

    private void OnEnable()
    {
        camera.onZoomChanged += Rescale;
        Rescale();
    }

    private void OnDisable()
    {
        camera.onZoomChanged -= Rescale;
    }

    private void Rescale()
    {
        transform.localScale = Vector3.one * (baseScale * camera.Zoom);
    }
}

/*
 * A scaler that switches a component instead of resizing: Rescale sets enabled to activate, and
 * ResetScale sets the opposite.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScaledUIActivator : UIScalerBase
{
    [SerializeField]
    private MonoBehaviour componentToActivate;

    [SerializeField]
    private bool activate;

    public override void Rescale()
    {
        componentToActivate.enabled = activate;
    }

    public override void ResetScale()
    {
        componentToActivate.enabled = !activate;
    }
}

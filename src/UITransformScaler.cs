/*
 * Sets a uniform X and Y scale on Rescale and restores unit scale on ResetScale, keeping Z at 1;
 * it also runs in edit mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class UITransformScaler : UIScalerBase
{
    [SerializeField]
    protected float scale = 1;

    public override void Rescale()
    {
        transform.localScale = new Vector3(scale, scale, 1);
    }

    public override void ResetScale()
    {
        transform.localScale = Vector3.one;
    }
}

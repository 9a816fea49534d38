/*
 * Passes bar values to a UVBar and calls AlignToTarget in LateUpdate, after every Update of the
 * frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthBar : AbstractObjectBar
{
    [SerializeField]
    private UVBar bar;

    public override void UpdateBar(float val)
    {
        bar.SetProgress(val);
    }

    private void LateUpdate()
    {
        AlignToTarget();
    }
}

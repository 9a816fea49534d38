/// <summary>
/// Shown at the dragged node (with its range circles) until it is dropped.
/// </summary>
public class ObjectDragUI : UIWorldInfoPanel
{
    private void LateUpdate()
    {
        Redraw();
    }

    /// <summary>
    /// Destroys the dragged node, and only while one is dragged.
    /// </summary>
    public override void Cancel()
    {
        if (spaceObj != null)
        {
            base.Cancel();
        }
    }
}

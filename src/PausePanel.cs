public class PausePanel : UIPanel
{
    /// <summary>
    /// Called from UI. Hiding releases the pause this panel holds while shown.
    /// </summary>
    public void UnPause()
    {
        Hide();
    }
}

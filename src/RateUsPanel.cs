public class RateUsPanel : UIPanel
{
    private RateGameAction action;

    public void Show(RateGameAction action)
    {
        this.action = action;
        Show();
    }

    /// <summary>
    /// Called from UI.
    /// </summary>
    public void Rate()
    {
        action.Rate();
        Hide();
    }

    /// <summary>
    /// Called from UI.
    /// </summary>
    public void Close()
    {
        Hide();
    }
}

/// <summary>
/// Covers the screen from the start of a mission loading until a screen of the game shows.
/// </summary>
public class MissionLoadingPanel : UIPanel
{
    private void Update()
    {
        UIController ui = UIController.Instance;
        if (ui.gameUIScreen.gameObject.activeSelf || ui.mainMenuScreen.gameObject.activeSelf)
        {
            Hide();
        }
    }
}

/// <summary>
/// Root of the main scene: the managers every script reaches through Game.Instance.
/// </summary>
public class Game : MonoSingletone<Game>
{
    public Map map;
    public MissionsManager missions;
    public ResearchesManager researches;
    public PlayerResources resources = new PlayerResources();
    public GameEvents events = new GameEvents();
    public DialogsManager dialogs;
    public EnergyCounter energyCounter;
    public CameraControls camControls;
}

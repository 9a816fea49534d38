public class GameEvents
{
    public GameEvent<SpaceObjectBehaviour> objectSelected = new GameEvent<SpaceObjectBehaviour>();
    public GameEvent<SpaceObjectBehaviour> objectDeselected = new GameEvent<SpaceObjectBehaviour>();
    public GameEvent<NodeBehaviour> dragBegin = new GameEvent<NodeBehaviour>();
    public GameEvent<NodeBehaviour> dragFinish = new GameEvent<NodeBehaviour>();
    public GameEvent onWaveStart = new GameEvent();
    /// <summary>Seconds left before the wave; negative when the countdown is over.</summary>
    public GameEvent<float> onWaveTimer = new GameEvent<float>();
}

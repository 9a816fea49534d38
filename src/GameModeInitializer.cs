/// <summary>
/// Static holder of the mode, changed only through InitGameMode; it starts as CAMPAIGN, the enum's
/// first member.
/// </summary>
public static class GameModeInitializer
{
    public static GameMode Mode { get; private set; }

    public static void InitGameMode(GameMode mode)
    {
        Mode = mode;
    }
}

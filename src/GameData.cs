/// <summary>
/// The data that the main scene's inspector holds: missions in campaign order, the survival and
/// training missions, the research tree and what the full-version check locks.
/// </summary>
public static class GameData
{
    /// <summary>
    /// Name key of the one survival mission; GameStart registers a scene under it like any other
    /// mission key.
    /// </summary>
    public const string SURVIVAL_KEY = "SURVIVAL";
    public const string END_VIDEO = "ending.mp4";

    /// <summary>
    /// Keys and types here are handed to FullGameLocker's lists when the main scene is built.
    /// </summary>
    public static readonly string[] LockedMissions = { "MISSION_3" };
    public static readonly ResearchType[] LockedResearches = { ResearchType.EMP_MISSILES };

    /// <summary>
    /// Each call builds new arrays and objects, so changes made by one caller never reach another's
    /// copy. Mission 2 plays the end video and recommends WEAPON_UPGRADE, and mission 3 is the one
    /// listed in LockedMissions.
    /// </summary>
    public static MissionData[] Campaign()
    {
        return new[]
        {
            Mission("MISSION_1", 2, Waves(Wave(20, 2, "laser"), Wave(20, 3, "laser", "kamikaze")),
                    new DialogData { lines = new[] { "DIALOG_1_1", "DIALOG_1_2", "DIALOG_1_3" } }),
            Mission("MISSION_2", 3, Waves(Wave(25, 3, "laser", "impulse"), Wave(25, 4, "missile", "heavy"), Wave(20, 5, "heavy", "mlrs", "kamikaze")),
                    null, END_VIDEO, ResearchType.WEAPON_UPGRADE),
            Mission("MISSION_3", 4, Waves(Wave(25, 4, "laser", "mlrs"), Wave(30, 4, "heavy", "kamikaze", "missile")), null),
        };
    }

    public static MissionData[] Survival()
    {
        var survival = Mission(SURVIVAL_KEY, 0, Waves(Wave(20, 2, "laser"), Wave(20, 3, "laser", "kamikaze", "missile")), null);
        // Endless waves are set after Mission, which has no parameter for them.
        survival.endlessWaves = true;
        return new[] { survival };
    }

    public static MissionData[] Training()
    {
        return new[] { Mission("TRAINING_1", 0, Waves(Wave(30, 1, "laser")), new DialogData { lines = new[] { "TRAINING_1_HINT" } }) };
    }

    /// <summary>
    /// GameStart finds each dependency's button with First among the buttons already built, so a
    /// research must come after those it depends on, and a shown research cannot depend on a hidden
    /// one. HIDDEN_BONUS sets no cost, so its cost stays 0.
    /// </summary>
    public static ResearchData[] Researches()
    {
        return new[]
        {
            Research(ResearchType.MINER_UPGRADE, 1),
            Research(ResearchType.WEAPON_UPGRADE, 2, ResearchType.MINER_UPGRADE),
            Research(ResearchType.REPAIR_DRONE, 1),
            Research(ResearchType.ENERGY_CAPACITY, 2, ResearchType.REPAIR_DRONE),
            Research(ResearchType.EMP_MISSILES, 3, ResearchType.WEAPON_UPGRADE),
            new ResearchData { type = ResearchType.HIDDEN_BONUS, isHidden = true, descriptionKey = "HIDDEN_BONUS_DESC", dependencies = new ResearchType[0] },
        };
    }

    /// <summary>
    /// The description key is the name key plus "_DESC", e.g. "MISSION_1_DESC"; without recommended
    /// researches the array is empty, not null.
    /// </summary>
    private static MissionData Mission(string key, int reward, WaveData[] waves, DialogData dialog,
            string endVideo = null, params ResearchType[] recommended)
    {
        return new MissionData
        {
            nameKey = key, descriptionKey = key + "_DESC", maxReward = reward, waves = waves, dialog = dialog,
            endVideo = endVideo, recommendedResearches = recommended,
        };
    }

    private static WaveData[] Waves(params WaveData[] waves) => waves;

    /// <summary>
    /// A wave's delay, ship count and the prefab names its ships are drawn from.
    /// </summary>
    private static WaveData Wave(float delay, int ships, params string[] prefabs) =>
            new WaveData { delay = delay, ships = ships, shipPrefabs = prefabs };

    /// <summary>
    /// The description key uses the enum member's name, e.g. "MINER_UPGRADE_DESC".
    /// </summary>
    private static ResearchData Research(ResearchType type, int cost, params ResearchType[] dependencies) =>
            new ResearchData { type = type, researchPointsCost = cost, dependencies = dependencies, descriptionKey = type + "_DESC" };
}

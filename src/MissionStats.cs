using System.Globalization;

/// <summary>
/// Counters of the running mission, reset by the mission when it starts.
/// </summary>
public class MissionStats : MonoSingletone<MissionStats>
{
    private const int ENEMY_SCORE = 100, NODE_BUILT_SCORE = 50, NODE_LOST_SCORE = 100, TIME_BONUS_SECONDS = 1800;

    private float startTime;

    public float Time => GameTime.Time - startTime;
    public int MineralsGathered { get; private set; }
    public int MineralsSpent { get; private set; }
    public int NodesBuilded { get; private set; }
    public int NodesDestoyed { get; private set; }
    public int EnemiesDestoyed { get; private set; }

    /// <summary>
    /// Kills, income and building count up, lost nodes count down; a quicker end adds a bonus.
    /// </summary>
    public int Score => System.Math.Max(0, EnemiesDestoyed * ENEMY_SCORE + MineralsGathered + NodesBuilded * NODE_BUILT_SCORE
        - NodesDestoyed * NODE_LOST_SCORE + System.Math.Max(0, TIME_BONUS_SECONDS - (int)Time));

    /// <summary>
    /// Thousands grouped with spaces: 12345 -> "12 345".
    /// </summary>
    public static string FormatScore(int score)
    {
        return score.ToString("#,0", CultureInfo.InvariantCulture).Replace(',', ' ');
    }

    // Subscribed in Start, once the Game object's managers are set up; they live as long as this.
    private void Start()
    {
        Game.Instance.resources.onAddNew += (type, count) => { if (type == ResourceType.MINERAL) MineralsGathered += count; };
        Game.Instance.resources.onSpent += (type, count) => { if (type == ResourceType.MINERAL) MineralsSpent += count; };
        Game.Instance.map.onAllyRemoved += obj => { if (obj is NodeBehaviour && IsKilled(obj)) NodesDestoyed++; };
        Game.Instance.map.onEnemyRemoved += obj => { if (obj is BaseSpaceshipBehaviour && IsKilled(obj)) EnemiesDestoyed++; };
    }

    // Attack ships leave the map before they are marked destroyed, so no health left counts too.
    private static bool IsKilled(SpaceObjectBehaviour obj)
    {
        return obj.IsDestroyed || obj.Health <= 0;
    }

    /// <summary>
    /// Called by the buy menu when a node is bought.
    /// </summary>
    public void NodeBuilt()
    {
        NodesBuilded++;
    }

    public void Reset()
    {
        startTime = GameTime.Time;
        MineralsGathered = MineralsSpent = NodesBuilded = NodesDestoyed = EnemiesDestoyed = 0;
    }
}

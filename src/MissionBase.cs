using System;
using System.Collections;
using UnityEngine;
using Random = UnityEngine.Random;

/// <summary>
/// Runs a loaded mission: its dialog, the enemy waves and the end. It fails when no allied node is
/// left and succeeds when the waves are over and no enemy ship is left (never in survival, where
/// the last wave repeats forever).
/// </summary>
public class MissionBase : MonoBehaviour
{
    [SerializeField] private float spawnRadius = 20f;
    [SerializeField] private int startMinerals = 100;

    /// <summary>Set by the mission scene: creates an enemy ship from a prefab name at a position.</summary>
    public Func<string, Vector2, SpaceObjectBehaviour> spawnEnemy;

    private bool isRunning;
    private bool wavesOver;

    public MissionData Data { get; private set; }

    public void StartMission(MissionData data)
    {
        Data = data;
        wavesOver = false;
        isRunning = true;

        GameTime.Reset();
        MissionStats.Instance.Reset();
        Game.Instance.resources.Set(ResourceType.MINERAL, startMinerals);
        Game.Instance.energyCounter.Refill();

        Game.Instance.map.onAllyRemoved += OnAllyRemoved;
        Game.Instance.map.onEnemyRemoved += OnEnemyRemoved;

        if (data.dialog != null)
        {
            Game.Instance.dialogs.StartDialog(data.dialog);
        }
        StartCoroutine(WavesRoutine());
    }

    private IEnumerator WavesRoutine()
    {
        // One frame lets the scene and the missions manager settle before anything can end it.
        yield return null;

        var waves = Data.waves;
        for (var i = 0; i < waves.Length || Data.endlessWaves && waves.Length > 0; i++)
        {
            var wave = waves[Mathf.Min(i, waves.Length - 1)];
            Game.Instance.events.onWaveStart.Publish();
            for (var left = wave.delay; left > 0f; left -= 1f)
            {
                Game.Instance.events.onWaveTimer.Publish(left);
                yield return new WaitForGameSeconds(Mathf.Min(1f, left));
            }
            Game.Instance.events.onWaveTimer.Publish(-1f);

            for (var s = 0; s < wave.ships; s++)
            {
                SpawnEnemy(wave.shipPrefabs[s % wave.shipPrefabs.Length]);
            }
        }

        wavesOver = true;
        CheckSuccess();
    }

    private void SpawnEnemy(string prefabName)
    {
        var angle = Random.Range(0f, 2f * Mathf.PI);
        spawnEnemy(prefabName, (Vector2)Game.Instance.map.transform.position +
                               new Vector2(Mathf.Cos(angle), Mathf.Sin(angle)) * spawnRadius);
    }

    private void OnAllyRemoved(SpaceObjectBehaviour obj)
    {
        if (obj is NodeBehaviour && !Game.Instance.map.NodeStructures.Exists(n => n.allegiance == Allegiance.ALLY))
        {
            Complete(false);
        }
    }

    private void OnEnemyRemoved(SpaceObjectBehaviour obj)
    {
        CheckSuccess();
    }

    private void CheckSuccess()
    {
        if (wavesOver && !Data.endlessWaves &&
                !Game.Instance.map.EnemiesObjects.Exists(e => e is BaseSpaceshipBehaviour))
        {
            Complete(true);
        }
    }

    /// <summary>
    /// Reports once, and only while this is the current mission (not while it is unloading). The
    /// world stays paused while the end is shown; the missions manager releases it on unload.
    /// </summary>
    private void Complete(bool success)
    {
        if (!isRunning || Game.Instance.missions.CurrentMission != this) return;
        Stop();
        GameTime.Pause(this);
        Game.Instance.missions.CompleteCurrentMission(success);
    }

    private void Stop()
    {
        isRunning = false;
        StopAllCoroutines();
        if (Game.Instance != null)
        {
            Game.Instance.map.onAllyRemoved -= OnAllyRemoved;
            Game.Instance.map.onEnemyRemoved -= OnEnemyRemoved;
        }
    }

    private void OnDisable()
    {
        Stop();
    }
}

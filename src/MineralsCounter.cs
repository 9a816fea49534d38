/*
 * Fills a progress bar with the share of miners on the map that are currently mining. Miners
 * already on the map are watched at once. Newly added ones are watched only after
 * onBuildingFinished fires, when WatchForMiner swaps that handler for the start and stop mining
 * events. Each of these events, and any node removal, triggers a full recount.
 */
using UnityEngine;

public class MineralsCounter : ResourceCounter
{
    [SerializeField]
    private UIProgressBar progressBar;

    protected override void OnEnable()
    {
        base.OnEnable();

        MonoSingletone<Game>.Instance.map.onNodeBehaviourAdded += SubscribeMiner;
        MonoSingletone<Game>.Instance.map.onNodeBehaviourRemoved += UnsubscribeMiner;

        for (int i = 0; i < MonoSingletone<Game>.Instance.map.NodeStructures.Count; i++)
        {
            WatchForMiner(MonoSingletone<Game>.Instance.map.NodeStructures[i]);
        }
    }

    protected override void OnDisable()
    {
        base.OnDisable();

        if(MonoSingletone<Game>.Instance != null)
        {
            MonoSingletone<Game>.Instance.map.onNodeBehaviourAdded -= SubscribeMiner;
            MonoSingletone<Game>.Instance.map.onNodeBehaviourRemoved -= UnsubscribeMiner;

            // OnEnable watches these structures again.
            for (int i = 0; i < MonoSingletone<Game>.Instance.map.NodeStructures.Count; i++)
            {
                UnsubscribeMiner(MonoSingletone<Game>.Instance.map.NodeStructures[i]);
            }
        }
    }

    private void SubscribeMiner(NodeBehaviour node)
    {
        Miner miner = node as Miner;
        if(miner != null)
        {
            miner.onBuildingFinished += WatchForMiner;
        }
    }

    private void WatchForMiner(NodeBehaviour node)
    {
        Miner miner = node as Miner;
        if (miner != null)
        {
            // Dropping the building handler keeps a miner from being watched twice; removing a
            // handler that was never added has no effect.
            miner.onBuildingFinished -= WatchForMiner;

            miner.onStartMining += UpdateMinersCounter;
            miner.onStopMining += UpdateMinersCounter;

            UpdateMinersCounter();
        }
    }

    private void UnsubscribeMiner(NodeBehaviour node)
    {
        Miner miner = node as Miner;
        if(miner != null)
        {
            miner.onStartMining -= UpdateMinersCounter;
            miner.onStopMining -= UpdateMinersCounter;
        }

        // Recounts for every removed node, miner or not.
        UpdateMinersCounter(); // Unsubscribing means that miner was destroyed
    }

    private void UpdateMinersCounter()
    {
        uint totalMiners = 0;
        uint miningMiners = 0;

        for (int i = 0; i < MonoSingletone<Game>.Instance.map.NodeStructures.Count; i++)
        {
            Miner miner = MonoSingletone<Game>.Instance.map.NodeStructures[i] as Miner;
            if(miner != null)
            {
                totalMiners++;
                if(miner.IsMining) miningMiners++;
            }
        }

        // Every Miner in NodeStructures counts toward the total. 4 miners with 3 mining gives
        // 0.75, and no miners gives 0 rather than a division by zero.
        progressBar.SetProgress(totalMiners > 0 ? (float)miningMiners / (float)totalMiners : 0f);
    }
}

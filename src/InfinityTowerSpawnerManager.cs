/*
 * Sequences enemy waves: a whole batch of wave data is queued at once, each dequeued wave
 * activates its spawners after a configured delay, and kill callbacks count spawners down to
 * report wave and batch clears. Past the last authored batch, the final repeatLastXBatches batches
 * cycle endlessly, and PrepareNextBatch and GetCurrentBatch share the same index mapping.
 * currBatch counts batches prepared so far and currWave counts waves started.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using Entitas.Unity;
using Sigtrap.Relays;
using UnityEngine;

public class InfinityTowerSpawnerManager : MonoBehaviour
{
    public List<InfinityTowerWaveBatch> allBatches = new List<InfinityTowerWaveBatch>();
    public Queue<InfinityTowerWaveData> queuedWaves = new Queue<InfinityTowerWaveData>();
    [NonSerialized] private InfinityTowerWaveData currentWaveData;

    /// <summary>
    /// The looping index arithmetic takes a modulo by this value, so it must be at least 1 and no
    /// larger than the batch count.
    /// </summary>
    public int repeatLastXBatches = 2;
    public int currBatch;
    public int currWave;

    public bool currBatchCleared;

    /// <summary>
    /// Both counters start at the wave's spawner count: this one falls on OnAllKilled and drives
    /// the clear callback, and clearedSpawnerCounter falls on OnWaveClear and backs
    /// waveFullyCleared.
    /// </summary>
    private int activeSpawnerCounter;
    private int clearedSpawnerCounter;
    public bool waveFullyCleared => clearedSpawnerCounter == 0;

    public Relay<int> onBatchComplete = new Relay<int>();

    /// <summary>
    /// Builds a batch's wave-range label by summing earlier batches' counts; with batches of 3, 4
    /// and 5 waves and two repeating, index 1 gives "4 - 7 (Loops endlessly)".
    /// </summary>
    private void OnDrawListElement(int index)
    {
        int batchStartNum = 1;
        for (int i = index - 1; i >= 0; i--)
        {
            batchStartNum += allBatches[i].GetWaveCount();
        }

        var batch = allBatches[index];
        int batchEndNum = batchStartNum + batch.GetWaveCount() - 1;
        
        batch.waveNumberLabel = $"{batchStartNum}";
        if (batchEndNum > batchStartNum)
        {
            batch.waveNumberLabel += $" - {batchEndNum}";
        }

        if (index >= allBatches.Count - repeatLastXBatches)
        {
            batch.waveNumberLabel += " (Loops endlessly)";
        }
    }

    public void PrepareNextWave(Action<InfinityTowerWaveClearData> onWaveClearCallback = null)
    {
        // Refills the queue only when it is empty; if the next batch enqueues nothing, the Dequeue
        // below throws.
        if (queuedWaves.Count < 1)
        {
            PrepareNextBatch();
        }

        currWave++;

        // Snapshots the batch number so onBatchComplete reports the batch this wave came from.
        var batchNum = currBatch;
        
        currentWaveData = queuedWaves.Dequeue();
        activeSpawnerCounter = currentWaveData.spawners.Count;
        clearedSpawnerCounter = currentWaveData.spawners.Count;

        var itConfig = AddressableSingletonScriptableObject<GameConfig>.Instance.infinityTowerConfig;
        foreach (var data in currentWaveData.spawners)
        {
            var spawnerEntity = data.spawner.gameObject.GetEntityLink().entity as WorldEntity;
            spawnerEntity.unitSpawner.spawner.SetSpawnerLevel(GameplayHelper.GetInfinityTowerEnemyLevel(currWave));

            VFXFactory.CreateVFX(itConfig.enemySpawnVfx.name, data.spawner.transform.position);
            
            // PrependInterval delays activation by the configured seconds; the null check drops
            // the activation if this manager was destroyed during the wait.
            DOTween.Sequence()
                .AppendCallback(() =>
                {
                    if (this == null || gameObject == null)
                    {
                        return;
                    }
                    
                    spawnerEntity.isActivateSpawner = true;
                    // AddOnce means each spawner reports at most once per wave.
                    spawnerEntity.spawnerCallback.OnAllKilled.AddOnce(() =>
                    {
                        activeSpawnerCounter--;
                        if (activeSpawnerCounter <= 0)
                        {
                            // These flags read the queue left after this wave; in a three-wave
                            // batch, wave one leaves 2 queued (neither flag), wave two leaves 1
                            // (final only), and wave three leaves 0 (both).
                            var batchClear = queuedWaves.Count == 0;
                            var finalRitualWave = queuedWaves.Count <= 1;
                            if (batchClear)
                            {
                                currBatchCleared = true;
                                
                                onBatchComplete.Dispatch(batchNum);
                            }
                            onWaveClearCallback?.Invoke(new InfinityTowerWaveClearData(finalRitualWave, batchClear, currWave, currBatch));
                        }
                    });
                    spawnerEntity.spawnerCallback.OnWaveClear.AddOnce(() =>
                    {
                        clearedSpawnerCounter--;
                    });
                })
                .PrependInterval(itConfig.enemyWaveSpawnDelaySeconds);
        }
    }

    /// <summary>
    /// Maps currBatch onto a batch index; with 5 batches and 2 repeating, currBatch 5 gives
    /// (5-3)%2=0, so index 3, then 6 gives index 4 and 7 gives index 3 again.
    /// </summary>
    private void PrepareNextBatch()
    {
        if (allBatches.Count < 1)
        {
            Debug.LogError("No waves or wave batches found for the Infinity tower, next wave cannot be prepared!");
            return;
        }
        var batchIndex = currBatch;
        if (currBatch >= allBatches.Count)
        {
            var nextBatchIndex = (currBatch - (allBatches.Count - repeatLastXBatches)) % repeatLastXBatches;
            batchIndex = (allBatches.Count - repeatLastXBatches) + nextBatchIndex;
        }

        allBatches[batchIndex].PrepareWaves(ref queuedWaves);
        currBatch++;
        currBatchCleared = false;
        
        Debug.Log($"Preparing batch number {currBatch}, is batch index {batchIndex}");
    }

    /// <summary>
    /// Drops the next queued wave without spawning it; this throws if the queue is empty.
    /// </summary>
    public void WaveClear()
    {
        queuedWaves.Dequeue();
    }

    /// <summary>
    /// Returns the batch prepared last (currBatch - 1) using the same looping map; before any batch
    /// is prepared, the index is -1 and the lookup throws.
    /// </summary>
    public InfinityTowerWaveBatch GetCurrentBatch()
    {
        int batchToGet = currBatch - 1;
        int batchIndex = batchToGet;
        if (batchToGet >= allBatches.Count)
        {
            int repeatUpBatchIndex = (batchToGet - (allBatches.Count - repeatLastXBatches)) % repeatLastXBatches;
            batchIndex = (allBatches.Count - repeatLastXBatches) + repeatUpBatchIndex;
        }

        var actualBatch = allBatches[batchIndex];

        return actualBatch;
    }
}

/*
 * Holds the tower's data types: a result passed to wave-clear callbacks, serialized batch and wave
 * definitions that draw waves at random, and a keyed generic aggregate whose subclasses decide how
 * modifier values add and remove. TransferrableInfo lets a batch's settings, apart from its name
 * and waves, be copied out and written back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Debug = UnityEngine.Debug;
using Object = UnityEngine.Object;

public class InfinityTowerWaveClearData
{
    /// <summary>
    /// Set by the spawner manager when at most one wave remains queued, so the second-to-last wave
    /// of a batch also reports true.
    /// </summary>
    public bool isFinalWaveOfBatch;
    public bool batchCleared;
    public int waveNum;
    public int batchNum;

    public InfinityTowerWaveClearData(bool isFinalWaveOfBatch, bool batchCleared, int waveNum, int batchNum)
    {
        this.isFinalWaveOfBatch = isFinalWaveOfBatch;
        this.batchCleared = batchCleared;
        this.waveNum = waveNum;
        this.batchNum = batchNum;
    }
}

[Serializable]
public class InfinityTowerWaveBatch
{
    /// <summary>
    /// A snapshot of a batch's settings without its name or waves; GetTransferrableInfo and
    /// SalvageFromTransferrableInfo round-trip it.
    /// </summary>
    public class TransferrableInfo
    {
        public bool noPause;
        public bool overrideWaveCount;
        public int manualWaveCount;
        public bool overrideRewardChestType;
        public EventRewardDataInstance batchReward;
        public ChestData.ChestType rewardChestType;
        
        public TransferrableInfo(bool noPause, bool overrideWaveCount, int manualWaveCount, bool overrideRewardChestType, EventRewardDataInstance batchReward, ChestData.ChestType rewardChestType)
        {
            this.noPause = noPause;
            this.overrideWaveCount = overrideWaveCount;
            this.manualWaveCount = manualWaveCount;
            this.overrideRewardChestType = overrideRewardChestType;
            this.batchReward = batchReward;
            this.rewardChestType = rewardChestType;
        }
    }
    public string batchName;
    public List<InfinityTowerWaveData> allWaves = new List<InfinityTowerWaveData>();
    [NonSerialized]
    public string waveNumberLabel;   // Displayed label that shows the range of waves for this batch

    [Tooltip("If checked, will be marked as a non-pause batch, and will not pause after this wave. As such, no reward will be given as well. (Handled by the FSM)")]
    public bool noPause;
    
    public bool overrideWaveCount;
    [SerializeField] private int manualWaveCount;
    /// <summary>
    /// Counts the authored waves and reads as 0 when the list is null.
    /// </summary>
    private int waveCount => allWaves != null ? allWaves.Count : 0;

    public EventRewardDataInstance batchReward;
    public bool overrideRewardChestType;

    [SerializeField] private ChestData.ChestType rewardChestType;
    /// <summary>
    /// Rewards default to Normal unless the override flag is set.
    /// </summary>
    public ChestData.ChestType RewardChestType => !overrideRewardChestType ? ChestData.ChestType.Normal : rewardChestType;

    public int GetWaveCount()
    {
        // A manual count may be larger or smaller than the authored list; PrepareWaves handles
        // both.
        return overrideWaveCount ? manualWaveCount : waveCount;
    }

    /// <summary>
    /// Draws waves without replacement: it picks a random index within the unused prefix, swaps the
    /// pick to the prefix's end and shrinks the prefix. When all waves are used, it restarts over
    /// the whole list, so 3 authored waves with a manual count of 5 give 3 distinct waves and then
    /// 2 more. The swaps reorder allWaves in place.
    /// </summary>
    public void PrepareWaves(ref Queue<InfinityTowerWaveData> queue)
    {
        // With no authored waves, nothing is queued even when a manual count is set.
        if (allWaves.Count < 1)
        {
            return;
        }

        var numWaves = GetWaveCount();
        var spawnerCount = allWaves.Count;
        while (numWaves > 0)
        {
            // The integer overload of Random.Range excludes the maximum, so only unused slots are
            // chosen.
            int waveIdx = UnityEngine.Random.Range(0, spawnerCount);
            var data = allWaves[waveIdx];
            queue.Enqueue(data);
            
            // Swap for unqueued swaps
            allWaves[waveIdx] = allWaves[spawnerCount - 1];
            allWaves[spawnerCount - 1] = data;
            
            numWaves--;
            spawnerCount--;
            // Once the unused prefix is empty, it is reset to the full list for the next pass.
            if (spawnerCount < 1) spawnerCount = allWaves.Count;
        }
    }

    public TransferrableInfo GetTransferrableInfo()
    {
        return new TransferrableInfo(noPause, overrideWaveCount, manualWaveCount, overrideRewardChestType, batchReward, rewardChestType);
    }

    /// <summary>
    /// Overwrites every transferable setting from the snapshot, leaving batchName and allWaves
    /// unchanged.
    /// </summary>
    public void SalvageFromTransferrableInfo(TransferrableInfo info)
    {
        noPause = info.noPause;
        overrideWaveCount = info.overrideWaveCount;
        manualWaveCount = info.manualWaveCount;
        overrideRewardChestType = info.overrideRewardChestType;
        batchReward = info.batchReward;
        rewardChestType = info.rewardChestType;
    }
}

[Serializable]
public class InfinityTowerWaveData
{
    public string waveName;
    public List<InfinityTowerWaveSpawnerData> spawners = new List<InfinityTowerWaveSpawnerData>();
}

[Serializable]
public class InfinityTowerWaveSpawnerData
{
    public UnitSpawner spawner;
    public InfinityTowerWaveSpawnerData(UnitSpawner spawner)
    {
        this.spawner = spawner;
    }
}

/// <summary>
/// Missing keys read as default(TValue), such as 0 for numbers, through both the indexer and
/// GetModifier. The indexer setter overwrites a value directly, while Combine passes each of the
/// other aggregate's entries through AddModifier, so the subclass decides how values merge.
/// </summary>
[Serializable]
public abstract class ModifierAggregate<TModifier, TValue> where TValue : struct
{
    protected Dictionary<TModifier, TValue> dictionary = new Dictionary<TModifier, TValue>();

    public TValue this[TModifier modifierType]
    {
        get
        {
            if (!dictionary.ContainsKey(modifierType))
            {
                return default;
            }

            return dictionary[modifierType];
        }
        set
        {
            dictionary[modifierType] = value;
        }
    }

    public TValue GetModifier(TModifier modifierType)
    {
        if (!dictionary.TryGetValue(modifierType, out TValue value))
        {
            return default;
        }

        return value;
    }

    public abstract void AddModifier(TModifier modifier, TValue value);
    public abstract void RemoveModifier(TModifier modifier, TValue value);

    public virtual void Combine(ModifierAggregate<TModifier, TValue> other)
    {
        foreach (var kvPair in other.dictionary)
        {
            AddModifier(kvPair.Key, kvPair.Value);
        }
    }
}

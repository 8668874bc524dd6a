/*
 * Generates and reads a table from level to experience. GenerateExpTable fills levels 1 to
 * maxLevel - 1 from a running value that grows by a per-level increment, which overrides can reset
 * or change.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class ExpTableGeneratorInfo
{
    public int baseValue;
    public int incrementPerLevel;

    public List<ExpRequirement> expRequirementOverrides;

    [Serializable]
    public struct IncrementOverrideInfo
    {
        public int level;
        public int increment;
    }
    public List<IncrementOverrideInfo> incrementOverrides;

    public int maxLevel;
}

public class ExpTable : AddressableSingletonScriptableObject<ExpTable>
{
    [Serializable]
    public class ExpDict : UnitySerializedDictionary<int, int> { }
    public ExpDict expTable = new ExpDict();

    public ExpTableGeneratorInfo tableGenerator;

    /// <summary>
    /// A level not in the table, such as 0 or maxLevel and above, returns the value for maxLevel -
    /// 1 with no reduction applied.
    /// </summary>
    public int GetEntry(int level)
    {
        if (expTable.TryGetValue(level, out int val))
        {
            if(GameplayHelper.HasMewGameFlag(MewGameFlags.NakedPaws))
            {
                // With NakedPaws on, the requirement is scaled and rounded down, e.g. 155 at a
                // factor of 0.5 gives 77.
                return Mathf.FloorToInt(val * GameConfig.Instance.mewGameSettings.reduceExpRequired);
            }

            return val;
        }
        else
            return expTable[tableGenerator.maxLevel - 1];
    }


    public void GenerateExpTable()
    {
        expTable.Clear();

        int baseValue = tableGenerator.baseValue;
        int incrementPerLevel = tableGenerator.incrementPerLevel;

        Dictionary<int, int> expRequirementOverrides = new Dictionary<int, int>();
        foreach (var expSetOverride in tableGenerator.expRequirementOverrides)
        {
            // A duplicate level logs an error, but the later entry still replaces the earlier one.
            if (expRequirementOverrides.ContainsKey(expSetOverride.level))
                Debug.LogError($"EXP Table Generation: Duplicate EXP requirement for level {expSetOverride.level}!");
            expRequirementOverrides[expSetOverride.level] = expSetOverride.expRequirement;
        }

        Dictionary<int, int> incrementOverrides = new Dictionary<int, int>();
        foreach (var expIncrementOverride in tableGenerator.incrementOverrides)
        {
            if (incrementOverrides.ContainsKey(expIncrementOverride.level))
                Debug.LogError($"EXP Table Generation: Duplicate increment override for level {expIncrementOverride.level}!");
            incrementOverrides[expIncrementOverride.level] = expIncrementOverride.increment;
        }

        for (int i = 1; i < tableGenerator.maxLevel; ++i)
        {
            // A requirement override replaces the running value and later levels build on it: base
            // 100, increment 50 and an override of 500 at level 3 give 100, 150, 500, 550.
            if (expRequirementOverrides.TryGetValue(i, out int expOverride))
                baseValue = expOverride;

            // An increment override applies from its own level onward, because the step is added
            // after that level is stored.
            if (incrementOverrides.TryGetValue(i, out int incOverride))
                incrementPerLevel = incOverride;

            expTable.Add(i, baseValue);
            baseValue += incrementPerLevel;
        }
    }
}

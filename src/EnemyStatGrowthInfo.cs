/*
 * Enemy stat growth whose own growth parameters count only when overrideConfig is set. Otherwise
 * GetStatAtLevel keeps the level and base value it was given and takes every other parameter from
 * the global monster entry returned by configStat.
 */
using UnityEngine;

[System.Serializable]
public abstract class EnemyStatGrowthInfo : StatGrowthInfo
{
    public bool overrideConfig = false;

    protected abstract EnemyStatGrowthWrapper configStat { get; }

    protected override bool IsOverrideConfig()
    {
        return overrideConfig;
    }

    protected override int GetStatAtLevel(int level, int baseVal, float growthVal, float incrementVal, StatGrowthFormula growthType, StatGrowthParamType growthCalculationType, StatGrowthParamType incrementCalculationType, int growthIncrementEveryXLevels)
    {
        // Example: with overrideConfig false, a growthVal argument of 3 is ignored and
        // configStat.growthVal is used in its place.
        if (overrideConfig)
            return base.GetStatAtLevel(level, baseVal, growthVal, incrementVal, growthType, growthCalculationType, incrementCalculationType, growthIncrementEveryXLevels);
        
        return base.GetStatAtLevel(level, baseVal, 
            configStat.growthVal, 
            configStat.incrementVal, 
            configStat.growthFormula,
            configStat.growthCalculationType,
            configStat.incrementCalculationType,
            configStat.growthIncrementEveryXLevels);
    }
}

/*
 * Serializable bundle of growth parameters, plus four enemy growth types. Each of those types
 * points configStat at one entry (hp, str, magic or def) of the global monster config in the
 * GameConfig singleton.
 */
using ProjectStar;
using System;
using UnityEngine;
using UnityEngine.Localization;


[System.Serializable]
public class EnemyStatGrowthWrapper
{
    public StatGrowthFormula growthFormula;
    public StatGrowthParamType growthCalculationType;
    public StatGrowthParamType incrementCalculationType;

    /// <summary>
    /// Zero defaults apply when an asset leaves these unset. EnemyStatGrowthInfo reads all six
    /// fields whenever overrideConfig is off.
    /// </summary>
    public float growthVal = 0;
    public float incrementVal = 0;

    public int growthIncrementEveryXLevels = 0;
}

[System.Serializable]
public class EnemyHpStatGrowthInfo : EnemyStatGrowthInfo
{
    /// <summary>
    /// Expression-bodied, so it is resolved on every read against the currently loaded GameConfig
    /// instance.
    /// </summary>
    protected override EnemyStatGrowthWrapper configStat => AddressableSingletonScriptableObject<GameConfig>.Instance.globalMonsterConfig.hpGrowth;
}

[System.Serializable]
public class EnemyStrStatGrowthInfo : EnemyStatGrowthInfo
{
    protected override EnemyStatGrowthWrapper configStat => AddressableSingletonScriptableObject<GameConfig>.Instance.globalMonsterConfig.strGrowth;
}

[System.Serializable]
public class EnemyMagicStatGrowthInfo : EnemyStatGrowthInfo
{
    protected override EnemyStatGrowthWrapper configStat => AddressableSingletonScriptableObject<GameConfig>.Instance.globalMonsterConfig.magicGrowth;
}

[System.Serializable]
public class EnemyDefStatGrowthInfo : EnemyStatGrowthInfo
{
    protected override EnemyStatGrowthWrapper configStat => AddressableSingletonScriptableObject<GameConfig>.Instance.globalMonsterConfig.defGrowth;
}

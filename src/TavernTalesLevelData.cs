/*
 * Serializable settings for one exaggeration level: multipliers, modifier entries, and optional
 * unit and reward overrides.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class TavernTalesLevelData {
    public bool overrideUnitConfig;
    [SerializeField]
    protected List<UnitConfig> _unitConfig = new List<UnitConfig>();

    public int difficultyBatchLevelOverride;
    
    public bool overrideReward;
    [SerializeField]
    protected EventRewardDataInstance _rewardData = new EventRewardDataInstance(); // decided one-off one

    public float healthMultiplier = 1f;
    public float strMultiplier = 1f;

    public List<TavernTalesModifierInfo> modifiersList = new List<TavernTalesModifierInfo>();

    /// <summary>
    /// Returns null unless the override flag is set, and CombineWith relies on that null to skip a
    /// level's reward. The unitConfig property below works the same way.
    /// </summary>
    public virtual EventRewardDataInstance rewardData => overrideReward ? _rewardData : null;

    public virtual List<UnitConfig> unitConfig => overrideUnitConfig ? _unitConfig : null;
}

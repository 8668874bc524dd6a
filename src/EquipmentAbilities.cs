/*
 * Serializable data that lets one piece of equipment carry abilities with several levels, each
 * entry unlocked at a level threshold. TryGetEquipmentAbilityAtLevel scans a
 * LevelableEquipmentAbility's entries and picks the one whose threshold is closest at or below the
 * given level, subject to the gauge's maxValue cap. The private helpers keep abilityLevels ordered
 * by abilityLevel and renumbered 1 to n, so adding or removing an entry leaves no gaps.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class EquipmentAbilities
{
    public List<LevelableEquipmentAbility> abilityList = new List<LevelableEquipmentAbility>();
}

[Serializable]
public class LevelableEquipmentAbilityData
{
    public int abilityLevel;
    public int levelThreshold;
    public EquipmentAbility ability;
    /// <summary>
    /// HideInInspector only hides this field in the Unity inspector; because it is public, it is
    /// still serialized.
    /// </summary>
    [HideInInspector] public bool equipped;
    [Tooltip("additional unlock cost of resources besides gold")]
    public int abilityUnlockResourceCost;
}

[Serializable]
public class LevelableEquipmentAbility
{
    public string abilityDisplayName;
    
    public List<LevelableEquipmentAbilityData> abilityLevels = new List<LevelableEquipmentAbilityData>();

    /// <summary>
    /// Example: level 7 with thresholds 1, 5 and 9 gives differences 6, 2 and -2, so the threshold
    /// 5 entry wins. An empty list, or no threshold at or below the level, returns false with
    /// ability null. On equal thresholds the first entry is kept, because the comparison is strict.
    /// </summary>
    public bool TryGetEquipmentAbilityAtLevel(LevelValueGauge level, out LevelableEquipmentAbilityData ability)
    {
        var nearest = System.Int32.MaxValue;
        var found = false;
        ability = null;
        
        foreach (var abilityLevel in abilityLevels)
        {
            var levelDif = (int)level - abilityLevel.levelThreshold;

            // A negative maxValue disables the cap; with maxValue 10, threshold 10 is included.
            if ((level.maxValue < 0 || level.maxValue >= abilityLevel.levelThreshold) && 
                levelDif >= 0 && 
                levelDif < nearest)
            {
                nearest = levelDif;
                ability = abilityLevel;
                found = true;
            }
        }

        return found;
    }
    
    private void AddAndSortLevels()
    {
        SortLevels();

        var newAbility = new LevelableEquipmentAbilityData();
        // The sort has already renumbered existing entries 1 to Count, so numbering this entry
        // Count + 1 places it last.
        newAbility.abilityLevel = abilityLevels.Count + 1;
        abilityLevels.Add(newAbility);
    }

    private void RemoveAndSortLevels(LevelableEquipmentAbilityData data)
    {
        abilityLevels.Remove(data);
        SortLevels();
    }

    private void SortLevels()
    {
        abilityLevels.Sort((x, y) => x.abilityLevel - y.abilityLevel);
        
        // Assign empty level numbers in case this was called after an addition 
        for (var index = 0; index < abilityLevels.Count; index++)
        {
            // Example: removing level 3 from 1, 2, 3, 4 leaves 1, 2, 4, which this loop renumbers
            // to 1, 2, 3.
            abilityLevels[index].abilityLevel = index + 1;
        }
    }
}

[Serializable]
public class ShipBlueprintAbility
{
	public ShipAbilityType abilityType;
	public ShipAbility ability;
	public AbilityParameterModifier parameter;
	public ShipAbilityStatAdjustmentInfo statAdjustment;

	public enum ShipAbilityType
	{
		EFFECT_BASED,
		DAMAGE_PARAMETER_ADJUSTMENT,
		ADVANCED_STAT_ADJUSTMENT,
	}

	protected bool EffectBased => abilityType == ShipAbilityType.EFFECT_BASED;
	protected bool DamageParameterBased => abilityType == ShipAbilityType.DAMAGE_PARAMETER_ADJUSTMENT;
	protected bool AdvancedStatBased => abilityType == ShipAbilityType.ADVANCED_STAT_ADJUSTMENT;
}

[Serializable]
public class EquipmentAbility
{
    public AbilityType abilityType;
    public Ability ability;
    public AbilityParameterModifier parameter;
    public UnlockFlagType unlockFlags;
    public AbilityStatAdjustmentInfo statAdjustment;
    [TextArea(1, 3)]
    public string description;
    public string descriptionTerm;

    public enum AbilityType
    {
        EFFECT_BASED,
        DAMAGE_PARAMETER_ADJUSTMENT,
        UNLOCK_FLAG,
        ADVANCED_STAT_ADJUSTMENT,
    }

    private bool EffectBased => abilityType == AbilityType.EFFECT_BASED;
    private bool DamageParameterBased => abilityType == AbilityType.DAMAGE_PARAMETER_ADJUSTMENT;
    private bool AdvancedStatBased => abilityType == AbilityType.ADVANCED_STAT_ADJUSTMENT;
    private bool UnlockFlagBased => abilityType == AbilityType.UNLOCK_FLAG;
}

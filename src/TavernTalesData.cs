/*
 * Builds the effective settings of one encounter, starting from the boss units and base reward and
 * folding in exaggeration levels through CombineWith. Multipliers stack by addition, and later
 * unit or reward overrides replace earlier ones. Modifier entries pile up in one list, which is
 * collated into a cached aggregate the first time it is read.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.AsyncOperations;
using Entitas;

public class TavernTalesData : TavernTalesLevelData
{
    private TavernTalesEncounterModifiers _collatedModifiers = null;
    /// <summary>
    /// Built on first access and then cached, so reading it before every CombineWith call has run
    /// leaves later modifiers out.
    /// </summary>
    public TavernTalesEncounterModifiers collatedModifiers => _collatedModifiers ?? (_collatedModifiers = CreateCollatedModifiers ()); 
    
    public List<UnitConfig> baseUnitConfig;
    public EventRewardDataInstance baseReward;

    /// <summary>
    /// Falls back to the base boss units unless some combined level set an override.
    /// </summary>
    public override List<UnitConfig> unitConfig => overrideUnitConfig ? base.unitConfig : baseUnitConfig;
    public override EventRewardDataInstance rewardData => overrideReward ? base.rewardData : baseReward;

    public TavernTalesData(List<UnitConfig> baseUnitConfig, EventRewardDataInstance baseReward) : base()
    {
        this.baseUnitConfig = baseUnitConfig;
        this.baseReward = baseReward;
    }

    private TavernTalesEncounterModifiers CreateCollatedModifiers()
    {
        _collatedModifiers = new TavernTalesEncounterModifiers();
        foreach (var modifier in modifiersList)
        {
            _collatedModifiers.AddModifier(modifier.modifierType, modifier.value);
        }

        return _collatedModifiers;
    }

    public void CombineWith(TavernTalesLevelData data)
    {
        // Each level adds its offset from 1, so 1.5 and then 1.2 gives 1 + 0.5 + 0.2 = 1.7 rather
        // than a product.
        healthMultiplier += data.healthMultiplier - 1;
        strMultiplier += data.strMultiplier - 1;
        modifiersList.AddRange(data.modifiersList);
        // A level's unitConfig is null unless its override flag is set, so only overriding levels
        // replace the units, and the last one wins.
        if (data.unitConfig != null)
        {
            overrideUnitConfig = true;
            _unitConfig = data.unitConfig;
        }
        if (data.rewardData != null)
        {
            overrideReward = true;
            _rewardData = data.rewardData;
        }
    }
}

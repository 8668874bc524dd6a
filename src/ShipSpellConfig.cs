/*
 * Ship spell whose levels are cannon attack configs, returned as base level configs.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShipSpellConfig : SpellConfigBase
{
    [SerializeField] List<ShipCannonAttackConfig> attackConfigLevels;
    public int shipSpellSlot;

    public override List<SpellLevelConfigBase> GetSpellLevels() {
        return attackConfigLevels.ConvertAll(x => x as SpellLevelConfigBase);
    }
}

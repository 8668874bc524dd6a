/*
 * Database of spell configs. Each spell is keyed by its Guid, and Count is the sum of two public
 * totals.
 */
using ProjectStar;
using System;
using UnityEngine;


public class SpellConfigDatabase : DatabaseBase<SpellConfigDatabase, SpellConfigBase> {
    public int totalShipSpecialAmmoType = 0;
    public int totalPlayerSpells = 0;

    public override int Count => totalShipSpecialAmmoType + totalPlayerSpells;

    /// <summary>
    /// Assets that are not spell configs fall back to the base key name.
    /// </summary>
    protected override string GetKeyName(UnityEngine.Object targetAsset) {
        if (targetAsset is SpellConfigBase spell) {
            return spell.Guid;
        }

        return base.GetKeyName(targetAsset);
    }
}

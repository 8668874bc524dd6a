/*
 * Spell variant for the ship. Its GUID comes from the spell config, it has no owner entity, and
 * its save data is the ship spell table of the current save file. It counts as equipped when the
 * game context's equipped ship spell list contains it.
 */
using System.Collections.Generic;
using UnityEngine;
using ProjectStar;
//----------------------------------------------------------------------
public class ShipSpell : SpellBase
{
    //----------------------------------------------------------------------
    public ShipSpell(int levelValue, SpellConfigBase spellConfigValue) : base(levelValue, spellConfigValue)
    {

    }
    //----------------------------------------------------------------------
    public override string GetGUID()
    {
        return spellConfig.Guid;
    }
    //----------------------------------------------------------------------
    public override GameEntity GetSpellOwner()
    {
        // Ship spells do not have owner
        return null;
    }
    //----------------------------------------------------------------------
    public override Dictionary<string, int> GetSpellSaveData()
    {
        // The dictionary belongs to the current save file instance and is shared rather than held
        // per spell.
        return SaveGameShipSpellData.currSaveFileInstance.shipSpellSaveData;
    }
    //----------------------------------------------------------------------
    public override bool IsEquipped()
    {
        return Contexts.sharedInstance.game.equippedPlayerShipSpells.value.Contains(this);
    }
    //----------------------------------------------------------------------
}

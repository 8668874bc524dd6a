/*
 * Player spell whose owner is the first entity with a PlayerId whose equipped spells contain it.
 * IsEquipped walks the same group and returns true on the first match. Save data comes from the
 * spell table of the current save file.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ProjectStar;

[Serializable]
public class Spell : SpellBase
{
    //----------------------------------------------------------------------
    public Spell(int levelValue, SpellConfig spellConfigValue) : base(levelValue, spellConfigValue)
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
        // GetGroup with the PlayerId matcher yields every game entity that has that component.
        var playerEntities          = Contexts.sharedInstance.game.GetGroup(GameMatcher.PlayerId);
        foreach (GameEntity currPlayerEntity in playerEntities)
        {
            // Checks hasEquippedSpells before reading equippedSpells, like IsEquipped
            // below.
            if (currPlayerEntity.hasEquippedSpells && currPlayerEntity.equippedSpells.value.Contains(this))
            {
                return currPlayerEntity;
            }
        }

        // Null when no player has the spell equipped, which SpellItemComparer treats as unowned.
        return null;
    }
    //----------------------------------------------------------------------
    public override Dictionary<string, int> GetSpellSaveData()
    {
        return SaveGameSpellData.currSaveFileInstance.spellSaveData;
    }
    //----------------------------------------------------------------------
    public override bool IsEquipped()
    {
        // Runs the same scan as GetSpellOwner but only reports whether a match exists.
        var playerEntities          = Contexts.sharedInstance.game.GetGroup(GameMatcher.PlayerId);
        foreach (GameEntity currPlayerEntity in playerEntities)
        {
            if (currPlayerEntity.hasEquippedSpells)
            {
                if (currPlayerEntity.equippedSpells.value.Contains(this))
                {
                    return true;
                }
            }
        }

        return false;
    }
}

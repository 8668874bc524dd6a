/*
 * Works out what leveling a spell up would give. It reads the spell's unlocked level by Guid, from
 * the ship spell table for ship spells and from the player spell table otherwise, then asks the
 * spell for the next level's config.
 */
using ProjectStar;
using UnityEngine;

public static class SpellHelper
{
    public static void CheckDataAfterLevelUp(SpellConfigBase targetSpell, out int prevLevel, out int newLevel, out SpellLevelConfigBase newSpellLevelConfig, out bool succeed) {
        // Every out value starts at zero or false, so a failed lookup reports levels 0 and 0. A
        // spell in neither table counts as level 0.
        var prevLevelOffset = prevLevel = newLevel = 0;
        succeed = false;

        if (targetSpell is ShipSpellConfig shipSpell) {
            if (Contexts.sharedInstance.game.unlockedShipSpellTable.value.TryGetValue(targetSpell.Guid, out var unlockedSpell)){
                prevLevelOffset = (int)unlockedSpell.level;
            }
        }
        else if (Contexts.sharedInstance.game.unlockedSpellTable.value.TryGetValue(targetSpell.Guid, out var unlockedSpell)){
            prevLevelOffset = (int)unlockedSpell.level;
        }


        // With unlocked level 2, this asks for level 3. If the spell has 3 levels, the result is
        // succeed true, prevLevel 2 and newLevel 3. If it has only 2, the config is null and the
        // zero defaults remain.
        newSpellLevelConfig = targetSpell.GetConfigAtLevel(prevLevelOffset + 1);
        if (newSpellLevelConfig != null) {
            succeed = true;

            prevLevel = prevLevelOffset;
            newLevel = prevLevel + 1;
        }

    }
}

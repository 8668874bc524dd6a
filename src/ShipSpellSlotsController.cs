/*
 * Ship spell slot panel: the slot count is the number of ship blueprint slot thresholds in the
 * ship config.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ShipSpellSlotsController : UIInventorySpellSlotsController
{
    protected override int GetMaxSlots()
    {
        return AddressableSingletonScriptableObject<GameConfig>.Instance.player.shipConfig.shipBlueprintSlotsThreshold.Count;
    }

    protected override EquippedSpells GetTargetEquippedSpells(GameEntity playerEntity)
    {
        // The player entity is not consulted; the result is the game context's ship spells, or
        // null when it has none.
        if (Contexts.sharedInstance.game.hasEquippedPlayerShipSpells)
        {
            return Contexts.sharedInstance.game.equippedPlayerShipSpells.value;
        }

        return null;
    }
}

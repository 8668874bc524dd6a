/*
 * Grid cell for the ship inventory that holds either a ship spell or a ship blueprint.
 * SetContentLink sets the item and ResetUIButton clears it. The cached item supplies the inventory
 * item and the owner GUID. RefreshContent marks the cell occupied when its item is equipped, and
 * that state is then written for every player entity. From the cell at rowCol (0, 0), left
 * navigation can jump to the Ship tab button.
 */
using System;
using System.Linq;
using ProjectStar.Localization;
using Rewired;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ShipGridCell : UIGridCell
{
    public ShipSpell cachedSpell { get; private set; }
    public ShipBlueprint cachedShipBlueprint { get; private set; }
    public override void ResetUIButton()
    {
        base.ResetUIButton();

        cachedSpell = null;
        cachedShipBlueprint = null;
    }

    public override void SetContentLink<T>(T content)
    {
        // Both casts run on every call, so content of neither type leaves both properties null.
        cachedSpell = content as ShipSpell;
        cachedShipBlueprint = content as ShipBlueprint;
    }

    public override InventoryItemBase GetCachedInventoryItem()
    {
        // The spell is checked before the blueprint.
        if (cachedSpell != null)
            return cachedSpell;
        else if (cachedShipBlueprint != null)
            return cachedShipBlueprint;

        return null;
    }

    public override Selectable FindSelectableOnLeft()
    {
        // Only the cell whose rowCol is (0, 0), and only while the current inventory tab link is
        // the Ship tab, sends left navigation to that tab button. Every other case uses the base
        // lookup.
        if (rowCol.x == 0)
        {
            if (rowCol.y == 0 && Contexts.sharedInstance.gUI.hasUIInventoryTabLink)
            {
                var inventTabLink = Contexts.sharedInstance.gUI.uIInventoryTabLink;
                if(inventTabLink.tabBtn.tabLink == GenericTabType.Ship)
                {
                    return inventTabLink.tabBtn;
                }
            }
        }

        return base.FindSelectableOnLeft();

    }

    public override void RefreshContent(int playerID)
    {
        // Unless all three lists exist in the game context, the occupied state is left as it is.
        if (!Contexts.sharedInstance.game.hasEquippedPlayerShipSpells || !Contexts.sharedInstance.game.hasUnlockedShipBlueprints 
            || !Contexts.sharedInstance.game.hasEquippedShipBlueprints)
            return;

        var occupyFlag = false;
        if (cachedShipBlueprint != null && Contexts.sharedInstance.game.equippedShipBlueprints.value.Contains(cachedShipBlueprint))
        {
            occupyFlag = true;
        }

        if (cachedSpell != null)
        {
            // For spell cells, the equipped test uses the entry at this cell's tableIndex in the
            // unlocked spell table. That entry is held in a local with the same name as the
            // property.
            var cachedSpell = Contexts.sharedInstance.game.unlockedShipSpellTable.value[tableIndex];
            var equippedSpells = Contexts.sharedInstance.game.equippedPlayerShipSpells.value;
            if (equippedSpells.Contains(cachedSpell))
            {
                occupyFlag = true;
            }
        }

        ToggleContentOccupiedByPlayer(occupyFlag, playerID);
    }

    protected override string GetCachedRepresentationOwnerGUID()
    {
        // Returns the spell config's GUID, else the blueprint item data's GUID, else string.Empty.
        if (cachedSpell != null)
        {
            if (cachedSpell.spellConfig != null)
                return cachedSpell.spellConfig.Guid;
        }
        if (cachedShipBlueprint != null)
        {
            if (cachedShipBlueprint.itemData != null)
                return cachedShipBlueprint.itemData.Guid;
        }

        return string.Empty;
    }

    protected override void ToggleContentOccupiedByPlayer(bool occupyFlag, int playerIndex)
    {
        // The given playerIndex is not used; the same occupied flag is applied for each entity in
        // the PlayerId group.
        foreach (var player in Contexts.sharedInstance.game.GetGroup(GameMatcher.PlayerId))
        {
            base.ToggleContentOccupiedByPlayer(occupyFlag, player.playerId.value);
        }
    }
}

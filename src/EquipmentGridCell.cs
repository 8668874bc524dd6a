/*
 * Grid cell for one equipment item in the inventory grid. SetContentLink caches the Equipment and
 * subscribes to its upgrade event, which swaps the icon to the sprite for the upgraded level.
 * ResetUIButton removes that listener and clears the cache, so the two calls bracket each use of
 * the cell. RefreshContent marks the cell occupied for a player when that player has the matching
 * equipment equipped. Populate and RefreshContent both refresh the magic-mirror badge.
 */
using Sigtrap.Relays;
using UnityEngine;

public class EquipmentGridCell : UIGridCell
{
    public Equipment cachedEquipment { get; private set; }

    public override void ResetUIButton()
    {
        base.ResetUIButton();
        
        if (cachedEquipment != null)
            cachedEquipment.onUpgradedEvent.RemoveListener(OnCachedEquipmentUpgradedHandler);
        
        cachedEquipment = null;
    }
    
    public override void Deselect()
    {
        base.Deselect();

        // Turns off confirm-hold once no player has this cell selected.
        if (GetCurrSelectByPlayerCount() <= 0)
        {
            ToggleAllowSelectionConfirmHold(false);
        }
    }

    public override void SetContentLink<T>(T content)
    {
        // Non-Equipment content leaves the cache null with no listener. A previously cached item
        // is not detached here; ResetUIButton does that.
        cachedEquipment = content as Equipment;
        if (cachedEquipment != null)
            cachedEquipment.onUpgradedEvent.AddListener(OnCachedEquipmentUpgradedHandler);
    }

    private void OnCachedEquipmentUpgradedHandler(InventoryItemBase item, int targetLevel)
    {
        var wepItem = item as Equipment;
        // Skips upgrade events for any item other than the one this cell currently shows.
        if (wepItem != null && wepItem == GetCachedInventoryItem())
        {
            //_Icon Update_
            content.sprite = wepItem.itemData.GetUIIconSprite(targetLevel);
        }
    }

    public override InventoryItemBase GetCachedInventoryItem()
    {
        return cachedEquipment;
    }

    public override void Populate(Sprite displaySprite, int tableIndexRef, int occupiedPlayerID, int row, int col)
    {
        base.Populate(displaySprite, tableIndexRef, occupiedPlayerID, row, col);
        RefreshMagicMirrorEquippedIcon();
    }

    public override void RefreshContent(int playerID)
    {
        // The equipment is looked up by tableIndex in the unlocked equipment list, not taken from
        // cachedEquipment.
        var equipment = Contexts.sharedInstance.game.unlockedEquipmentList.value[tableIndex];
        if (Contexts.sharedInstance.game.GetEntityWithPlayerId(playerID).equippedItems.value.Contains(equipment))
        {
            ToggleContentOccupiedByPlayer(true, playerID);
        }
        else
        {
            ToggleContentOccupiedByPlayer(false, playerID);
        }
        RefreshMagicMirrorEquippedIcon();
    }
    
    private void RefreshMagicMirrorEquippedIcon()
    {
        // Hidden first, so it stays off unless some player's magic-mirror list holds this
        // equipment.
        magicMirrorEquippedIcon.gameObject.SetActive(false);
        foreach (var playerEntity in Contexts.sharedInstance.game.GetGroup(GameMatcher.PlayerId))
        {
            var magicMirrorEquippedItems = Contexts.sharedInstance.game.GetEntityWithPlayerId(playerEntity.playerId.value).magicMirrorEquippedItems.value;
            var isEquipped = cachedEquipment != null && magicMirrorEquippedItems.Contains(cachedEquipment);
            var p1MagicMirrorSprite = AddressableSingletonScriptableObject<GameConfig>.Instance.UIInfoConfig.P1MagicMirrorEquipped;
            var p2MagicMirrorSprite = AddressableSingletonScriptableObject<GameConfig>.Instance.UIInfoConfig.P2MagicMirrorEquipped;
            
            if (isEquipped)
            {
                // The player with ID 0 gets the P1 sprite and any other ID gets P2. The first
                // matching player wins because the loop returns.
                magicMirrorEquippedIcon.sprite = playerEntity.playerId.value == 0 ? p1MagicMirrorSprite : p2MagicMirrorSprite;
                magicMirrorEquippedIcon.gameObject.SetActive(true);
                return;
            }
        }
    }

    protected override string GetCachedRepresentationOwnerGUID()
    {
        // Returns an empty string when no equipment or item data is cached.
        return cachedEquipment != null && cachedEquipment.itemData != null
            ? cachedEquipment.itemData.Guid
            : string.Empty;
    }
}

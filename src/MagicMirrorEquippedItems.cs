/*
 * Tracks the equipment pieces equipped through the magic mirror, holding at most one piece per
 * part type because the only method that adds first unequips any piece with the new piece's part
 * type. Equipping adds the piece, can refresh the player's CharacterSkin, and then dispatches
 * onContentUpdated. Unequipping by piece or by part type removes the piece and can refresh the
 * skin, and UnequipAll clears the whole list.
 */
using System.Collections.Generic;
using ProjectStar.Data;

public class MagicMirrorEquippedItems {

    private List<Equipment> itemTable = new List<Equipment>();

    public Sigtrap.Relays.Relay onContentUpdated = new Sigtrap.Relays.Relay();

    public MagicMirrorEquippedItems() {
        itemTable = new List<Equipment>();
    }

    public IEnumerable<Equipment> GetContent() {
        return itemTable;
    }

    public bool Contains(Equipment equipment) {
        return itemTable.Contains(equipment);
    }

    public void UnequipAll(int playerID) {
        itemTable.Clear();
        var player = Contexts.sharedInstance.game.GetEntityWithPlayerId(playerID);

        // The null-conditional skips the skin refresh when no entity has this player ID.
        player?.transform.value.GetComponent<CharacterSkin>().UpdateSkin(player);
    }

    public void UnequipMagicMirrorEquipmentByPartType(EquipmentPartType partType, int playerID, bool updateSkin) {
        // When no piece has this part type, Find yields the default value, and the Contains check
        // in UnequipMagicMirrorEquipment then removes nothing.
        Equipment selectedEquipment = itemTable.Find(item => item.itemData.partType == partType);
        UnequipMagicMirrorEquipment(selectedEquipment, playerID, updateSkin);
    }

    public void UnequipMagicMirrorEquipment(Equipment equipmment, int playerID, bool updateSkin) {
        if (itemTable.Contains(equipmment)) {
            itemTable.Remove(equipmment);

            if (updateSkin) {
                var player = Contexts.sharedInstance.game.GetEntityWithPlayerId(playerID);
                player.transform.value.GetComponent<CharacterSkin>().UpdateSkin(player);
            }
        }
    }

    public void EquipMagicMirrorEquipment(Equipment targetItem, int playerID, bool updateSkin) {
        // False here leaves the skin refresh to the single refresh after the add.
        UnequipMagicMirrorEquipmentByPartType(targetItem.itemData.partType, playerID, false);

        itemTable.Add(targetItem);

        if (updateSkin) {
            var player = Contexts.sharedInstance.game.GetEntityWithPlayerId(playerID);
            player.transform.value.GetComponent<CharacterSkin>().UpdateSkin(player);
        }

        onContentUpdated?.Dispatch();
    }

    public Equipment GetMagicMirrorEquipmentByPartType(EquipmentPartType partType) {
        return itemTable.Find(item => item.itemData.partType == partType);
    }
}

/*
 * Keeps magic mirror equipment for the current save slot as a flat list of GUID and player ID
 * pairs, reached through currSaveFileInstance. Populating for one player first removes every pair
 * with that player ID and then adds one pair per given item, so afterwards that player's pairs
 * match the latest call exactly, while other players' pairs are untouched.
 */
using System.Collections.Generic;
using UnityEngine;
using Gardaro;

[System.Serializable]
public class SaveGameMagicMirrorEquipmentData {
    public static SaveGameMagicMirrorEquipmentData currSaveFileInstance {
        get {
            return SaveGameManager.Instance.currSaveSlot?.savedGameMagicMirrorEquipmentData;
        }
    }

    public List<MagicMirrorEquipSaveData> magicMirrorEquippedSaveData = new List<MagicMirrorEquipSaveData>();

    public void PopulatePlayerMagicMirrorEquippedSaveData(int playerID, IEnumerable<Equipment> magicMirrorEquipments) {
        //Remove old data.
        for (int i = magicMirrorEquippedSaveData.Count-1; i >= 0; i--) {
            MagicMirrorEquipSaveData tmpSaveData = magicMirrorEquippedSaveData[i];
            if (tmpSaveData.playerID == playerID) {
                magicMirrorEquippedSaveData.Remove(tmpSaveData);
            }
        }

        foreach (Equipment eq in magicMirrorEquipments) {
            // Each item adds a pair, so duplicates in the input are stored as duplicate pairs.
            magicMirrorEquippedSaveData.Add(new MagicMirrorEquipSaveData(eq.itemData.Guid, playerID));
        }
    }
}

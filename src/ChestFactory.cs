/*
 * Spawns a chest trigger object at a position and copies the settings of one loot table entry onto
 * its ChestData component. A Random orientation is resolved here into the enum value 0 or 1, and
 * the level is set through SetChestLevel. A Custom size also scales the object on X and Y.
 * UpdatePreview and PlayAppear are called only after every field has been assigned, and the
 * spawned GameObject is returned.
 */
using System;
using UnityEngine;
using ProjectStar;
//----------------------------------------------------------------------
public static class ChestFactory
{
    public static GameObject CreateChest(LootTableItem item, Vector3 position)
    {
        GameObject go                   = GameObjectManager.Instance.Spawn("ChestTrigger", position, Quaternion.identity, false, false, true);
        ChestData chestData             = go.GetComponent<ChestData>();
        chestData.chestType             = item.chestType;
        chestData.chestSize             = item.chestSize;
        chestData.chestID               = item.chestID;
        
        
        ChestData.Orientation orientation = item.chestOrientation;
        if (item.chestOrientation == ChestData.Orientation.Random)
        {
            // UnityEngine.Random.Range with int arguments excludes the upper bound, so the cast
            // receives 0 or 1 and never the Random value itself.
            orientation = (ChestData.Orientation) UnityEngine.Random.Range(0, 2);
        }
        chestData.chestOrientation      = orientation;
        
        
        chestData.useItemLootTable      = item.useItemLootTable;
        chestData.items                 = item.items;            
        chestData.itemsTable            = item.itemsTable;
        chestData.SetChestLevel(item.itemLevel);        
        chestData.isSpawned             = true;

        // When the item has no chest loot table, the chest's lootTable is left as the spawned
        // object already had it.
        if (item.chestLootTable != null)
        {
            chestData.lootTable = item.chestLootTable.lootTable;            
        }

        if (item.chestSize == ChestData.ChestSize.Custom)
        {
            // Z stays 1, so only the X and Y of item.scale take effect.
            go.transform.localScale    = new Vector3(item.scale.x, item.scale.y, 1f);
        }

        chestData.UpdatePreview();
        chestData.PlayAppear(item.chestDropSound, item.chestDropChime);

        return go;
    }
}

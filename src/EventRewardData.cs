/*
 * Holds the rewards an event grants: a loot table, and an equipment table that comes either from a
 * shared asset or from an inline list.
 */
using System;
using System.Collections.Generic;
using ProjectStar.Data;
using UnityEngine;

[Serializable]
public class EventRewardData
{
    [SerializeField] private LootTable _lootTable;
    public LootTable lootTable => _lootTable;
    
    
    public bool useEquipmentLootTableReference;
    [SerializeField] private EquipmentLootTable equipmentLootTableRef;
    [SerializeField] private List<EquipmentLootTableItem> equipmentLootTable;
    /// <summary>
    /// Returns the referenced asset's list when useEquipmentLootTableReference is set; otherwise it
    /// copies the inline list into a new array on each read.
    /// </summary>
    public EquipmentLootTableItem[] equipLootTable => useEquipmentLootTableReference? equipmentLootTableRef.list : equipmentLootTable.ToArray();
    
    [Serializable]
    public struct CollectibleDrops
    {
        public CollectibleType collectibleType;
        public int quantity;
        public int value;
    }
}

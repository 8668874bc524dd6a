/*
 * Editor-created asset listing equipment items, each with an integer weight that defaults to 1
 * when a new entry is added.
 */
using System;
using UnityEngine;

namespace ProjectStar.Data {
  [UnityEngine.CreateAssetMenu(fileName = "Assets/_ProjectStar/Data/LootTables/NewItemLootTable", menuName = "Project Star/Data/Loot Table")]
  [Serializable]
  public class EquipmentLootTable : ScriptableObject {
    public EquipmentLootTableItem[] list;
  }

  [Serializable]
  public class EquipmentLootTableItem {
    public EquipmentItemData item;
    public int weight = 1;
  }
}

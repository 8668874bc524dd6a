/*
 * Asset that wraps a single loot table.
 */
using ProjectStar;
using UnityEngine;

public class ScriptableLootTable : ScriptableObject {
    public LootTable lootTable;
}

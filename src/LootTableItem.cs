/*
 * Serializable data for one entry in a loot table: its drop kind, roll probability, quantity and
 * value ranges, spawn delay, and chest, key, quest item and equipment settings. LootDropHandler
 * reads probability and delayAfterPrev while walking a table. The copy constructor lets
 * LootTable.Copy duplicate entries.
 */
using UnityEngine;
using ProjectStar.Data;
using System;

/// <summary>
/// Stores the information of an item that can be dropped via a LootTable. Obtained on spawning.
/// </summary>
[Serializable]
public class LootTableItem
{
    [Header("Loot Item")]
    public DropType dropType;

    public bool useDataFile = default;
    public ScriptableLootTable lootTable;

    public GameObject prefab;

    /// <summary>
    /// Keeps data saved under the old field name probability loading into the backing field.
    /// </summary>
    [UnityEngine.Serialization.FormerlySerializedAs("probability")]
    [SerializeField] private float _probability = default;
    /// <summary>
    /// Collectible entries driven by a data file always report 1, so they pass every roll; all
    /// other entries report the stored value.
    /// </summary>
    public float probability
    {
        get
        {
            if (useDataFile && dropType == DropType.Collectible)
                return 1.0f;
            else
                return _probability;
        }
        // The setter always stores the value, even when the getter overrides it.
        set
        {
            _probability = value;
        }
    }

    /// <summary>
    /// When randomQuantity is set, quantityMin and quantityMax bound the count; the same pattern
    /// holds for the value fields.
    /// </summary>
    public bool randomQuantity = default;
    public int quantityMin = 1;
    public int quantityMax = 1;
    [Tooltip("The number of times the prefab will be spawned, when it drops")]
    public int quantity = 1;
    public bool randomValue = default;
    public int valueMin = 1;
    public int valueMax = 1;
    [Tooltip("This refers to the \"value\", internally, of each dropped item.")]
    public int value = 1;
    /// <summary>
    /// Splits value evenly across quantity, rounds each share up, then multiplies back: a value of
    /// 10 with a quantity of 3 gives 4 per item and 12 in total.
    /// </summary>
    public int totalActualValue => Mathf.CeilToInt((float)value / quantity) * quantity;

    [Tooltip("This refers to the delay before the spawning of the loot, after the previous item has been spawned.")]
    public float delayAfterPrev = default;
    public bool ignoreCollectibleMultiplier = default;

    public KeyData dropKeyOnOpen;
    public QuestItem dropQuestItem;

    /// <summary>
    /// Left at zero unless it is set on the entry.
    /// </summary>
    public Vector2 scale = Vector2.zero;

    [SerializeField] public ChestID chestID;
    [SerializeField] public ChestData.ChestType chestType = ChestData.ChestType.Normal;
    [SerializeField] public ChestData.ChestSize chestSize = ChestData.ChestSize.Normal;
    [SerializeField] public ChestData.Orientation chestOrientation = ChestData.Orientation.Normal;
    [SerializeField] public SoundData chestDropSound;
    [SerializeField] public SoundData chestDropChime;

    [Space]
    [SerializeField] public bool useItemLootTable = default;
    [SerializeField] public EquipmentLootTableItem[] items = default;
    [SerializeField] public EquipmentLootTable itemsTable = default;
    [SerializeField] public int itemLevel = 1;

    public ScriptableLootTable chestLootTable;

    public LootTableItem() { }

    /// <summary>
    /// Copies field by field. Arrays and asset references are assigned, not cloned, so both entries
    /// share the same items array and assets.
    /// </summary>
    public LootTableItem(LootTableItem other)
    {
        dropType = other.dropType;
        useDataFile = other.useDataFile;
        lootTable = other.lootTable;
        prefab = other.prefab;
        _probability = other._probability;
        randomQuantity = other.randomQuantity;
        quantityMin = other.quantityMin;
        quantityMax = other.quantityMax;
        quantity = other.quantity;
        randomValue = other.randomValue;
        valueMin = other.valueMin;
        valueMax = other.valueMax;
        value = other.value;
        delayAfterPrev = other.delayAfterPrev;
        ignoreCollectibleMultiplier = other.ignoreCollectibleMultiplier;
        dropKeyOnOpen = other.dropKeyOnOpen;
        dropQuestItem = other.dropQuestItem;
        chestID = other.chestID;
        chestType = other.chestType;
        chestSize = other.chestSize;
        scale = other.scale;
        chestOrientation = other.chestOrientation;
        chestDropSound = other.chestDropSound;
        chestDropChime = other.chestDropChime;
        useItemLootTable = other.useItemLootTable;
        items = other.items;
        itemsTable = other.itemsTable;
        itemLevel = other.itemLevel;
        chestLootTable = other.chestLootTable;
    }

    /// <summary>
    /// Returns false only for the Bag chest type.
    /// </summary>
    private bool GetChestType()
    {
        if (chestType == ChestData.ChestType.Bag)
            return false;

        return true;
    }

    public enum DropType
    {
        Collectible,
        Chest,
        Key,
        QuestItem
    }

}

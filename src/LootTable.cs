/*
 * Serializable loot definition: when the drop happens, how far items scatter, and the ordered item
 * list that LootDropHandler walks. Copy deep-copies another table's items, and GetTotalRewardValue
 * sums item values for one collectible type.
 */
using System.Collections.Generic;
using Sigtrap.Relays;
using UnityEngine;

[System.Serializable]
public class LootTable
{
    [Tooltip("Choose when the loot drop event will occur.")]
    public LootDropType lootDropType = default;

    /// <summary>
    /// Picks the moment the loot drop event is raised.
    /// </summary>
    public enum LootDropType
    {
        AFTER_DEATH_ANIM,
        IMMEDIATE,
        CHEST_SEQUENTIAL,
        CHEST_GROUP,
    }

    [Tooltip("The \"spread\" of the loot, i.e. how far the loot will be allowed to move on spawn")]
    public float lootDropSpread = 1.0f;

    public List<LootTableItem> list;
    /// <summary>
    /// Dispatched by LootDropHandler once the list is used up. Copy does not transfer its
    /// listeners.
    /// </summary>
    public Relay onLootDropCompleteCallback = new Relay();

    public void Copy(LootTable other)
    {
        lootDropType = other.lootDropType;
        lootDropSpread = other.lootDropSpread;

        // The list must already exist, because it is cleared and refilled rather than replaced.
        list.Clear();
        foreach(LootTableItem item in other.list)
        {
            // Each item is copied with the LootTableItem copy constructor, so later edits to one
            // table's items don't affect the other.
            list.Add(new LootTableItem(item));
        }
    }

    /// <summary>
    /// Sums value over items whose prefab is in the database's type dictionary and matches the
    /// type; prefabs not in the dictionary add nothing. Two items of value 5 and 3 of the requested
    /// type plus one of another type give 8.
    /// </summary>
    public int GetTotalRewardValue(CollectibleType collectibleType)
    {
        CollectibleReferenceDatabase db = AddressableSingletonScriptableObject<CollectibleReferenceDatabase>.Instance;
        int totalvalue = default;
        foreach (LootTableItem item in list)
        {
            if (db.typeDictionary.ContainsKey(item.prefab))
            {
                if (collectibleType == db.typeDictionary[item.prefab])
                    totalvalue += item.value;
            }
        }
        return totalvalue;
    }
}

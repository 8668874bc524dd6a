/*
 * Lets a formatter that uses serialization surrogates write and read save-game collections as flat
 * lists. Each GetObjData splits a dictionary, set or record list into parallel lists stored under
 * fixed names, and SetObjData reads those names back and pairs items by index. Database entries
 * are written as guid strings and looked up again on load, with placeholders for guids the
 * database does not return. Most classes keep their scratch lists in static fields, created by the
 * first constructor and cleared at the start of each write, so every instance of a class shares
 * them. Write and read names must match, because GetValue throws SerializationException for a name
 * the stored data lacks.
 */
using AchievementToProgress = AchievementTrackerDictionary;
using KeyCountDictionary = SaveGameKeyData.IntKeyDictionary;
using System.Runtime.Serialization;
using System.Collections.Generic;
using System;
using ProjectStar;
using Gardaro.ProjectStar;

/// <summary>
/// Writes an achievement-condition-to-progress dictionary as two int lists: each condition as its
/// enum's integer value, with its progress at the same index in the second list.
/// </summary>
public class AchievementTrackerDictionarySurrogate : SurrogateBase
{
    /// <summary>
    /// Static, so one list serves every instance of this surrogate; the constructor creates it only
    /// while it is still null.
    /// </summary>
    static List<int> keyList;
    static List<int> valList;

    /// <summary>
    /// 32 is only a starting capacity, and the lists grow past it as needed.
    /// </summary>
    public AchievementTrackerDictionarySurrogate()
    {
        if (keyList == null)
        {
            keyList = new List<int>(32);
        }

        if (valList == null)
        {
            valList = new List<int>(32);
        }
    }

    public override void GetObjData(object obj, SerializationInfo info, StreamingContext context)
    {
        var dict = (AchievementToProgress)obj;

        // Cleared first because the static lists still hold the entries of the previous write.
        keyList.Clear();
        valList.Clear();
        foreach (var kvp in dict)
        {
            // The key is stored as its underlying integer, e.g. a condition with value 3 is
            // written as 3, so renumbering the enum's members changes what older saves load as.
            keyList.Add((int)kvp.Key);
            valList.Add(kvp.Value);
        }

        info.AddValue("keys", keyList, typeof(List<int>));
        info.AddValue("values", valList, typeof(List<int>));
    }

    public override object SetObjData(object obj, SerializationInfo info, StreamingContext context, ISurrogateSelector selector)
    {
        var result = new AchievementToProgress();
        // Keys and values are paired by position, so the values list needs at least as many items
        // as the keys list or indexing throws.
        var keyEnums = (List<int>)info.GetValue("keys", typeof(List<int>));
        var values = (List<int>)info.GetValue("values", typeof(List<int>));
        for (int i = 0; i < keyEnums.Count; i++)
        {
            // Casting an int to an enum never throws, so a number that matches no named condition
            // still loads with that value.
            var conditionEnum = (AchievementCondition)keyEnums[i];
            // Add throws on a repeated key, and SurrogateBase logs that exception and rethrows it.
            result.Add(conditionEnum, values[i]);
        }
        return result;
    }
}

/// <summary>
/// Writes a dictionary keyed by key entries as each key's guid string plus its int count, and on
/// load resolves each guid through the key database to rebuild the keys.
/// </summary>
public class IntKeyDictionarySurrogate : SurrogateBase
{
    static List<string> guidList;
    static List<int> intList;

    public IntKeyDictionarySurrogate()
    {
        if (guidList == null)
        {
            guidList = new List<string>(64);
        }

        if (intList == null)
        {
            intList = new List<int>(64);
        }
    }


    public override void GetObjData(object obj, SerializationInfo info, StreamingContext context)
    {
        var dict = (KeyCountDictionary)obj;

        guidList.Clear();
        intList.Clear();
        foreach (var kvp in dict)
        {
            // Only the key's guid is written, so the key's other data comes from the database on
            // load.
            guidList.Add(kvp.Key.Guid);
            intList.Add(kvp.Value);
        }

        info.AddValue("guids", guidList, typeof(List<string>));
        info.AddValue("ints", intList, typeof(List<int>));
    }

    public override object SetObjData(object obj, SerializationInfo info, StreamingContext context, ISurrogateSelector selector)
    {
        var result = new KeyCountDictionary();
        var guids = (List<string>)info.GetValue("guids", typeof(List<string>));
        var ints = (List<int>)info.GetValue("ints", typeof(List<int>));
        // guids[i] is paired with ints[i]; an ints list shorter than the guids list makes indexing
        // throw.
        for (int i = 0; i < guids.Count; i++)
        {
            // An unknown guid gets a placeholder that keeps it, so saving again writes it back
            // unchanged; a duplicate key makes Add throw.
            var entry = KeyDatabase.Instance.GetEntry(guids[i]);
            if (entry == null)
            {
                entry = new KeyData();
                entry.Guid = guids[i];
            }
            result.Add(entry, ints[i]);
        }
        return result;
    }
}

/// <summary>
/// Stores the set's elements as a single list and rebuilds the set from it after reading it.
/// </summary>
public class HashSetSurrogate<T> : SurrogateBase
{
    /// <summary>
    /// Copies the set into a new List&lt;T&gt;, so the elements are written in the set's
    /// enumeration order as one list value.
    /// </summary>
    public override void GetObjData(object obj, SerializationInfo info, StreamingContext context)
    {
        var hashSet = (HashSet<T>)obj;
        info.AddValue("HashSet", new List<T>(hashSet));
    }

    public override object SetObjData(object obj, SerializationInfo info, StreamingContext context, ISurrogateSelector selector)
    {
        // Building the set uses the default equality comparer, so equal elements in the stored
        // list become one item.
        var result = new HashSet<T>((List<T>)info.GetValue("HashSet", typeof(List<T>)));
        return result;
    }
}

/// <summary>
/// Writes a set of database entries as their guid strings and on load looks up each guid in the
/// DatabaseT singleton, filling the set with the returned entries.
/// </summary>
public class DatabaseDataHashsetSurrogate<DatabaseT, DataT> : SurrogateBase where DatabaseT : DatabaseBase<DatabaseT, DataT> where DataT : GenericDatabaseEntry, new()
{
    /// <summary>
    /// Static fields in a generic class exist once per closed type, so each DatabaseT/DataT pair
    /// has its own list, shared by all surrogates of that pair.
    /// </summary>
    static List<string> guidList;

    public DatabaseDataHashsetSurrogate()
    {
        if (guidList == null)
        {
            guidList = new List<string>(32);
        }
    }

    public override void GetObjData(object obj, SerializationInfo info, StreamingContext context)
    {
        HashSet<DataT> unlockedDataHashSet = (HashSet<DataT>)obj;
        guidList.Clear();

        // Each entry adds only its guid, so nothing else about the entry is saved.
        foreach (var data in unlockedDataHashSet)
        {
            guidList.Add(data.Guid);
        }
        // A copy of the shared static list is stored, as the formatter writes it only later and a
        // save holds two sets of puzzle answers that would both refill the shared one.
        info.AddValue("guids", new List<string>(guidList), typeof(List<string>));
    }

    public override object SetObjData(object obj, SerializationInfo info, StreamingContext context, ISurrogateSelector selector)
    {
        HashSet<DataT> dataHashSet = new HashSet<DataT>();
        List<string> guids = (List<string>)info.GetValue("guids", typeof(List<string>));
        for (int i = 0; i < guids.Count; i++)
        {
            var guid = guids[i];
            var data = AddressableSingletonScriptableObject<DatabaseT>.Instance.GetEntry(guid);

            //Patch in case we have a deprecated guid, don't let the game crash
            if (data == null)
            {
                UnityEngine.Debug.LogError($"Entry with key {guid} cannot be found! \nThis is usually caused by a database key's GUID being updated.\n" +
                    $"Database type: {typeof(DatabaseT)}, Data type: {typeof(DataT)}");
                // The placeholder keeps the saved guid, so saving again writes the same guid back
                // instead of dropping it.
                data = new DataT();
                data.Guid = guid;
            }

            // HashSet.Add skips an element already in the set, so two guids that return the same
            // entry leave one item.
            dataHashSet.Add(data);
        }

        dataHashSet.OnDeserialization(this);
        return dataHashSet;
    }
}

/// <summary>
/// Writes the equipped magic-mirror records as two parallel lists, one of guids and one of player
/// ids, and rebuilds the records from those lists on load.
/// </summary>
public class SaveGameMagicMirrorEquipmentSurrogate : SurrogateBase
{
    static List<string> magicMirrorEquippedGuidList;
    static List<int> magicMirrorPlayerIdList;

    public SaveGameMagicMirrorEquipmentSurrogate()
    {
        if (magicMirrorEquippedGuidList == null)
        {
            magicMirrorEquippedGuidList = new List<string>(4);
        }
        if (magicMirrorPlayerIdList == null)
        {
            magicMirrorPlayerIdList = new List<int>(4);
        }
    }

    public override void GetObjData(object obj, SerializationInfo info, StreamingContext context)
    {
        var saveGameMagicMirrorEquipmentData = (SaveGameMagicMirrorEquipmentData)obj;

        magicMirrorEquippedGuidList.Clear();
        magicMirrorPlayerIdList.Clear();
        foreach (MagicMirrorEquipSaveData data in saveGameMagicMirrorEquipmentData.magicMirrorEquippedSaveData)
        {
            magicMirrorEquippedGuidList.Add(data.GUID);
            magicMirrorPlayerIdList.Add(data.playerID);
        }

        // Both lists are filled in the same loop, so index i in each describes the same record.
        info.AddValue("magicMirrorEquippedGuids", magicMirrorEquippedGuidList, typeof(List<string>));
        info.AddValue("magicMirrorEquippedPlayerIDData", magicMirrorPlayerIdList, typeof(List<int>));
    }

    public override object SetObjData(object obj, SerializationInfo info, StreamingContext context, ISurrogateSelector selector)
    {
        // Fills the object passed in and returns that same object instead of creating a new one.
        var saveGameMagicMirrorEquipmentData = (SaveGameMagicMirrorEquipmentData)obj;
        var magicMirrorEquippedSaveData = new List<MagicMirrorEquipSaveData>();
        var equippedGuids = (List<string>)info.GetValue("magicMirrorEquippedGuids", typeof(List<string>));
        var equippedPlayerIDs = (List<int>)info.GetValue("magicMirrorEquippedPlayerIDData", typeof(List<int>));
        // Records are rebuilt in saved order from guid i and player id i; a player-id list shorter
        // than the guid list makes indexing throw, and SurrogateBase logs and rethrows it.
        for (int i = 0; i < equippedGuids.Count; i++)
        {
            string magicMirrorEquippedDataGuid = equippedGuids[i];
            int playerID = equippedPlayerIDs[i];
            var equippedMagicMirrorPowersData = new MagicMirrorEquipSaveData(magicMirrorEquippedDataGuid, playerID);
            magicMirrorEquippedSaveData.Add(equippedMagicMirrorPowersData);
        }
        // The record list is replaced, not appended to.
        saveGameMagicMirrorEquipmentData.magicMirrorEquippedSaveData = magicMirrorEquippedSaveData;
        return saveGameMagicMirrorEquipmentData;
    }
}

/// <summary>
/// Writes equipment tiers keyed by guid, the equipped guid lists and each player's active weapon
/// guid, flattening both dictionaries into parallel lists.
/// </summary>
public class SaveGameEquipmentSurrogate : SurrogateBase
{
    static List<string> guidList;
    static List<int> dataList;
    static List<string> activeWeaponGuidList;
    static List<int> activeWeaponPlayerIdList;

    public SaveGameEquipmentSurrogate()
    {
        if (guidList == null)
        {
            guidList = new List<string>(32);
        }
        if (dataList == null)
        {
            dataList = new List<int>(32);
        }
        if (activeWeaponGuidList == null)
        {
            activeWeaponGuidList = new List<string>(4);
        }
        if (activeWeaponPlayerIdList == null)
        {
            activeWeaponPlayerIdList = new List<int>(4);
        }
    }

    public override void GetObjData(object obj,SerializationInfo info, StreamingContext context)
    {
        var data = (SaveGameEquipmentData)obj;
        guidList.Clear();
        dataList.Clear();
        foreach (var kvp in data.equipmentSaveData)
        {
            guidList.Add(kvp.Key);
            dataList.Add(kvp.Value);
        }

        info.AddValue("guids", guidList, typeof(List<string>));
        info.AddValue("data", dataList, typeof(List<int>));

        // The nested equipped lists are passed to the formatter whole, without a scratch list.
        info.AddValue("equippedGuids", data.equippedEquipmentData, typeof(List<List<string>>));

        activeWeaponGuidList.Clear();
        activeWeaponPlayerIdList.Clear();
        // Player id is the key and the weapon guid the value, so the id and guid lists line up by
        // index.
        foreach (KeyValuePair<int, string> kvp in data.playersActiveWeaponSaveData)
        {
            activeWeaponGuidList.Add(kvp.Value);
            activeWeaponPlayerIdList.Add(kvp.Key);
        }
        info.AddValue("activeWeaponGuids", activeWeaponGuidList, typeof(List<string>));
        info.AddValue("activeWeaponPlayerIDData", activeWeaponPlayerIdList, typeof(List<int>));
    }

    public override object SetObjData(object obj, SerializationInfo info, StreamingContext context, ISurrogateSelector selector)
    {
        // The formatter's object is filled in place and returned.
        var saveGameEquipmentData = (SaveGameEquipmentData)obj;
        var result = new Dictionary<string, int>();
        var equipmentGuids = (List<string>)info.GetValue("guids", typeof(List<string>));
        var equipmentTierData = (List<int>)info.GetValue("data", typeof(List<int>));
        //get the equipped data, though we don't need it since it gets loaded after the save data has been applied
        saveGameEquipmentData.equippedEquipmentData = (List<List<string>>)info.GetValue("equippedGuids", typeof(List<List<string>>));

        for (int i = 0; i < equipmentGuids.Count; i++)
        {
            // The indexer overwrites a repeated guid, so the last tier wins, e.g. guids A, A with
            // tiers 1, 2 load as A mapped to 2.
            result[equipmentGuids[i]] = equipmentTierData[i];
        }
        saveGameEquipmentData.equipmentSaveData = result;

        var activeWeaponData = new Dictionary<int, string>();

        List<string> activeWeaponGUIDs = (List<string>)info.GetValue("activeWeaponGuids", typeof(List<string>));
        List<int> activeWeaponPlayerIDs = (List<int>)info.GetValue("activeWeaponPlayerIDData", typeof(List<int>));

        for (int i = 0; i < activeWeaponGUIDs.Count; i++)
        {
            // A repeated player id keeps its last guid instead of throwing.
            activeWeaponData[activeWeaponPlayerIDs[i]] = activeWeaponGUIDs[i];
        }

        saveGameEquipmentData.playersActiveWeaponSaveData = activeWeaponData;

        return saveGameEquipmentData;
    }
}

/// <summary>
/// Writes spell levels keyed by guid as two parallel lists, and writes the equipped spell guid
/// lists and their input map as whole nested lists.
/// </summary>
public class SaveGameSpellDataSurrogate : SurrogateBase
{
    static List<string> guidList;
    static List<int> dataList;

    public SaveGameSpellDataSurrogate()
    {
        if (guidList == null)
        {
            guidList = new List<string>(8);
        }
        if (dataList == null)
        {
            dataList = new List<int>(8);
        }
    }

    public override void GetObjData(object obj, SerializationInfo info, StreamingContext context)
    {
        var data = (SaveGameSpellData)obj;
        guidList.Clear();
        dataList.Clear();
        foreach (var kvp in data.spellSaveData)
        {
            guidList.Add(kvp.Key);
            dataList.Add(kvp.Value);
        }
        info.AddValue("guids", guidList, typeof(List<string>));
        info.AddValue("data", dataList, typeof(List<int>));

        info.AddValue("equippedGuids", data.equippedSpellData, typeof(List<List<string>>));
        // The input map is stored separately from the equipped guids, and loading reads both back
        // by their own names.
        info.AddValue("equippedSpellDataInputMap", data.equippedSpellDataInputMap, typeof(List<List<int>>));
    }

    public override object SetObjData(object obj, SerializationInfo info, StreamingContext context, ISurrogateSelector selector)
    {
        var saveGameSpellData = (SaveGameSpellData)obj;
        var result = new Dictionary<string, int>();
        var guids = (List<string>)info.GetValue("guids", typeof(List<string>));
        var data = (List<int>)info.GetValue("data", typeof(List<int>));

        //get the equipped data, though we don't need it since it gets loaded after the save data has been applied
        saveGameSpellData.equippedSpellData = (List<List<string>>)info.GetValue("equippedGuids", typeof(List<List<string>>));
        saveGameSpellData.equippedSpellDataInputMap = (List<List<int>>)info.GetValue("equippedSpellDataInputMap", typeof(List<List<int>>));

        for (int i = 0; i < guids.Count; i++)
        {
            // A repeated guid keeps its last level, because the indexer overwrites instead of
            // throwing.
            result[guids[i]] = data[i];
        }
        saveGameSpellData.spellSaveData = result;

        return saveGameSpellData;
    }
}

/// <summary>
/// Writes ship spell levels keyed by guid as two lists, plus the equipped ship spell guids as a
/// third list that loading accepts as absent.
/// </summary>
public class SaveGameShipSpellDataSurrogate : SurrogateBase
{
    static List<string> guidList;
    static List<int> dataList;
    static List<string> equippedList;

    public SaveGameShipSpellDataSurrogate()
    {
        if (guidList == null)
        {
            guidList = new List<string>(8);
        }
        if (dataList == null)
        {
            dataList = new List<int>(8);
        }
        if (equippedList == null)
        {
            equippedList = new List<string>(8);
        }
    }

    public override void GetObjData(object obj, SerializationInfo info, StreamingContext context)
    {
        var data = (SaveGameShipSpellData)obj;
        guidList.Clear();
        dataList.Clear();
        foreach (var kvp in data.shipSpellSaveData)
        {
            guidList.Add(kvp.Key);
            dataList.Add(kvp.Value);
        }

        equippedList.Clear();
        // This collection is null after a load where the key was missing, and then nothing is added.
        if (data.equippedShipSpellSaveData != null)
        {
            foreach (var equippedStr in data.equippedShipSpellSaveData)
            {
                equippedList.Add(equippedStr);
            }
        }

        info.AddValue("guids", guidList, typeof(List<string>));
        info.AddValue("data", dataList, typeof(List<int>));
        // The equipped entry is written on every save, as an empty list when nothing is equipped.
        info.AddValue("equippedGuids", equippedList, typeof(List<string>));
    }

    public override object SetObjData(object obj, SerializationInfo info, StreamingContext context, ISurrogateSelector selector)
    {
        var saveGameShipSpellData = (SaveGameShipSpellData)obj;
        var result = new Dictionary<string, int>();
        var guids = (List<string>)info.GetValue("guids", typeof(List<string>));
        var data = (List<int>)info.GetValue("data", typeof(List<int>));

        // GetValue throws SerializationException when stored data has no equippedGuids entry, and
        // the catch below turns that case into null.
        try
        {
            //get the equipped data, though we don't need it since it gets loaded after the save data has been applied
            saveGameShipSpellData.equippedShipSpellSaveData = (List<string>)info.GetValue("equippedGuids", typeof(List<string>));
        }
        catch (SerializationException)
        {
            //We don't have any ship spell equipped, move on since we don't need the equipped data.
            saveGameShipSpellData.equippedShipSpellSaveData = null;
        }

        for (int i = 0; i < guids.Count; i++)
        {
            // A repeated guid keeps its last level.
            result[guids[i]] = data[i];
        }
        saveGameShipSpellData.shipSpellSaveData = result;

        return saveGameShipSpellData;
    }
}

/// <summary>
/// Writes the awarded and used quest item guids as two string lists and assigns the loaded lists
/// straight back.
/// </summary>
public class SaveGameQuestItemDataSurrogate : SurrogateBase
{
    static List<string> guidList;
    static List<string> usedGuidList;
    public SaveGameQuestItemDataSurrogate()
    {
        if (guidList == null)
        {
            guidList = new List<string>(16);
        }

        if (usedGuidList == null)
        {
            usedGuidList = new List<string>(16);
        }
    }

    public override void GetObjData(object obj, SerializationInfo info, StreamingContext context)
    {
        var saveGameQuestItemData = (SaveGameQuestItemData)obj;
        guidList.Clear();

        // Each collection is copied item by item into its static list before it is stored.
        foreach (var itemString in saveGameQuestItemData.awardedQuestItemData)
        {
            guidList.Add(itemString);
        }

        info.AddValue("awardedGuids", guidList, typeof(List<string>));

        usedGuidList.Clear();
        foreach (var usedItemString in saveGameQuestItemData.usedQuestItemData)
        {
            usedGuidList.Add(usedItemString);
        }

        info.AddValue("usedGuids", usedGuidList, typeof(List<string>));
    }

    public override object SetObjData(object obj, SerializationInfo info, StreamingContext context, ISurrogateSelector selector)
    {
        var saveGameQuestItemData = (SaveGameQuestItemData)obj;
        saveGameQuestItemData.awardedQuestItemData = (List<string>)info.GetValue("awardedGuids", typeof(List<string>));
        saveGameQuestItemData.usedQuestItemData = (List<string>)info.GetValue("usedGuids", typeof(List<string>));

        return saveGameQuestItemData;
    }
}

/// <summary>
/// Writes quest states keyed by guid as a guid list and a QuestSaveData list at matching indexes.
/// </summary>
public class SaveGameQuestDataSurrogate : SurrogateBase
{
    static List<string> guidList;
    static List<QuestSaveData> dataList;

    public SaveGameQuestDataSurrogate()
    {
        if (guidList == null)
        {
            guidList = new List<string>(32);
        }
        if (dataList == null)
        {
            dataList = new List<QuestSaveData>(32);
        }
    }

    public override void GetObjData(object obj, SerializationInfo info, StreamingContext context)
    {
        var data = (SaveGameQuestData)obj;
        guidList.Clear();
        dataList.Clear();
        foreach (var kvp in data.questStates)
        {
            guidList.Add(kvp.Key);
            dataList.Add(kvp.Value);
        }
        info.AddValue("guids", guidList, typeof(List<string>));
        // The QuestSaveData values are passed to the formatter as they are, so their own fields go
        // through the formatter's usual handling.
        info.AddValue("data", dataList, typeof(List<QuestSaveData>));
    }

    public override object SetObjData(object obj, SerializationInfo info, StreamingContext context, ISurrogateSelector selector)
    {
        var saveGameQuestData = (SaveGameQuestData)obj;
        var result = new Dictionary<string, QuestSaveData>();
        var guids = (List<string>)info.GetValue("guids", typeof(List<string>));
        var data = (List<QuestSaveData>)info.GetValue("data", typeof(List<QuestSaveData>));
        for (int i = 0; i < guids.Count; i++)
        {
            // A repeated guid keeps its last state.
            result[guids[i]] = data[i];
        }
        saveGameQuestData.questStates = result;

        return saveGameQuestData;
    }
}

/// <summary>
/// Saves key entries as their guid alone and resolves them through the key database on load.
/// </summary>
public class KeyDataSurrogate : SurrogateDatabaseEntry<KeyDatabase, KeyData>
{
    protected override KeyDatabase Instance => KeyDatabase.Instance;
}

/// <summary>
/// Saves chest ids as their guid alone and resolves them through the chest database on load.
/// </summary>
public class ChestIdSurrogate : SurrogateDatabaseEntry<ChestDatabase, ChestID>
{
    protected override ChestDatabase Instance => ChestDatabase.Instance;
}

/// <summary>
/// Writes unlocked ship blueprint levels keyed by guid as two lists, plus the equipped blueprint
/// guids as a third list.
/// </summary>
public class SaveGameShipBlueprintLevelItemDataSurrogate : SurrogateBase
{
    static List<string> guidList;
    static List<int> dataList;
    static List<string> equippedGuidList;

    public SaveGameShipBlueprintLevelItemDataSurrogate()
    {
        if (guidList == null)
        {
            guidList = new List<string>(8);
        }
        if (dataList == null)
        {
            dataList = new List<int>(8);
        }
        if (equippedGuidList == null)
        {
            equippedGuidList = new List<string>(4);
        }
    }

    public override void GetObjData(object obj, SerializationInfo info, StreamingContext context)
    {
        var saveGameShipBlueprintLevelData = (SaveGameShipBlueprintLevelData)obj;
        guidList.Clear();
        dataList.Clear();
        foreach (var kvp in saveGameShipBlueprintLevelData.unlockedShipBlueprintLevelData)
        {
            guidList.Add(kvp.Key);
            dataList.Add(kvp.Value);
        }

        equippedGuidList.Clear();
        foreach (var equippedBlueprintString in saveGameShipBlueprintLevelData.equippedShipBlueprintData)
        {
            equippedGuidList.Add(equippedBlueprintString);
        }


        info.AddValue("unlockedGuids", guidList, typeof(List<string>));
        info.AddValue("data", dataList, typeof(List<int>));
        info.AddValue("equippedGuids", equippedGuidList, typeof(List<string>));
    }

    public override object SetObjData(object obj, SerializationInfo info, StreamingContext context, ISurrogateSelector selector)
    {
        var saveGameShipBlueprintLevelData = (SaveGameShipBlueprintLevelData)obj;
        // A new dictionary replaces any earlier one before entries are added.
        saveGameShipBlueprintLevelData.unlockedShipBlueprintLevelData = new Dictionary<string, int>();
        var unlockedGuids = (List<string>)info.GetValue("unlockedGuids", typeof(List<string>));
        var data = (List<int>)info.GetValue("data", typeof(List<int>));

        saveGameShipBlueprintLevelData.equippedShipBlueprintData = (List<string>)info.GetValue("equippedGuids", typeof(List<string>));

        for (int i = 0; i < unlockedGuids.Count; i++)
        {
            // Add throws on a repeated guid, unlike the indexer in the other surrogates here, and
            // SurrogateBase logs and rethrows that exception.
            saveGameShipBlueprintLevelData.unlockedShipBlueprintLevelData.Add(unlockedGuids[i], data[i]);
        }

        return saveGameShipBlueprintLevelData;
    }
}

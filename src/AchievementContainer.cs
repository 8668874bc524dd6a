using System;
using ProjectStar;
using UnityEngine;

/// <summary>
/// Index of achievement assets: by numeric id, by linked condition and by key guid. Each
/// achievement is in the key index or the condition index, never both.
/// </summary>
public class AchievementContainer : AddressableSingletonScriptableObject<AchievementContainer>
{
    [System.Serializable]
    public class AchievementCollection : SerializableKeyedCollection<Int32, AchievementData>
    {
        protected override Int32 GetKeyForItem(AchievementData item)
        {
            return item.achievementID;
        }
    }

    [System.Serializable]
    public class AchievementDataHashSet : SerializableHashSet<AchievementData> 
    {
    }

    [System.Serializable]
    public class ConditionalAchievementDictionary : UnitySerializedDictionary<AchievementCondition, AchievementDataHashSet>
    {
    }

    [System.Serializable]
    public class KeyAchievementDictionary : UnitySerializedDictionary<string, AchievementDataHashSet>
    {
    }

    [SerializeField]
    public AchievementCollection collection = new AchievementCollection();

    [SerializeField]
    ConditionalAchievementDictionary conditionalDictionary = new ConditionalAchievementDictionary();

    [SerializeField]
    KeyAchievementDictionary keyDictionary = new KeyAchievementDictionary();


    /// <summary>
    /// Returns null when no achievement has the id.
    /// </summary>
    public AchievementData GetAchievement(Int32 achievementId)
    {
        AchievementData retVal;
        collection.TryGetValue(achievementId, out retVal);
        return retVal;
    }

    /// <summary>
    /// An unknown condition yields a fresh empty set, so callers can iterate without a null check.
    /// </summary>
    public AchievementDataHashSet GetAchievementsWithCondition(AchievementCondition condition)
    {
        AchievementDataHashSet retVal;
        if (conditionalDictionary.TryGetValue(condition, out retVal))
        {
            return retVal;
        }

        return new AchievementDataHashSet();
    }

    public AchievementDataHashSet GetAchievementsWithKey(KeyData key)
    {
        return GetAchievementsWithKey(key.Guid);
    }

    /// <summary>
    /// As with conditions, an unknown guid yields a fresh empty set instead of null.
    /// </summary>
    public AchievementDataHashSet GetAchievementsWithKey(string keyGuid)
    {
        AchievementDataHashSet retVal;
        if (keyDictionary.TryGetValue(keyGuid, out retVal))
        {
            return retVal;
        }

        return new AchievementDataHashSet();
    }

    /// <summary>
    /// Adding the same id twice to the keyed collection is expected to throw, so call this once per
    /// asset.
    /// </summary>
    void AddToList(AchievementData data)
    {
        collection.Add(data);
        AddToKeyedDict(data);
        AddToConditionalDict(data);
    }

    /// <summary>
    /// One achievement is filed under every key it lists, so collecting any of those keys
    /// re-evaluates it.
    /// </summary>
    void AddToKeyedDict(AchievementData data)
    {
        if (!data.linkedToKeys)
        {
            return;
        }
        foreach(var i in data.LinkedKeys)
        {
            if (!keyDictionary.ContainsKey(i.Guid))
            {
                keyDictionary[i.Guid] = new AchievementDataHashSet();
            }
            keyDictionary[i.Guid].Add(data);
        }
    }

    /// <summary>
    /// Key-linked achievements are skipped here, so they never show up in condition lookups.
    /// </summary>
    void AddToConditionalDict(AchievementData data)
    {
        if (data.linkedToKeys)
        {
            return;
        }

        if (!conditionalDictionary.ContainsKey(data.LinkedCondition))
        {
            conditionalDictionary[data.LinkedCondition] = new AchievementDataHashSet();
        }
        conditionalDictionary[data.LinkedCondition].Add(data);
    }
}

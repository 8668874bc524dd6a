using Gardaro;
using UnityEngine;

/// <summary>
/// An achievement is either key-linked (progress is how many listed keys the save holds) or
/// condition-linked (progress is a tracker counter against a threshold).
/// </summary>
[System.Serializable]
public class AchievementData : ScriptableObject
{
    [System.Serializable]
    public class KeyDataHashSet : SerializableHashSet<KeyData> 
    {
    }
    public int achievementID = 0;
    public string achievementName;
    [TextArea]
    public string description;
    public Sprite icon;

    public bool linkedToKeys = false;
    [SerializeField] KeyDataHashSet _linkedKeys;
    [SerializeField] AchievementCondition _linkedCondition;
    [SerializeField] int _conditionThresholdValue;
    [TextArea]
    public string comments;

    bool NotLinkedToKeys { get { return !linkedToKeys; } }

    /// <summary>
    /// Null for condition-linked achievements; callers must check linkedToKeys first.
    /// </summary>
    public KeyDataHashSet LinkedKeys
    {
        get 
        {
            if (!linkedToKeys) { return null; } 
            else { return _linkedKeys; }
        } 
    }

    /// <summary>
    /// Key-linked achievements report NONE, which keeps them out of the condition index.
    /// </summary>
    public AchievementCondition LinkedCondition 
    { 
        get 
        { 
            if (NotLinkedToKeys) { return _linkedCondition; } 
            else { return AchievementCondition.NONE; }
        } 
    }

    public string LinkedStatName
    {
        get { return GetLinkedStatName(); }
    }

    /// <summary>
    /// For key-linked achievements the threshold is the key count, so all keys are required: 5
    /// linked keys need 5 collected.
    /// </summary>
    public int ConditionThresholdValue
    {
        get
        {
            if (!linkedToKeys)
            {
                return _conditionThresholdValue;
            }
            return _linkedKeys.Count;
        }
    }

    /// <summary>
    /// Only condition-linked achievements push a stat value to the platform.
    /// </summary>
    public bool HasLinkedStat()
    {
        return !linkedToKeys;
    }

    string GetLinkedStatName()
    {
        if (!HasLinkedStat()) { return ""; }
        return AchievementUtility.Name(LinkedCondition);
    }
}

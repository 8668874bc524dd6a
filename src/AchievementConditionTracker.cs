using Gardaro;
using UnityEngine;

[System.Serializable]
public class AchievementTrackerDictionary : UnitySerializedDictionary<AchievementCondition, int>
{
}

/// <summary>
/// Serializable per-save counters, one int per achievement condition; a condition never stored
/// reads as 0.
/// </summary>
[System.Serializable]
public class AchievementConditionTracker
{
    [SerializeField]
    private AchievementTrackerDictionary dict = new AchievementTrackerDictionary();

    public int this [AchievementCondition condition]
    {
        get
        {
            return GetValue(condition);
        }
        set
        {
            SetValue(condition, value);
        }
    }

    /// <summary>
    /// Increment the achievement tracker counter based on achievement condition
    /// </summary>
    /// <param name="condition"></param>
    /// <param name="value"></param>
    public void AddValue(AchievementCondition condition, int value)
    {
        // The first add for a condition stores the value; later adds increment it. Both
        // re-evaluate during play.
        if (!dict.ContainsKey(condition))
        {
            dict[condition] = value;
        }
        else
        {
            dict[condition] += value;
        }

        // Re-evaluation happens only in game, so counters set while loading or in menus never
        // reach the platform.
        if (Contexts.sharedInstance.gameState.isInGame)
        {
            AchievementManager.Instance?.UpdateAchievementsWithCondition(condition);
        }
    }

    /// <summary>
    /// Gets achievement tracker counter based on achievement condition
    /// </summary>
    /// <param name="condition"></param>
    /// <returns></returns>
    public int GetValue(AchievementCondition condition)
    {
        if (dict.ContainsKey(condition))
        {
            return dict[condition];
        }
        return 0;
    }

    /// <summary>
    /// Sets achievement tracker counter based on achievement condition
    /// </summary>
    /// <param name="condition"></param>
    /// <param name="value"></param>
    /// <returns></returns>
    public void SetValue(AchievementCondition condition, int value)
    {
        dict[condition] = value;
        if (Contexts.sharedInstance.gameState.isInGame)
        {
            AchievementManager.Instance?.UpdateAchievementsWithCondition(condition);
        }
    }
}

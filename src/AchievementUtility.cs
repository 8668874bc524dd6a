using UnityEngine;

public static class AchievementUtility
{
    /// <summary>
    /// The enum member name is the platform stat name, so renaming a member changes the stat that
    /// gets reported.
    /// </summary>
    public static string Name(this AchievementCondition condition)
    {
        return condition.ToString();
    }
}

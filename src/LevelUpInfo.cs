/*
 * Serializable level-up payload holding the new level, set through its constructor.
 */
using UnityEngine;

[System.Serializable]
public class LevelUpInfo
{
    public int newLevel;

    public LevelUpInfo(int level)
    {
        this.newLevel = level;
    }
}

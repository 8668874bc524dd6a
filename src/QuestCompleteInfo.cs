/*
 * Serializable quest reward payload holding gold and experience amounts given at construction.
 */
using UnityEngine;

[System.Serializable]
public class QuestCompleteInfo
{
    public int goldReward;
    public int expReward;

    public QuestCompleteInfo(int gold, int exp)
    {
        this.goldReward = gold;
        this.expReward = exp;
    }
}

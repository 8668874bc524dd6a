/*
 * Marks a quest given as a field, rather than the owner's quest, as complete by adding its
 * completion key to the save file. On first completion it raises the completed-quests achievement
 * counter and, for hidden-item quests, the hidden-items counter. Unlike QuestComplete, it does not
 * remove points of interest, call the quest's completion handler or autosave.
 */
using System;
using HutongGames.PlayMaker;
using ProjectStar;
using Gardaro;

[ActionCategory("Custom - Quests")]
public class QuestCompleteExternal : FsmStateAction
{
    [UIHint(UIHint.Variable)]
    public QuestData questData;
    public override void OnEnter()
    {
        // On repeat runs the key is already present, so nothing changes.
        if (!SaveGameKeyData.currSaveFileInstance.ContainsKey(questData.questCompleteKey))
        {
            SaveGameKeyData.currSaveFileInstance.AddKey(questData.questCompleteKey);
            SingletonMonoBehaviour<SaveGameManager>.Instance.currSaveSlot.achievementTracker[AchievementCondition.COMPLETE_QUESTS_COUNT] += 1;
            if (AddressableSingletonScriptableObject<QuestDatabase>.Instance.hiddenItemQuestList.Contains(questData))
            {
                SingletonMonoBehaviour<SaveGameManager>.Instance.currSaveSlot.achievementTracker[AchievementCondition.FIND_HIDDEN_ITEMS] += 1;
            }
        }
        Finish();
    }

    public override string ErrorCheck()
    {
        if (questData == null)
        {
            return "Quest Data cannot be empty!";
        }
        return "";
    }
}

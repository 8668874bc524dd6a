/*
 * Removes a quest's entry from the quest checkpoint table: the owning quest on enter, and the
 * quest passed in on fast-forward.
 */
using Gardaro;
using HutongGames.PlayMaker;
using ProjectStar;

[ActionCategory("Custom - Quests")]
[Note("[ This is an explicit action to clear quest checkpoint (quest marker on map will disappear), the default behaviour of quest complete clearing quest checkpoint remains ]")]
public class QuestCheckpointClear : FsmStateAction, IActionFastForwardable
{
    public override void OnEnter()
    {
        QuestData questData = null;
        // Without a QuestBehaviour on the owner nothing is removed, but the action still finishes.
        if (Owner.TryGetComponent(out QuestBehaviour questBehaviour))
        {
            questData = questBehaviour.questData;
            AddressableSingletonScriptableObject<QuestCheckpointDatabase>.Instance.RemoveEntryFromQuestCheckpointTable(questData);
        }

        Finish();
    }

    public void OnFastForward(QuestBehaviour quest)
    {
        // On fast-forward the quest comes from the caller rather than the owner, and Finish is not
        // called.
        AddressableSingletonScriptableObject<QuestCheckpointDatabase>.Instance.RemoveEntryFromQuestCheckpointTable(quest.questData);
    }
}

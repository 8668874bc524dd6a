/*
 * Asks the shared PointOfInterestHandler to remove the owning quest's points of interest, both on
 * enter and on fast-forward.
 */
using HutongGames.PlayMaker;
using ProjectStar;
using Gardaro;

[ActionCategory("Custom - Quests")]
public class QuestClearAllPointsOfInterest : FsmStateAction, IActionFastForwardable
{
    public override void OnEnter()
    {
        ClearAllPointsOfInterest();
        Finish();
    }

    public void OnFastForward(QuestBehaviour quest)
    {
        ClearAllPointsOfInterest();
    }

    void ClearAllPointsOfInterest()
    {
        // If the owner has no QuestBehaviour, null quest data is passed to the handler.
        QuestData questData = null;
        if (Owner.TryGetComponent(out QuestBehaviour questBehaviour))
        {
            questData = questBehaviour.questData;
        }

        AddressableSingletonScriptableObject<PointOfInterestHandler>.Instance.RemoveQuestPointsOfInterest(questData);
    }
}

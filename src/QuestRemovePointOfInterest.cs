/*
 * Removes the point-of-interest marker for the target GameObject through the shared handler, both
 * on enter and on quest fast-forward; QuestAddPointOfInterest creates these markers.
 */
using HutongGames.PlayMaker;
using ProjectStar;
using Gardaro;

[ActionCategory("Custom - Quests")]
public class QuestRemovePointOfInterest : FsmStateAction, IActionFastForwardable
{
    public FsmGameObject targetObj;

    public override void OnEnter()
    {
        RemovePointOfInterest();
        Finish();
    }

    public void OnFastForward(QuestBehaviour quest)
    {
        RemovePointOfInterest();
    }

    void RemovePointOfInterest()
    {
        AddressableSingletonScriptableObject<PointOfInterestHandler>.Instance.RemovePointOfInterest(targetObj.Value);
    }
}

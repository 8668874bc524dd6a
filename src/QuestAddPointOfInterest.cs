/*
 * Places a point-of-interest marker for a target GameObject, both on enter and on quest
 * fast-forward. The marker is linked to the owning quest when the FSM owner has a QuestBehaviour.
 * The handler returns an existing marker or adds a new one, and the marker is moved to the
 * target's position plus an offset.
 */
using HutongGames.PlayMaker;
using ProjectStar;
using Gardaro;
using UnityEngine;

[ActionCategory("Custom - Quests")]
public class QuestAddPointOfInterest : FsmStateAction, IActionFastForwardable
{
    public FsmGameObject targetObj;
    /// <summary>
    /// The default offset puts the marker half a unit along x and one unit above the target, so a
    /// target at (2,0,5) gives (2.5,1,5).
    /// </summary>
    public Vector3 pointOfInterestOffset = new Vector3(0.5f, 1, 0);

    public override void OnEnter()
    {
        AddPointOfInterest();
        Finish();
    }

    public void OnFastForward(QuestBehaviour quest)
    {
        AddPointOfInterest();
    }

    void AddPointOfInterest()
    {
        if (targetObj.Value == null)
        {
            return;
        }

        // questData stays null when the owner has no QuestBehaviour, and that null is passed on to
        // the handler.
        QuestData questData = null;
        if (Owner.TryGetComponent(out QuestBehaviour questBehaviour))
        {
            questData = questBehaviour.questData;
        }

        var pointOfInterestHandler = AddressableSingletonScriptableObject<PointOfInterestHandler>.Instance;
        var poiUiGameObject = pointOfInterestHandler.AddOrGetPointOfInterest(targetObj.Value, questData);
        poiUiGameObject.transform.position = targetObj.Value.transform.position + pointOfInterestOffset;
    }
}

/*
 * Waits until the poster's reward chest id appears in the saved chest ids. It checks once on entry
 * and then on every update, and finishes the state once the id is found.
 */
using HutongGames.PlayMaker;
using ProjectStar;

[ActionCategory("Custom - Wanted Posters")]
public class WantedPosterWaitForChestOpen : WantedPosterFSMBase
{
    private ChestID chestID;

    public override void OnEnter()
    {
        // Update calls are switched on for this FSM while waiting and switched off again in
        // OnExit.
        PlayMakerUtils.UpdateFsmUpdateStatus(Fsm, true);

        chestID = wantedPosterData.reward.rewardChestId;

        // The entry check finishes at once when the chest was already opened.
        if (SaveGameChestID.currSaveFileInstance.ContainsKey(chestID))
        {
            OnComplete();
        }
    }

    public override void OnUpdate()
    {
        if (SaveGameChestID.currSaveFileInstance.ContainsKey(chestID))
        {
            OnComplete();
        }
    }

    public override void OnExit()
    {
        PlayMakerUtils.UpdateFsmUpdateStatus(Fsm, false);
        PlayMakerUtils.UpdateFsmThisFrame(Fsm);
    }

    private void OnComplete()
    {
        Finish();
    }
}

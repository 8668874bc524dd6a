/*
 * Sends one of three events from the poster's save state: claimed if the poster is in the saved
 * poster list, unclaimed if only its required key is owned, otherwise incomplete.
 */
using HutongGames.PlayMaker;

[ActionCategory("Custom - Wanted Posters")]
public class WantedPosterCheckCompletionStatus : WantedPosterFSMBase
{
    public FsmEvent onIncompleteEvent;
    public FsmEvent onUnclaimedEvent;
    public FsmEvent onClaimedEvent;

    public override void OnEnter()
    {
        FsmEvent eventToCall;

        // Claimed is checked first, so a claimed poster reports claimed whether or not the key is
        // held.
        if (SaveGameTavernWantedPosterData.currSaveFileInstance.ContainsPoster(wantedPosterData))
        {
            eventToCall = onClaimedEvent;
        }
        else if (SaveGameKeyData.currSaveFileInstance.ContainsKey(wantedPosterData.requiredKeyToComplete))
        {
            eventToCall = onUnclaimedEvent;
        }
        else
        {
            eventToCall = onIncompleteEvent;
        }

        Fsm.Event(eventToCall);

        Finish();
    }
}

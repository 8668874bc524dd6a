/*
 * Sets the poster's visual state over transitionDuration seconds. The state is either the manually
 * chosen one or, with calculateCorrectState on, one derived from the save in the same order as
 * WantedPosterCheckCompletionStatus.
 */
using HutongGames.PlayMaker;
using UnityEngine;

[ActionCategory("Custom - Wanted Posters")]
public class WantedPosterSetVisualsState : WantedPosterFSMBase
{
    public bool calculateCorrectState = true;

    [HideIf("IsCalculateCorrectState")]
    public WantedPosterState stateToSetManually;

    public float transitionDuration = 0.3f;

    /// <summary>
    /// Used by the HideIf attribute to hide the manual state field while calculation is on.
    /// </summary>
    public bool IsCalculateCorrectState()
    {
        return calculateCorrectState;
    }

    public override void OnEnter()
    {
        // The manual value is the default and is replaced whenever calculation is on.
        WantedPosterState stateToSet = stateToSetManually;

        if (calculateCorrectState)
        {
            if (SaveGameTavernWantedPosterData.currSaveFileInstance.ContainsPoster(wantedPosterData))
            {
                stateToSet = WantedPosterState.COMPLETE_CLAIMED;
            }
            else if (SaveGameKeyData.currSaveFileInstance.ContainsKey(wantedPosterData.requiredKeyToComplete))
            {
                stateToSet = WantedPosterState.COMPLETE_UNCLAIMED;
            }
            else
            {
                stateToSet = WantedPosterState.INCOMPLETE;
            }
        }

        wantedPoster.SetPosterState(stateToSet, transitionDuration);

        Finish();
    }
}

/*
 * Copies the poster's target name, gold bounty and location text into FSM string variables.
 */
using HutongGames.PlayMaker;
using UnityEngine;

[ActionCategory("Custom - Wanted Posters")]
public class WantedPosterGetTextInfo : WantedPosterFSMBase
{
    [UIHint(UIHint.Variable)]
    public FsmString storeTargetName;

    [UIHint(UIHint.Variable)]
    public FsmString storeTargetGoldBounty;

    [UIHint(UIHint.Variable)]
    public FsmString storeTargetLocation;

    public override void OnEnter()
    {   
        storeTargetName.Value = wantedPosterData.PosterTargetName;
        storeTargetGoldBounty.Value = wantedPosterData.reward.baseGoldReward.ToString();
        // Example: a bounty of 500 at New Game Plus level 2 reads "500(x3)", showing the level
        // plus one.
        if (GameplayHelper.GetNewGamePlusLevel() > 0)
        {
            storeTargetGoldBounty.Value += $"(x{GameplayHelper.GetNewGamePlusLevel() + 1})";
        }
        storeTargetLocation.Value = wantedPosterData.TargetWorldLocationDescription;

        Finish();
    }
}

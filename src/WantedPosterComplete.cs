/*
 * Marks the poster completed: it records the poster in the save and grants the reward key when one
 * is set. It also adds one to the wanted-posters achievement counter and switches the visuals to
 * completed-and-claimed over 0.3 seconds.
 */
using Gardaro;
using HutongGames.PlayMaker;
using UnityEngine;

[ActionCategory("Custom - Wanted Posters")]
public class WantedPosterComplete : WantedPosterFSMBase
{
    public override void OnEnter()
    {
        SaveGameTavernWantedPosterData.currSaveFileInstance.AddPoster(wantedPosterData);

        if (wantedPosterData.reward.rewardedKey != null)
        {
            SaveGameKeyData.currSaveFileInstance.AddKey(wantedPosterData.reward.rewardedKey);
        }

        SingletonMonoBehaviour<SaveGameManager>.Instance.currSaveSlot.achievementTracker
            [AchievementCondition.WANTED_POSTERS_COMPLETED] += 1;

        wantedPoster.UpdatePosterRenderers(WantedPosterState.COMPLETE_CLAIMED, 0.3f);

        Finish();
    }
}

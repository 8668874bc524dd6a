/*
 * PlayMaker action that reports the latest cleared tower wave from the game context and the
 * previous best from the current save slot.
 */
using HutongGames.PlayMaker;

[ActionCategory("Custom - Infinity Tower")]
public class InfinityTowerGetRecords : FsmStateAction
{
	[UIHint(UIHint.Variable)]
	public FsmInt latestWaveReached;

	[UIHint(UIHint.Variable)]
	public FsmInt highestWaveReachedPreviously;

	public override void OnEnter()
	{
		int highestWave = SaveGameManager.Instance.currSaveSlot.infinityTowerHighestFloorReachedPreviously;

		// Each output is written only when its variable is assigned.
		if (!latestWaveReached.IsNone)
		{
			// If no cleared-wave component exists yet, the latest wave reads as 0.
			int latestWave = Contexts.sharedInstance.game.hasLatestInfinityTowerClearedWave ? Contexts.sharedInstance.game.latestInfinityTowerClearedWave.value : 0;
			latestWaveReached.Value = latestWave;
		}

		if (!highestWaveReachedPreviously.IsNone)
		{
			highestWaveReachedPreviously.Value = highestWave;
		}
		
		Finish();
	}
}

/*
 * PlayMaker action that branches on the spawner's batch progress.
 */
using HutongGames.PlayMaker;

[ActionCategory("Custom - Infinity Tower")]
public class InfinityTowerCheckIfBatchCleared : InfinityTowerFSMActionBase
{
	public int batchNum;
	public FsmEvent batchClearedEvent;
	public FsmEvent batchNotClearedEvent;

	public override void OnEnter()
	{
		// Cleared when past batchNum, or on it with the batch cleared; example: currBatch 3 with
		// batchNum 2 counts as cleared.
		if (spawnerManager.currBatch > batchNum || (spawnerManager.currBatch == batchNum && spawnerManager.currBatchCleared))
		{
			Fsm.Event(batchClearedEvent);
		}
		else
		{
			Fsm.Event(batchNotClearedEvent);
		}
		
		Finish();
	}
}

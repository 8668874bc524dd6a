/*
 * PlayMaker action that waits until the assigned spawner reports that batch number batch is
 * complete. It finishes at once if the current batch is already at or past that number. Otherwise
 * it listens to onBatchComplete and unsubscribes when a matching batch arrives or the action is
 * disabled.
 */
using HutongGames.PlayMaker;

[ActionCategory("Custom - Infinity Tower")]
[NoteAttribute("Note that this action will also complete if we're already past the batch that we're waiting for. \nThis is to prevent softlocking.")]
public class InfinityTowerWaitForBatchClear : FsmStateAction, IActionOnDisable
{
	public InfinityTowerSpawnerManager spawnerManager;
	public float batch;
	
	public override void OnEnter()
	{
		if (spawnerManager.currBatch >= batch)
		{
			Finish();
			return;
		}
			
		spawnerManager.onBatchComplete.AddListener(BatchCompleteCheck);
	}

	private void BatchCompleteCheck(int batchNum)
	{
		// Earlier batches are ignored; example: waiting for 3, a report of 2 keeps listening,
		// while 3 or more finishes.
		if (batchNum < batch)
			return;
		
		spawnerManager.onBatchComplete.RemoveListener(BatchCompleteCheck);
		Finish();
	}

	public void OnDisabled()
	{
		spawnerManager.onBatchComplete.RemoveListener(BatchCompleteCheck);
	}

	public override string ErrorCheck()
	{
		if (spawnerManager == null)
		{
			return $"Spawner Manager can't be null, please assign either the finite or infinite spawner manager.";
		}

		return "";
	}
}

/*
 * PlayMaker action that asks the spawner to prepare the next wave. From the spawner's callback it
 * fires one of three events, depending on whether the batch is cleared and whether that batch is
 * marked noPause.
 */
using HutongGames.PlayMaker;

[ActionCategory("Custom - Infinity Tower")]
public class InfinityTowerStartNextWave : InfinityTowerFSMActionBase
{
    [Tooltip("The event to run if the batch of waves hasn't completed yet.")]
    public FsmEvent onBatchOngoing;

    [Tooltip("The event to run if the batch is completed (i.e. this is the last wave in the batch).")]
    public FsmEvent onBatchCleared;

    [Tooltip("The event to run if the batch is completed, but is marked as a non-pause batch.")]
    public FsmEvent onBatchClearedNoPause;

    public override void OnEnter()
    {
        spawnerManager.PrepareNextWave(data =>
        {
            if (data.batchCleared)
            {
                if (spawnerManager.GetCurrentBatch().noPause)
                    Fsm.Event(onBatchClearedNoPause);
                else
                    Fsm.Event(onBatchCleared);
            }
            else
            {
                Fsm.Event(onBatchOngoing);
            }
        });
        
        // Finishing does not wait for the callback; the chosen event is sent whenever
        // PrepareNextWave invokes it.
        Finish();
    }
}

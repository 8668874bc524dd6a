/*
 * PlayMaker action that checks every update and finishes once the spawner marks the wave fully
 * cleared.
 */
using HutongGames.PlayMaker;

[ActionCategory("Custom - Infinity Tower")]
public class InfinityTowerWaitForEnemyDeathCleared : InfinityTowerFSMActionBase
{
    public override void OnUpdate()
    {
        if (spawnerManager.waveFullyCleared)
        {
            Finish();
        }
    }
}

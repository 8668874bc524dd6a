/*
 * PlayMaker action that records the spawner's current wave. It raises the save slot's highest
 * floor when that is exceeded, stores the wave as the latest cleared wave, and shows it on the
 * progress panel.
 */
using HutongGames.PlayMaker;

[ActionCategory("Custom - Infinity Tower")]
public class InfinityTowerRecordWaveNumber : InfinityTowerFSMActionBase
{
    public override void OnEnter()
    {
        base.OnEnter();
        int highestWave = SaveGameManager.Instance.currSaveSlot.infinityTowerHighestFloorReached;
        // Example: a stored best of 12 and current wave 15 writes 15, while a current wave of 10
        // leaves 12.
        if (spawnerManager.currWave > highestWave)
        {
            SaveGameManager.Instance.currSaveSlot.infinityTowerHighestFloorReached = spawnerManager.currWave;
        }

        Contexts.sharedInstance.game.ReplaceLatestInfinityTowerClearedWave(spawnerManager.currWave);
        
        var latestFloorPanel = Contexts.sharedInstance.gUI.infinityTowerProgressPanel.value;
        latestFloorPanel.Show(spawnerManager.currWave);
        latestFloorPanel.UpdateValue(spawnerManager.currWave);
        
        Finish();
    }
}

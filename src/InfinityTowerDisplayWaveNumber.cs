/*
 * PlayMaker action that shows "Wave N" on the title panel for the spawner's current wave. It first
 * completes any presentation already showing, and finishes when the panel reports the show is
 * done.
 */
using HutongGames.PlayMaker;

[ActionCategory("Custom - Infinity Tower")]
public class InfinityTowerDisplayWaveNumber : InfinityTowerFSMActionBase
{
    public override void OnEnter()
    {
        GUIEntity titlePanelEntity = Contexts.sharedInstance.gUI.instanceTitlePanelEntity;
        if (titlePanelEntity.hasUIPanelDisplayStatus && titlePanelEntity.uIPanelDisplayStatus.isShowing)
        {
            titlePanelEntity.instanceTitlePanel.value.CompletePresentation(true, DisplayWaveNumber);
        }
        else
        {
            DisplayWaveNumber();
        }
    }

    private void DisplayWaveNumber()
    {
        // Example: currWave 7 shows "Wave 7".
        Contexts.sharedInstance.gUI.instanceTitlePanel.value.Show($"Wave {spawnerManager.currWave}", Finish);
    }
}

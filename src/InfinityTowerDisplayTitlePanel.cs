/*
 * PlayMaker action that shows displayText on the GUI title panel and finishes when the panel's
 * Show callback runs.
 */
using HutongGames.PlayMaker;
using UnityEngine;

[ActionCategory("Custom - Infinity Tower")]
public class InfinityTowerDisplayTitlePanel : InfinityTowerFSMActionBase
{
    public string displayText;
    public bool noWait;
    
    public override void OnEnter()
    {
        GUIEntity titlePanelEntity = Contexts.sharedInstance.gUI.instanceTitlePanelEntity;
        // If the panel is still showing, its current presentation is completed first, and the new
        // text is shown from that completion callback so it only appears once the old one has
        // ended.
        if (titlePanelEntity.hasUIPanelDisplayStatus && titlePanelEntity.uIPanelDisplayStatus.isShowing)
        {
            titlePanelEntity.instanceTitlePanel.value.CompletePresentation(true, DisplayWaveCleared);
        }
        else
        {
            DisplayWaveCleared();
        }
    }

    private void DisplayWaveCleared()
    {
        Contexts.sharedInstance.gUI.instanceTitlePanel.value.Show(displayText, Finish);
    }

    public override string AutoName()
    {
        return PlayMakerUtils.GetNoWaitNaming(this, noWait);
    }
}

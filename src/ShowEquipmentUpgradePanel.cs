/*
 * Opens the equipment upgrade panel for player user 0 and holds the state until the panel finishes
 * hiding.
 */
using ProjectStar;
using Sigtrap.Relays;

using HutongGames.PlayMaker;
using UnityEngine;

public class ShowEquipmentUpgradePanel : FsmStateAction
{
    public override void OnEnter()
    {
        base.OnEnter();

        UpgradePanel equipPanel = Contexts.sharedInstance.gUI.GetEntityWithUpgradePanel(UpgradePanel.UpgradePanelType.Equipment).upgradePanel.value;

        // Registered before Show so the listener is in place before the panel opens; AddOnce
        // detaches it after one call.
        equipPanel.onPanelHideCompleted.AddOnce(() =>
        {
            Finish();
            PlayMakerUtils.UpdateFsmThisFrame(Fsm);
        });

        equipPanel.activePlayerUserID = 0;

        equipPanel.Show(null);
    }
}

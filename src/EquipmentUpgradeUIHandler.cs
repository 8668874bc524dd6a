/*
 * Applies an equipment upgrade when a hold-to-confirm completes on an equipment grid cell while
 * the equipment upgrade panel is showing. Execute returns early unless that panel's entity exists
 * and reports isShowing. Otherwise, each completion event's target button is checked for an
 * EquipmentGridCell with cached equipment. That equipment is uncapped and levelled up when
 * CanUncapLevel allows, or just levelled up. The lower bound of the one-level gold cost is then
 * subtracted from game-state gold.
 */
using Entitas;

public class EquipmentUpgradeUIHandler : IExecuteSystem {

    IGroup<GUIEntity> UIButtonHeldCompletedEntities;

    IGroup<GUIEntity> playerSelectionsUIButton;

    GUIContext GUIContextRef;

    public EquipmentUpgradeUIHandler( Contexts contexts ) {
        UIButtonHeldCompletedEntities = contexts.gUI.GetGroup(GUIMatcher.SelectionConfirmHeldTickCompleteEvent);
        playerSelectionsUIButton = contexts.gUI.GetGroup(GUIMatcher.PlayerUIButtonSelection);
        GUIContextRef = Contexts.sharedInstance.gUI;
    }

    public void Execute() {
        // While the panel is hidden, the early return leaves completion events unconsumed in the
        // group, so they are not flagged destroyed.
        if ( GUIContextRef != null) {
            var upgradePanelEntity = (GUIContextRef).GetEntityWithUpgradePanel(UpgradePanel.UpgradePanelType.Equipment);
            if( upgradePanelEntity == null || !upgradePanelEntity.upgradePanel.value.isShowing) {
                return;
            }
        }
        
        ProcessUIButtonHeldCompletion();
    }

    void ProcessUIButtonHeldCompletion() {
        foreach ( var guiEntity in UIButtonHeldCompletedEntities ) {
            UIButton completedUIButtonHoldControlRef = guiEntity.selectionConfirmHeldTickCompleteEvent.targetBtn;
            if ( completedUIButtonHoldControlRef != null && 
                 completedUIButtonHoldControlRef.TryGetComponent(out EquipmentGridCell gridCell)
                 && gridCell.cachedEquipment != null
                ) 
            {
                var equipmentData = gridCell.cachedEquipment;
                var level = gridCell.cachedEquipment.level;
                if ( level.CappedCurrLevel == level.maxValue) {
                    var levelList = equipmentData.itemData.GetAbilityThresholdLevels();
                    for ( int i = 0; i < levelList.Count; i++ ) {
                        if ( levelList[i] == level.maxValue ) {
                            break;
                        }
                    }
                }

                var currentLvl = equipmentData.level.CappedCurrLevel;
                // The cost is read before the level-up, so it is the price of the level applied.
                equipmentData.GetUpgradeCost(out int lowerBoundGoldCost, out int upperBoundGoldCost, 1);
                if (equipmentData.CanUncapLevel() ) {
                    equipmentData.UncapLevelAndLevelUp();
                }else {
                    equipmentData.LevelUp();
                }
                
                

                // Only the lower-bound cost is charged; for example, a lower bound of 50 taken
                // from 200 gold leaves 150.
                Contexts.sharedInstance.gameState.gold.value.currValue -= lowerBoundGoldCost;
            } 
            // Every event entity is flagged destroyed, including those whose button was null or
            // was not an equipment cell.
            guiEntity.isDestroyed = true;
        }
    }
}

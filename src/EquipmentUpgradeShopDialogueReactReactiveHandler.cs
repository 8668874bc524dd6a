/*
 * Reacts to button-select confirmations in the GUI context while the equipment or magic upgrade
 * panel is open, and has the shop keeper comment when the selected item is at max level or
 * unaffordable. The filter checks panel visibility when the system executes, not when the
 * confirmation was collected. Feedback inspects the button for an equipment or magic grid cell and
 * picks a line from the matching dialogue table.
 */
using Entitas;
using System.Collections.Generic;
using UnityEngine;

public class EquipmentUpgradeShopDialogueReactReactiveHandler : ReactiveSystem<GUIEntity>
{
    public EquipmentUpgradeShopDialogueReactReactiveHandler(Contexts contexts) : base(contexts.gUI)
    {
    }

    protected override void Execute(List<GUIEntity> entities)
    {
        foreach (GUIEntity entity in entities)
        {
            if (entity.hasPlayerUIButtonSelectConfirm && entity.playerUIButtonSelectConfirm.button != null)
            {
                ShowSelectionConfirmationFeedback(entity.playerUIButtonSelectConfirm.button);
            }
        }
    }

    protected override bool Filter(GUIEntity entity)
    {
        // The filter ignores the entity itself and looks only at panel state, so confirmations
        // collected while neither panel shows are dropped.
        if (Contexts.sharedInstance.gUI.GetEntityWithUpgradePanel(UpgradePanel.UpgradePanelType.Equipment).upgradePanel.value.isShowing)
        {
            return true;
        }
        if (Contexts.sharedInstance.gUI.GetEntityWithUpgradePanel(UpgradePanel.UpgradePanelType.Magic).upgradePanel.value.isShowing)
        {
            return true;
        }
        return false;
    }

    protected override ICollector<GUIEntity> GetTrigger(IContext<GUIEntity> context)
    {
        return context.CreateCollector(GUIMatcher.PlayerUIButtonSelectConfirm);
    }

    private void ShowSelectionConfirmationFeedback(UIButton targetUIButton)
    {
        ReactDialogueInfo reactDialogue = null;
        float dialogueOffset = 0;
        // Equipment cells are checked first, so a button carrying both kinds of cell is treated as
        // equipment.
        if (targetUIButton != null && targetUIButton.TryGetComponent(out EquipmentGridCell equipmentGridCell))
        {
            if (equipmentGridCell.cachedEquipment != null)
            {
                dialogueOffset = AddressableSingletonScriptableObject<GameConfig>.Instance.dialogueReactTable.equipmentUpgradeShopDialogueReact.dialogueOffset;
                // Max level takes precedence over cost: a maxed item gets the max-level line even
                // if unaffordable, and an affordable item below max gets no line at all.
                bool canUpgrade = equipmentGridCell.cachedEquipment.CanAffordUpgrade();
                if (equipmentGridCell.cachedEquipment.level.valueIsMaxed)
                {
                    reactDialogue = AddressableSingletonScriptableObject<GameConfig>.Instance.dialogueReactTable.equipmentUpgradeShopDialogueReact.equipmentAtMaxLevel;
                }
                else if (!canUpgrade)
                {
                    reactDialogue = AddressableSingletonScriptableObject<GameConfig>.Instance.dialogueReactTable.equipmentUpgradeShopDialogueReact.cannotAfford;
                }
            }
        }
        else if (targetUIButton != null && targetUIButton.TryGetComponent(out MagicGridCell magicGridCell))
        {
            if (magicGridCell.cachedSpell != null)
            {
                // Only the gem cost is used; the other cost output is discarded. Example: with 40
                // crystals and a gem cost of 50, canUpgrade is false and the cannot-afford line
                // plays.
                magicGridCell.cachedSpell.GetItemUpgradeCost(out _, out int gemCost);
                // The offset is read from the equipment shop table even for magic cells, while the
                // lines themselves come from the magic table.
                dialogueOffset = AddressableSingletonScriptableObject<GameConfig>.Instance.dialogueReactTable.equipmentUpgradeShopDialogueReact.dialogueOffset;
                bool isMaxed = magicGridCell.cachedSpell.level.valueIsMaxed;
                bool canUpgrade = Contexts.sharedInstance.gameState.crystal.value.currValue >= gemCost;
                if (isMaxed)
                {
                    reactDialogue = AddressableSingletonScriptableObject<GameConfig>.Instance.dialogueReactTable.magicUpgradeShopDialogueReact.equipmentAtMaxLevel;
                }
                else if (!canUpgrade)
                {
                    reactDialogue = AddressableSingletonScriptableObject<GameConfig>.Instance.dialogueReactTable.magicUpgradeShopDialogueReact.cannotAfford;
                }
            }
        }

        if (reactDialogue != null)
        {
            Contexts.sharedInstance.gUI.ShowWorldDialogueRandom(reactDialogue, GetSpeaker(), dialogueOffset);
        }
    }

    /// <summary>
    /// Same speaker lookup as the non-reactive shop handler: the shop interactable's GameObject, or
    /// null when none exists.
    /// </summary>
    private GameObject GetSpeaker()
    {
        GameEntity speaker = Contexts.sharedInstance.game.equipmentUpgradeShopInteractableEntity;
        if (speaker != null)
        {
            return speaker.transform.value.gameObject;
        }
        return null;
    }
}

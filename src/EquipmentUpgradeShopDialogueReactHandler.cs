/*
 * Has the shop keeper speak a random world-space dialogue line in response to shop interactions,
 * shop panels closing and upgrade level-ups, picking the equipment or magic table by which upgrade
 * panel is visible. Each frame it returns early while the equipment award panel shows, then
 * handles successful interactions, then panel-exit events, then, only while an upgrade panel is
 * open, level-up events. Handled level-up and matched exit events are flagged destroyed, and
 * Cleanup flags every remaining exit event, so exit events never outlive the frame.
 */
using Entitas;
using UnityEngine;

public class EquipmentUpgradeShopDialogueReactHandler : IExecuteSystem, ICleanupSystem
{
    private IGroup<GameEntity> shopInteractable;
    private IGroup<GUIEntity> UIEquipmentUpgradeLevelUpEventEntities;
    private IGroup<GUIEntity> UIEquipmentUpgradeLockBreakLevelUpEventEntities;
    private IGroup<GUIEntity> UIEquipmentUpgradePanelExitEventEntities;

    public EquipmentUpgradeShopDialogueReactHandler(Contexts contexts)
    {
        this.shopInteractable = contexts.game.GetGroup(GameMatcher.AllOf(GameMatcher.EquipmentUpgradeShopInteractable, GameMatcher.InteractableStatus));
        this.UIEquipmentUpgradeLevelUpEventEntities = contexts.gUI.GetGroup(GUIMatcher.UIEquipmentUpgradeLevelUpEvent);
        this.UIEquipmentUpgradeLockBreakLevelUpEventEntities = contexts.gUI.GetGroup(GUIMatcher.UIEquipmentUpgradeLockBreakLevelUpEvent);
        // This group matches every controller panel exit event, not only upgrade panels; exits of
        // other panels are ignored in Execute and flagged destroyed in Cleanup.
        this.UIEquipmentUpgradePanelExitEventEntities = contexts.gUI.GetGroup(GUIMatcher.UIControllerPanelExitEvent);
    }

    public void Execute()
    {
        GUIEntity awardPanelEntity = Contexts.sharedInstance.gUI.equipmentAwardPanelEntity;
        // While the award panel is up nothing is handled; pending level-up events stay queued
        // until it closes, while exit events are still flagged destroyed by Cleanup.
        if (awardPanelEntity != null && awardPanelEntity.hasUIPanelDisplayStatus && awardPanelEntity.uIPanelDisplayStatus.isShowing)
        {
            return;
        }

        foreach (GameEntity entity in shopInteractable)
        {
            if (entity.interactableStatus.successfulInteraction)
            {
                float dialogueOffset = 0;
                ReactDialogueInfo reactDialogue = null;
                // The equipment panel wins if both panels show; if neither shows, reactDialogue
                // stays null and no line is played for the interaction.
                if (Contexts.sharedInstance.gUI.GetEntityWithUpgradePanel(UpgradePanel.UpgradePanelType.Equipment).upgradePanel.value.isShowing)
                {
                    // Equipment shop
                    dialogueOffset = AddressableSingletonScriptableObject<GameConfig>.Instance.dialogueReactTable.equipmentUpgradeShopDialogueReact.dialogueOffset;
                    reactDialogue = AddressableSingletonScriptableObject<GameConfig>.Instance.dialogueReactTable.equipmentUpgradeShopDialogueReact.onInteract;
                }
                else if (Contexts.sharedInstance.gUI.GetEntityWithUpgradePanel(UpgradePanel.UpgradePanelType.Magic).upgradePanel.value.isShowing)
                {
                    // Magic shop
                    dialogueOffset = AddressableSingletonScriptableObject<GameConfig>.Instance.dialogueReactTable.magicUpgradeShopDialogueReact.dialogueOffset;
                    reactDialogue = AddressableSingletonScriptableObject<GameConfig>.Instance.dialogueReactTable.magicUpgradeShopDialogueReact.onInteract;
                }

                if (reactDialogue != null)
                {
                    Contexts.sharedInstance.gUI.ShowWorldDialogueRandom(reactDialogue, GetSpeaker(), dialogueOffset);
                }
            }
        }

        foreach (GUIEntity entity in UIEquipmentUpgradePanelExitEventEntities)
        {
            float dialogueOffset = 0;
            // Compared by identity with each upgrade panel's component; exits of the magic mirror
            // panel or any other panel match neither branch.
            if (entity.uIControllerPanelExitEvent.panel == Contexts.sharedInstance.gUI.GetEntityWithUpgradePanel(UpgradePanel.UpgradePanelType.Equipment).upgradePanel.value)
            {
                // Remove equipment panel
                dialogueOffset = AddressableSingletonScriptableObject<GameConfig>.Instance.dialogueReactTable.equipmentUpgradeShopDialogueReact.dialogueOffset;
                ReactDialogueInfo reactDialogue = AddressableSingletonScriptableObject<GameConfig>.Instance.dialogueReactTable.equipmentUpgradeShopDialogueReact.shopPanelClose;
                Contexts.sharedInstance.gUI.ShowWorldDialogueRandom(reactDialogue, GetSpeaker(), dialogueOffset);

                // Destroy event
                entity.isDestroyed = true;
            } else if (entity.uIControllerPanelExitEvent.panel == Contexts.sharedInstance.gUI.GetEntityWithUpgradePanel(UpgradePanel.UpgradePanelType.Magic).upgradePanel.value)
            {
                // Remove magic upgrade panel
                dialogueOffset = AddressableSingletonScriptableObject<GameConfig>.Instance.dialogueReactTable.magicUpgradeShopDialogueReact.dialogueOffset;
                ReactDialogueInfo reactDialogue = AddressableSingletonScriptableObject<GameConfig>.Instance.dialogueReactTable.magicUpgradeShopDialogueReact.shopPanelClose;
                Contexts.sharedInstance.gUI.ShowWorldDialogueRandom(reactDialogue, GetSpeaker(), dialogueOffset);

                // Destroy event
                entity.isDestroyed = true;
            }
        }

        // Level-up events are processed only while one of the three upgrade panels is showing;
        // otherwise they stay in their group for a later frame.
        if (!Contexts.sharedInstance.gUI.GetEntityWithUpgradePanel(UpgradePanel.UpgradePanelType.Equipment).upgradePanel.value.isShowing &&
            !Contexts.sharedInstance.gUI.GetEntityWithUpgradePanel(UpgradePanel.UpgradePanelType.Magic).upgradePanel.value.isShowing &&
            !Contexts.sharedInstance.gUI.GetEntityWithUpgradePanel(UpgradePanel.UpgradePanelType.MagicMirror).upgradePanel.value.isShowing)
        {
            return;
        }

        foreach (GUIEntity entity in UIEquipmentUpgradeLevelUpEventEntities)
        {
            float dialogueOffset = 0;
            ReactDialogueInfo reactDialogue = null;
            // When only the magic mirror panel is showing, neither branch matches, so the call
            // below receives a null dialogue and an offset of 0.
            if (Contexts.sharedInstance.gUI.GetEntityWithUpgradePanel(UpgradePanel.UpgradePanelType.Equipment).upgradePanel.value.isShowing)
            {
                // Equipment shop
                dialogueOffset = AddressableSingletonScriptableObject<GameConfig>.Instance.dialogueReactTable.equipmentUpgradeShopDialogueReact.dialogueOffset;
                reactDialogue = AddressableSingletonScriptableObject<GameConfig>.Instance.dialogueReactTable.equipmentUpgradeShopDialogueReact.equipmentLevelUpSuccess;
            }
            else if (Contexts.sharedInstance.gUI.GetEntityWithUpgradePanel(UpgradePanel.UpgradePanelType.Magic).upgradePanel.value.isShowing)
            {
                // Magic shop
                dialogueOffset = AddressableSingletonScriptableObject<GameConfig>.Instance.dialogueReactTable.magicUpgradeShopDialogueReact.dialogueOffset;
                reactDialogue = AddressableSingletonScriptableObject<GameConfig>.Instance.dialogueReactTable.magicUpgradeShopDialogueReact.equipmentLevelUpSuccess;
            }

            Contexts.sharedInstance.gUI.ShowWorldDialogueRandom(reactDialogue, GetSpeaker(), dialogueOffset);

            // Flagging the event destroyed after showing the line keeps the same level-up from
            // producing dialogue again on a following frame.
            entity.isDestroyed = true;
        }
    }

    /// <summary>
    /// Returns the shop interactable's GameObject as the speaker, or null when no such unique
    /// entity exists; a found entity is expected to have a transform.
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

    public void Cleanup()
    {
        foreach (GUIEntity e in UIEquipmentUpgradePanelExitEventEntities)
        {
            e.isDestroyed = true;
        }
    }
}

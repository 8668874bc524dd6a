/*
 * Shows the inventory hint on the player prompt HUD when an inventory command arrives and no other
 * prompt is up. It hides the hint after a timeout, and during cleanup whenever a toggle-inventory
 * command exists.
 */
using Entitas;
using UnityEngine;

public class InventoryButtonPromptHandler : IExecuteSystem, ICleanupSystem
{
    private IGroup<GameEntity> inventoryCommandEntites;
    private IGroup<InputEntity> inputEntities;
    private IGroup<GUIEntity> inventoryOpenedEntities;
    public float timeoutDuration = 4.0f; // how long the inventory prompt stays visible

    public InventoryButtonPromptHandler(Contexts contexts)
    {
        inventoryCommandEntites = contexts.game.GetGroup(GameMatcher.InventoryCommand);
        inputEntities = contexts.input.GetGroup(InputMatcher.InputStackUpdatedEvent);
        inventoryOpenedEntities = contexts.gUI.GetGroup(GUIMatcher.ToggleInventoryCommand);
    }

    public void Execute()
    {
        GUIEntity playerPromptHUDEntity = Contexts.sharedInstance.gUI.playerPromptHUDEntity;
        PlayerPromptHUD promptHUD = Contexts.sharedInstance.gUI.playerPromptHUD.value;

        // The timer is zeroed whenever another prompt is displayed, so the timeout counts from
        // when the inventory prompt appears.
        if (promptHUD.currDisplayedPromptType != PlayerPromptHUD.PlayerPromptType.Inventory && playerPromptHUDEntity.hasTimer)
        {
            playerPromptHUDEntity.timer.elapsed = 0;
        }

        if (promptHUD.currDisplayedPromptType == PlayerPromptHUD.PlayerPromptType.Inventory)
        {
            // With the default of 4.0, an elapsed value of 4.0 or more hides the prompt. Returning
            // here leaves pending inventory commands unconsumed until the prompt is gone.
            if (playerPromptHUDEntity.hasTimer && playerPromptHUDEntity.timer.elapsed >= timeoutDuration)
            {
                playerPromptHUDEntity.playerPromptHUD.value.HidePlayerPrompt();
            }
            return;
        }
        
        foreach (var entity in inventoryCommandEntites)
        {
            entity.isDestroyed = true;
            if (playerPromptHUDEntity.hasTimer)
            {
                playerPromptHUDEntity.timer.elapsed = 0;
            }

            // If another prompt is showing, the command is still destroyed but nothing is shown.
            if (promptHUD.currDisplayedPromptType == PlayerPromptHUD.PlayerPromptType.Null)
            {
                promptHUD.ShowPlayerPrompt(PlayerPromptHUD.PlayerPromptType.Inventory);
            }
        }
    }

    public void Cleanup()
    {
        // Any toggle-inventory command hides the inventory prompt, so opening the inventory
        // dismisses the hint.
        foreach (var entity in inventoryOpenedEntities)
        {
            if (Contexts.sharedInstance.gUI.playerPromptHUDEntity.playerPromptHUD.value.currDisplayedPromptType == PlayerPromptHUD.PlayerPromptType.Inventory)
            {
                Contexts.sharedInstance.gUI.playerPromptHUDEntity.playerPromptHUD.value.HidePlayerPrompt();
            }
        }
    }
}

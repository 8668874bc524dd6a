/*
 * Assembles the GUI systems into one Entitas feature, which runs them in the order they are added
 * within each phase: initialize, execute and cleanup. Canvas and panel initializers come first,
 * then menu input and GUI event systems. After those come attach, update and detach groups for
 * health bars, ship and ammo UI, attack tells, world buttons, map, splashes, indicators, revive
 * bars and upgrades. The cleanup systems come last.
 */
using Entitas;
using ProjectStar;

public class GUISystems : Feature {
    public GUISystems( Contexts contexts ) {

        // Always put initializations at the top
        Add(new InitializeUICommandSystem(contexts));
        Add(new InitializeHealthBarCanvas(contexts));
        Add(new InitializeAttackTellCanvas(contexts));
        Add(new InitializeWorldUICanvas(contexts));
        Add(new InitializePlayerHUD(contexts));
        Add(new InitializeUIPanelCanvas(contexts));
        Add(new InitializeUIPanels(contexts));

        //Menu
        Add(new ProcessInventoryToggleCommand(contexts));
        Add(new VideoSkipHandler(contexts));

        Add(new GUIEventSystems(contexts));

        Add(new AttachHealthBarView(contexts));
        Add(new AttachBossHealthBarView( contexts));
        Add(new UpdateHealthBarPosition(contexts));
        // The detach system follows the attach and position-update systems, so a bar created and
        // torn down in the same frame is hooked up before it is unhooked.
        Add(new DetachHealthBarView(contexts));

        Add(new AttachPlayerHealthBar(contexts));
        Add(new AttachPlayerManaBar(contexts));
        Add(new PlayerHealthUIHandler(contexts));

        Add(new AttachPlayerShipHealthUI(contexts));
        // Each attach and detach pair is added next to each other; reordering one can make a
        // detach run before the matching attach within a frame.
        Add(new DetachPlayerShipHealthUI(contexts));
        Add(new PlayerShipHealthUIShowHandler(contexts));
        Add(new PlayerShipHealthUIHideHandler(contexts));
        Add(new PlayerShipUIHideHandler(contexts));
        Add(new AttachGunAmmoUI(contexts));
        Add(new DetachGunAmmoUI(contexts));
        Add(new GunAmmoUIShowHandler(contexts));
        Add(new GunAmmoUIHideHandler(contexts));

        Add(new RegisterCombatAgentUIHealthListeners(contexts));

        Add(new AttachMeleeAttackTell(contexts));
        Add(new DetachMeleeAttackTell(contexts));
        Add(new UpdateMeleeAttackTellPosition(contexts));
        Add(new UpdateAttackTellProgress(contexts));

        Add(new AttachWorldUIButtonView(contexts));
        Add(new AttachDenyInteractionUI(contexts));
        Add(new PlayerShipHealthWarningUpdater(contexts));
        Add(new InventoryButtonPromptHandler(contexts));

        Add(new MapIconHandler(contexts));
        Add(new MapIconFilterHandler(contexts));
        Add(new MapMarkerHandler(contexts));
        Add(new MapIconMouseSelectionHandler(contexts));
        Add(new MapInputHandler(contexts));
        Add(new MapInteractionModeHandler(contexts));

        // The world button, deny and splash detach systems run after all attach and map handlers.
        // This lets UI attached earlier in the frame be hidden in that same frame.
        Add(new DetachWorldUIButtonView(contexts));
        Add(new DetachDenyInteractionUI(contexts));
        Add(new DetachInteractableWorldUITextSplashHandler(contexts));

        Add(new MessageSplash(contexts));
        Add(new HideMessageSplash(contexts));

        Add(new UpdatePlayerScreenEdgeIndicator(contexts));
        Add(new MapMarkerWorldScreenEdgeIndicatorHandler(contexts));

        Add(new AttachReviveBar(contexts));
        Add(new ReviveBarTickHandler(contexts));
        Add(new DetachReviveBar(contexts));

        Add(new SelectableUIButtonHeldHandler(contexts));
        Add(new EquipmentUpgradeUIHandler(contexts));
        
        Add(new UITabBtnTooltipHandler(contexts));
        Add(new WorldDialogueMessageQueueHandler(contexts));
        Add(new InteractableStatusUIFeedbackHandler(contexts));

        Add(new UITabNewItemNotificationHandler(contexts));

        Add(new ToggleUIHandler(contexts));

        Add(new ActiveWeaponChangedEventUIHandler(contexts));

        Add(new UIButtonLegendInputUpdatedHandler(contexts));
        Add(new WorldUIScaleToCameraHandler(contexts));

        // GUIGameObjectDestroyedCleanup is added just before GUICleanupSystems so its cleanup runs
        // ahead of the cleanup systems grouped there.
        Add(new GUIGameObjectDestroyedCleanup(contexts));

        // Always put cleanup at the bottom
        Add(new GUICleanupSystems(contexts));
    }
}

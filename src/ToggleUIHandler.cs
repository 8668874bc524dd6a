/*
 * Shows or hides the main gameplay UI whenever an input-stack-updated event exists. System and
 * World input states show the UI, None is ignored, and any other state hides it. Hiding and
 * showing touch the HUD, ammo displays, the map marker with world index 0 and the player ship UI.
 * Hiding also covers the gold and crystal displays, emoji panels and the prompt.
 */
using Entitas;
using UnityEngine;

public class ToggleUIHandler : IExecuteSystem
{
    IGroup<InputEntity> inputEntities;

    public ToggleUIHandler(Contexts contexts)
    {
        inputEntities = contexts.input.GetGroup(InputMatcher.InputStackUpdatedEvent);
    }

    public void Execute()
    {
        foreach (var e in inputEntities)
        {
            // Each event in the group is handled in turn, so if several exist in one frame, the
            // last one's state decides the final visibility.
            var state = e.inputStackUpdatedEvent.curr;

            switch (state)
            {
                case InputState.None:
                    // continue skips to the next event without showing or hiding anything.
                    continue;
                case InputState.System:
                case InputState.World:
                    ShowAllUI();
                    break;
                default:
                    HideAllUI();
                    break;
            }
        }
    }

    bool IsUpgradePanelsShowing()
    {
        var panels = Contexts.sharedInstance.gUI.GetGroup(GUIMatcher.UpgradePanel);
        foreach (var guiEntity in panels)
        {
            // Returns on the first panel found showing. An empty group gives false.
            if(guiEntity.hasUpgradePanel && guiEntity.upgradePanel.value.isShowing) return true;
        }

        return false;
    }
    
    void HideAllUI()
    {
        var fadeDuration = AddressableSingletonScriptableObject<GameConfig>.Instance.gunAmmoConfig.ammoUIFadeDuration;

        // The HUD stays visible while any upgrade panel is open.
        if (!IsUpgradePanelsShowing())
        {
            Contexts.sharedInstance.gUI.playerHUD.value.FadeOut();
        }
        
        var goldUI = Contexts.sharedInstance.gUI.goldUI.value;
        // The gold and crystal displays are hidden only when their autoHidePostRollup setting is
        // enabled. A null value skips them.
        if(goldUI != null && goldUI.autoHidePostRollup) goldUI.Hide();
        
        var crystalUI = Contexts.sharedInstance.gUI.crystalUI.value;
        if(crystalUI != null && crystalUI.autoHidePostRollup) crystalUI.Hide();

        var ammoUIP1 = Contexts.sharedInstance.gUI.GetGroup(GUIMatcher.GunAmmoUI);

        foreach (var e in ammoUIP1)
        {
            var ammoUI = e.gunAmmoUI;
            ammoUI.value.Hide(fadeDuration);
        }   

        // The marker entity is used without a null check, so one with world index 0 must exist
        // when this runs.
        var mapMarker = Contexts.sharedInstance.game.GetEntityWithMapMarkerWorldIndex(0);
        var mapMarkerWorld = mapMarker.mapMarkerWorld.value;
        mapMarkerWorld.ToggleVisuals(false);

        // force completes presentation of emoji choices
        var choices = Contexts.sharedInstance.gUI.GetGroup(GUIMatcher.WorldEmojiPanel);
        foreach (var choice in choices)
        {
            choice.worldEmojiPanel.value.ForceCompletePresentation(true);
        }

        GameplayHelper.ForceHideAllPlayerShipUI();

        // do not want to hide prompt if in playcutscene
        if ( !Contexts.sharedInstance.game.isInCutscene )
            Contexts.sharedInstance.gUI.playerPromptHUD.value.HidePlayerPrompt();
    }

    void ShowAllUI()
    {
        Contexts.sharedInstance.gUI.playerHUD.value.FadeIn();

         var ammoUIP1 = Contexts.sharedInstance.gUI.GetGroup(GUIMatcher.GunAmmoUI);

        foreach (var e in ammoUIP1)
        {
            var gunOwner = e.gunAmmoUI.gunOwner;
            // The ammo display is skipped only when the owner has a player id and a character
            // controller, and that controller is disabled. Owners missing either component are
            // always refreshed.
            if (!gunOwner.hasPlayerId || !gunOwner.hasCharacterController || gunOwner.characterController.value.enabled)
            {
                var ammoUI = e.gunAmmoUI;
                ammoUI.value.RefreshShow(gunOwner);
            }
            
        }

        var mapMarker = Contexts.sharedInstance.game.GetEntityWithMapMarkerWorldIndex(0);
        var mapMarkerWorld = mapMarker.mapMarkerWorld.value;
        mapMarkerWorld.ToggleVisuals(true);
        
        var worldAnchorEntity = Contexts.sharedInstance.gUI.worldAnchorEntity;
        worldAnchorEntity.canvas.value.enabled = true;

        // Ship UI comes back only when the ship is in combat or at warning health, and not when it
        // has been killed.
        if ( GameplayHelper.IsPlayerShipInCombat() || GameplayHelper.IsPlayerShipAtWarningHealthLevel() )
            if (!GameplayHelper.IsPlayerShipKilled()) 
                GameplayHelper.ShowAllPlayerShipUI();
    }
}

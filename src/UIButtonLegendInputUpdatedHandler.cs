/*
 * Keeps button-prompt legends in step with the controller each player is using. In each Execute,
 * player-added events refresh every legend for every player. Interactable trigger events refresh
 * the world button legend for the triggering player. A change in Rewired's last active controller
 * refreshes world button legends on interactables that the owning player is inside. The event
 * entities are flagged destroyed after being handled. The previous controller is kept in a field
 * between frames to detect changes.
 */
using UnityEngine;
using Entitas;
using Rewired;

public class UIButtonLegendInputUpdatedHandler : IExecuteSystem
{
    IGroup<GameEntity> playerAddedEventEntities;
    IGroup<GameEntity> interactableTriggeredTargetEntitiesUpdatedEventEntities;
    IGroup<GameEntity> interactableEntities;
    /// <summary>
    /// Compared with Rewired's current last active controller each frame. The first frame counts as
    /// a change if any controller has been used.
    /// </summary>
    Rewired.Controller lastActiveController;

    public UIButtonLegendInputUpdatedHandler(Contexts contexts)
    {
        interactableEntities = contexts.game.GetGroup(GameMatcher.Interactable);
        playerAddedEventEntities = contexts.game.GetGroup(GameMatcher.PlayerAddedEvent);
        interactableTriggeredTargetEntitiesUpdatedEventEntities = contexts.game.GetGroup(GameMatcher.InteractableTriggeredTargetEntitiesUpdatedEvent);
    }

    public void Execute()
    {
        // Each player-added event triggers a full refresh for every existing player, not just the
        // new one.
        foreach (var e in playerAddedEventEntities)
        {
            foreach (var es in Contexts.sharedInstance.game.GetGroup(GameMatcher.PlayerId))
            {
                RefreshUIButtonLegendHelper(es.playerId.value);
            }

            e.isDestroyed = true;
        }

        foreach (var e in interactableTriggeredTargetEntitiesUpdatedEventEntities)
        {
            // Events with no interactable, or whose interactor is not a player, refresh nothing
            // but are still flagged destroyed.
            if (e.interactableTriggeredTargetEntitiesUpdatedEvent.interactableEntity != null &&
                e.interactableTriggeredTargetEntitiesUpdatedEvent.interactorEntity.hasPlayerId)
            {
                var playerID = e.interactableTriggeredTargetEntitiesUpdatedEvent.interactorEntity.playerId.value;
                var interactableEntity = e.interactableTriggeredTargetEntitiesUpdatedEvent.interactableEntity;
                // GUI entities are linked to the interactable through its game entity id. Only
                // those with a world button view, whose interactable transform carries an
                // InteractableBehaviour, are refreshed.
                var gui = Contexts.sharedInstance.gUI.GetEntitiesWithGameEntityId(interactableEntity.id.value);
                foreach (var guie in gui)
                {
                    if (guie.hasWorldUIButtonView &&
                        interactableEntity.transform.value.TryGetComponent<InteractableBehaviour>(out var behaviour))
                    {
                        guie.worldUIButtonView.value.RefreshButtonUILegend(behaviour, playerID); 
                    }
                }
            }

            e.isDestroyed = true;
        }

        var lastController = lastActiveController;
        lastActiveController = ReInput.controllers.GetLastActiveController();
        if (lastController != lastActiveController)
        {
            // Defaults to player 0 when no player owns the new controller. If several players list
            // it, the last one in the list wins.
            var playerId = 0;
            var players = ReInput.players.GetPlayers(false);
            foreach (var player in players)
            {
                if (player.controllers.ContainsController(lastActiveController))
                {
                    playerId = player.id;
                }
            }

            foreach (var interactableEntity in interactableEntities)
            {
                var gui = Contexts.sharedInstance.gUI.GetEntitiesWithGameEntityId(interactableEntity.id.value);
                foreach (var guie in gui)
                {
                    if (guie.hasWorldUIButtonView &&
                        interactableEntity.transform.value.TryGetComponent<InteractableBehaviour>(out var behaviour))
                    {
                        var entityWithPlayerId = Contexts.sharedInstance.game.GetEntityWithPlayerId(playerId);
                        // Only interactables whose trigger set contains that player's entity get
                        // their legend switched to the new controller.
                        if (entityWithPlayerId != null && interactableEntity.hasTriggerHashSet &&
                            interactableEntity.triggerHashSet.hashSet.Contains(entityWithPlayerId))
                            guie.worldUIButtonView.value.RefreshButtonUILegend(behaviour, playerId);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Refreshes every UIButtonLegend for one player. It can be called from outside this system.
    /// </summary>
    public static void RefreshUIButtonLegendHelper(int playerID)
    {
        var player = ReInput.players.GetPlayer(playerID);
        var lastActiveController = player.controllers.GetLastActiveController();
        // When the player has no last active controller, it falls back to the controller whose id
        // equals the player id: first a keyboard, otherwise a joystick. The result can still be
        // null if neither exists.
        if (lastActiveController == null)
        {
            var kb = player.controllers.GetController(ControllerType.Keyboard, playerID);
            var gamepad = player.controllers.GetController(ControllerType.Joystick, playerID);
            if (kb != null)
            {
                lastActiveController = kb;
            }
            else
            {
                lastActiveController = gamepad;
            }
        }

        var uis = Contexts.sharedInstance.gUI.GetGroup(GUIMatcher.UIButtonLegend);
        foreach (var ui in uis)
        {
            ui.uIButtonLegend.value.RefreshButtonPrompt(playerID, lastActiveController);
        }
    }
}

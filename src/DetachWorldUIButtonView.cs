/*
 * Each frame, hides world UI buttons tied to game entities once their owner stops being
 * interactable or leaves the viewport. Player indicators and ship interior prompts are excluded.
 * The owner is found by id in the game context. A matching button is hidden and marked Inactive,
 * and its GUI entity is flagged destroyed when the hide finishes.
 */
using Entitas;
using UnityEngine;

public class DetachWorldUIButtonView : IExecuteSystem {
    GameContext gameContext;
    GUIContext gUIContext;
    Contexts sharedContext;
    IGroup<GUIEntity> entities;

    public DetachWorldUIButtonView( Contexts contexts ) {
        this.gameContext = contexts.game;
        this.gUIContext = contexts.gUI;
        this.sharedContext = contexts;

        entities = gUIContext.GetGroup(GUIMatcher
                                   .AllOf(GUIMatcher.WorldUIButtonView, GUIMatcher.GameEntityId)
                                   .NoneOf(GUIMatcher.PlayerIndicator, GUIMatcher.ShipInteriorPrompt)
                                   );
    }

    public void Execute() {
        foreach ( var guiEntity in entities ) {
            var gameEntity = gameContext.GetEntityWithId(guiEntity.gameEntityId.value);
            // The isInactive check stops a button already being hidden from starting its hide
            // again on every frame while the animation runs.
            if ( gameEntity != null && SatisfyUnlinkConditions(gameEntity) && !guiEntity.isInactive ) {
                WorldUIButton view = guiEntity.worldUIButtonView.value;
                // Unity's bool conversion treats a destroyed view as false. The entity is still
                // marked inactive in that case, but nothing here flags it destroyed.
                if ( view ) {
                    view.Hide(onCompletionCallback: () => { guiEntity.isDestroyed = true; } );
                }
                guiEntity.isInactive = true;
            }
        }
    }

    /// <summary>
    /// Unlike the splash handler, a Deny state triggers unlinking here rather than Accept. An owner
    /// whose transform position is outside the viewport also unlinks. A missing or null transform
    /// skips the viewport test.
    /// </summary>
    private bool SatisfyUnlinkConditions( GameEntity gameEntity ) {
        Transform transform = null;
        if ( gameEntity.hasTransform && gameEntity.transform.value != null ) {
            transform = gameEntity.transform.value;
        }
        return ( !gameEntity.hasInteractableStatus ) ||
               ( !gameEntity.interactable.enabledState ) ||
               gameEntity.interactableStatus.successfulInteraction ||
               gameEntity.isKilled ||
               gameEntity.interactableStatus.state == InteractableAcceptDenyState.Deny ||
               ( transform != null && GameplayHelper.IsObjectOutOfViewport(transform.position));
    }
}

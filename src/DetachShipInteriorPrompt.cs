/*
 * Hides and destroys the ship interior prompt on ship enter, ship exit or ship interior enter
 * events. It does the same when an interact command update reports completionParam -1.
 * DetachHelper ignores the entity it is passed and acts only on the GUI context's unique prompt
 * entity. That entity's button view is hidden and flagged destroyed in the hide's completion
 * callback.
 */
using Entitas;
using UnityEngine;

public class DetachShipInteriorPrompt : IExecuteSystem {
    IGroup<GameEntity> entities;
    IGroup<GameEntity> interactCommandUpdateEntities;

    public DetachShipInteriorPrompt( Contexts contexts ) {

        this.entities = contexts.game.GetGroup(GameMatcher.AnyOf(GameMatcher.ShipEnterEvent, GameMatcher.ShipExitEvent, GameMatcher.ShipInteriorEnterEvent));
        this.interactCommandUpdateEntities = contexts.game.GetGroup(GameMatcher.AnyOf(GameMatcher.InteractCommandUpdate));
    }

    public void Execute() {
        foreach ( var gameEntity in entities ) {
            DetachHelper(gameEntity);
        }
        foreach ( var interactEntity in interactCommandUpdateEntities ) {
            // Only a completion value of -1 closes the prompt; any other value leaves it showing.
            if ( interactEntity.interactCommandUpdate.completionParam == -1 ) {
                DetachHelper(interactEntity );
            }
        }
    }

    void DetachHelper( GameEntity targetEntity ) {
        var entity = Contexts.sharedInstance.gUI.shipInteriorPromptEntity;
        if ( entity != null ) {
            entity.worldUIButtonView.value.Hide(
                onCompletionCallback: () => { entity.isDestroyed = true; }
            );
        }
        
    }
}

/*
 * When a player-removed event entity exists, destroys the player indicator and screen-edge
 * indicator GUI entities of the players, then destroys the event entity. For each player id it
 * fetches the gameplay entity and, through the game-entity-id index, that entity's GUI entities.
 * Cleanup flags every event entity still in the group as destroyed.
 */
using Entitas;
using Gardaro;

public class DetachPlayerIndicator : IExecuteSystem, ICleanupSystem {
    IGroup<GameEntity> entities;

    public DetachPlayerIndicator( Contexts contexts ) {
        entities = contexts.game.GetGroup(GameMatcher.AnyOf(GameMatcher.PlayerRemovedEvent));
    }

    public void Execute() {
        foreach ( var gameEntity in entities ) {
            // Indicators are cleared for every player id from 0 to playerNum-1, not only for the
            // removed player.
            int playerCount = ControllerManager.Instance.playerNum;
            for ( int i = 0; i < playerCount; i++ ) {
                GameEntity gameplayEntity = Contexts.sharedInstance.game.GetEntityWithPlayerId(i);

                foreach ( var guiEntity in Contexts.sharedInstance.gUI.GetEntitiesWithGameEntityId(gameplayEntity.id.value)) {
                    if ( guiEntity.isPlayerIndicator ) {
                        guiEntity.isDestroyed = true;
                    }
                    if ( guiEntity.hasPlayerScreenEdgeIndicator ) {
                        guiEntity.isDestroyed = true;
                    }
                }
            }
            
            gameEntity.isDestroyed = true;
        }
    }

    public void Cleanup() {
        foreach ( var gameEntity in entities ) {
            gameEntity.isDestroyed = true;
        }
    }
}

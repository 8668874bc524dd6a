/*
 * Each frame, unless input is in the UI state, refreshes the HUD display for player ids 0 and 1
 * through the PlayerUICanvasBehaviour found on the player HUD canvas.
 */
using Entitas;
using ProjectStar;

public class PlayerHealthUIHandler : IExecuteSystem {
    readonly IGroup<GameEntity> entities;
    
    public PlayerHealthUIHandler(Contexts contexts) {
        entities = contexts.game.GetGroup(GameMatcher.PlayerControlled);
    }

    public void Execute() {
        if (Contexts.sharedInstance.input.GetCurrentInputState() == InputState.UI) {
            return;
        }

        // The loop body never reads e. It repeats the same two refreshes once per
        // player-controlled entity, and with no such entity nothing is refreshed. A missing
        // behaviour ends Execute early.
        foreach (var e in entities) {
            // update canvas
            var canvasComponent = Contexts.sharedInstance.gUI.playerHUDEntity.canvas.value.GetComponent<PlayerUICanvasBehaviour>();
            if (canvasComponent == null) {
                return;
            }

            var players = Contexts.sharedInstance.game;
            GameEntity player1Entity = players.GetEntityWithPlayerId(0);
            GameEntity player2Entity = players.GetEntityWithPlayerId(1);

            // The entities for ids 0 and 1 are passed even when the lookup returns null. The slot
            // index matches the player id.
            canvasComponent.UpdateDisplayState(player1Entity, 0);
            canvasComponent.UpdateDisplayState(player2Entity, 1);
        }
    }
}

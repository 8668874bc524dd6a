/*
 * Each frame, for every player ship entity and only if the ship health UI exists, shows the health
 * warning when GameplayHelper reports the warning level and shuts it down otherwise.
 */
using Entitas;
using ProjectStar;

public class PlayerShipHealthWarningUpdater : IExecuteSystem {
    readonly IGroup<GameEntity> playerShipEntities;

    public PlayerShipHealthWarningUpdater(Contexts contexts) {
        playerShipEntities = contexts.game.GetGroup(GameMatcher.AllOf(GameMatcher.PlayerShip));
    }

    public void Execute() {
        foreach (var e in playerShipEntities) {
            if (Contexts.sharedInstance.gUI.hasPlayerShipHealthUI) {
                var playerShipHealthUIBehaviour = Contexts.sharedInstance.gUI.playerShipHealthUI.value;
                
                // A killed ship gets its warning shut down, and the return ends the loop, so no
                // later ship entity is handled this frame.
                if (e.isKilled) {
                    playerShipHealthUIBehaviour.ShutdownHealthWarning();
                    return;
                }
                
                if (GameplayHelper.IsPlayerShipAtWarningHealthLevel()) {
                    playerShipHealthUIBehaviour.ShowHealthWarning();
                }
                else {
                    playerShipHealthUIBehaviour.ShutdownHealthWarning();
                }
            }
        }
    }
}

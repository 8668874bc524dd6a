/*
 * Spawns a revive beacon for the player's ship when a respawn scene command reaches the world
 * context, then links the beacon back to the ship through a reference component. The ship must be
 * killed but not destroyed, have a transform active in the hierarchy, and have no beacon yet.
 */
using Entitas;
using System.Collections.Generic;
using ProjectStar;
using Entitas.Unity;

public class AttachShipReviveBeacon : ReactiveSystem<WorldEntity> {
    public AttachShipReviveBeacon(Contexts contexts) : base(contexts.world) {
    }

    protected override void Execute(List<WorldEntity> entities) {
        foreach (var iter in entities) {
            //Create revive beacon
            GameEntity playerShipEntity = Contexts.sharedInstance.game.playerShipEntity;
            // This is checked again for each entity because the first collected command already
            // adds the reference, so later commands in the same batch spawn nothing.
            if (playerShipEntity.hasReviveBeaconReference) {
                continue;
            }
            GameEntity reviveBeacon = UnityEntitasHelper.GetSpecificEntity<GameEntity>(GameObjectManager.Instance.Spawn("ReviveBeacon", true, false));
            Contexts.sharedInstance.game.PopulateReviveBeaconEntity(reviveBeacon, playerShipEntity);
            playerShipEntity.AddReviveBeaconReference(reviveBeacon);
        }
    }

    protected override bool Filter(WorldEntity entity) {
        // The filter ignores the command entity and only inspects the player ship's state.
        GameEntity playerShipEntity = Contexts.sharedInstance.game.playerShipEntity;
        if (playerShipEntity != null && playerShipEntity.isKilled && !playerShipEntity.isDestroyed && !playerShipEntity.hasReviveBeaconReference && playerShipEntity.hasTransform && playerShipEntity.transform.value.gameObject.activeInHierarchy) {
            return true;
        }

        return false;
    }

    protected override ICollector<WorldEntity> GetTrigger(IContext<WorldEntity> context) {
        return context.CreateCollector(WorldMatcher.RespawnSceneCommand);
    }
}

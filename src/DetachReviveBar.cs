/*
 * Destroys a game entity's revive bar GUI entities when its ReviveBeaconReference component is
 * removed. Filter requires an Id because the lookup uses the game-entity-id index keyed by
 * id.value. GUI entities for that id that have no revive bar are left alone.
 */
using Entitas;
using UnityEngine;

public class DetachReviveBar : ReactiveSystem<GameEntity> {
    public DetachReviveBar( Contexts contexts ) : base(contexts.game ) {
    }

    protected override void Execute( System.Collections.Generic.List<GameEntity> entities ) {
        foreach ( var e in entities ) {
            foreach ( var guiEntity in Contexts.sharedInstance.gUI.GetEntitiesWithGameEntityId(e.id.value)) {
                if ( guiEntity.hasReviveBar ) {
                    guiEntity.isDestroyed = true;
                }
            }
        }
    }

    protected override bool Filter( GameEntity entity ) {
        return entity.hasId;
    }

    protected override ICollector<GameEntity> GetTrigger( IContext<GameEntity> context ) {
        return context.CreateCollector(GameMatcher.ReviveBeaconReference.Removed());
    }
}

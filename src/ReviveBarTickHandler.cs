/*
 * Each frame, copies every revive beacon's current progress into the fill of the revive bar views
 * on GUI entities linked to the revivable entity's id.
 */
using Entitas;
using UnityEngine;

public class ReviveBarTickHandler : IExecuteSystem {
    readonly IGroup<GameEntity> entities;

    public ReviveBarTickHandler(Contexts contexts) {
        entities = contexts.game.GetGroup(GameMatcher.ReviveBeacon);
    }

    public void Execute() {
        foreach (var e in entities) {
            // Beacons with no revivable entity, or whose entity has no id, are skipped.
            if (e.reviveBeacon.revivableEntity != null) {
                var revivableEntity = e.reviveBeacon.revivableEntity;
                if (revivableEntity.hasId) {
                    var uiEntities = Contexts.sharedInstance.gUI.GetEntitiesWithGameEntityId(revivableEntity.id.value);
                    
                    foreach (var uiEntity in uiEntities) {
                        if (uiEntity.hasReviveBar) {
                            var healthBarView = uiEntity.reviveBar.healthBarView;
                            // The Unity object check skips missing views. The progress is passed
                            // to SetFill as is, with no scaling here.
                            if (healthBarView) {
                                var healthPercentage = e.reviveBeacon.currentReviveProgress;
                                healthBarView.SetFill(healthPercentage);
                            }
                        }
                    }
                }
            }
        }
    }
}

/*
 * When an enemy ship or monster loses combat mode and is not killed, its enemy behaviour is told
 * to return to its spawn point. Unless input is in the World state, the whole batch is skipped,
 * and the reactive collector does not keep those entities for a later pass.
 */
using System.Collections.Generic;
using Entitas;
using BehaviorDesigner.Runtime;
using UnityEngine;

public class ReturnOnDeaggro : ReactiveSystem<GameEntity> {
    
    GameContext gameContext;

    public ReturnOnDeaggro(Contexts contexts) : base(contexts.game) {
        gameContext = contexts.game;
    }

    protected override void Execute(List<GameEntity> entities) {
        if (Contexts.sharedInstance.input.GetCurrentInputState() != InputState.World) {
            return;
        }

        foreach(var entity in entities) {
            Debug.Log("Deaggro set destination");
            entity.baseEnemyBehaviour.value.ReturnToSpawnPoint(entity);
        }
        
    }

    protected override bool Filter(GameEntity entity) {
        // Re-checked at execution time, so an entity that re-entered combat or died after
        // triggering is skipped.
        return (entity.hasEnemyShipBehaviour || entity.isMonster) && !entity.isKilled && !entity.isInCombatMode;
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) {
        return context.CreateCollector(GameMatcher.InCombatMode.Removed());
    }
}

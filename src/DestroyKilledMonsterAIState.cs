/*
 * When a monster game entity gains Killed, flags its AI state and every AI entity pointing back to
 * that state as Destroyed. It then destroys all AI entities carrying Destroyed, including ones
 * flagged by other systems.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;
using UnityEngine.AI;

public class DestroyKilledMonsterAIState : ReactiveSystem<GameEntity> {
    AIContext aIContext;
    IGroup<AIEntity> destroyedEntities;
    List<AIEntity> workingSet = new List<AIEntity>();
    
    public DestroyKilledMonsterAIState(Contexts contexts) : base(contexts.game) {
        aIContext = contexts.aI;
        destroyedEntities = aIContext.GetGroup(AIMatcher.Destroyed);
    }
    
    protected override void Execute(List<GameEntity> entities) {
        foreach (GameEntity entity in entities) {
            AIEntity aiEntity = aIContext.GetEntityWithGameEntity(entity);
            // Finds the entities whose AIEntity component holds this state, so child states go
            // down together with their owner.
            var things = aIContext.GetEntitiesWithAIEntity(aiEntity);
            foreach (AIEntity thing in things) {
                thing.isDestroyed = true;
            }
            aiEntity.isDestroyed = true;
        }

        // The sweep runs only when this system executes, which Entitas does only if at least one
        // collected entity passes Filter, so Destroyed AI entities otherwise stay until a later
        // run; the snapshot in workingSet lets Destroy remove entities from the group mid-loop.
        destroyedEntities.GetEntities(workingSet);
        foreach (AIEntity entity in workingSet) {
            entity.Destroy();
        }
    }

    protected override bool Filter(GameEntity entity)
    {
        return entity.isMonster && entity.isKilled;
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) {
        return context.CreateCollector(GameMatcher.AllOf(GameMatcher.Killed));
    }
}

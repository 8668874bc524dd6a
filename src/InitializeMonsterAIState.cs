/*
 * When an enemy game entity gains a NavMeshAgent component, creates its AI state unless one exists
 * and seeds it: the culled-visuals flag, one attack state per configured attack, a zeroed aggro
 * counter, a three-slot target buffer and the tree's FleeRadius. Units marked isShip also get
 * their current position as their agent destination.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;
using UnityEngine.AI;
using ProjectStar;

public class InitializeMonsterAIState : ReactiveSystem<GameEntity>{
    AIContext aIContext;
    
    public InitializeMonsterAIState(Contexts contexts) : base(contexts.game) {
        aIContext = contexts.aI;
    }
    
    protected override void Execute(List<GameEntity> entities) {
        foreach (GameEntity entity in entities) {
            AIEntity aiEntity = aIContext.GetEntityWithGameEntity(entity);
            // The existence check stops a replaced or re-added agent from producing a second state
            // for the same entity.
            if (aiEntity == null) {
                aiEntity = aIContext.CreateAIState(entity);

                if (entity.isCulledVisuals) {
                    aiEntity.isCulledVisuals = true;
                }
                
                // An empty attacks list leaves the new state with no attack states.
                foreach (var mainAttack in entity.unitConfig.value.attacks)
                {
                    aIContext.CreateAttackState(aiEntity, mainAttack);
                }

                aiEntity.AddAggroCounter(0, 0);
                
                //Pre allocation
                aiEntity.AddTargetsInRange(new GameEntity[3]);
                
                entity.behaviourTree.value.SetVariableValue("FleeRadius", entity.unitConfig.value.fleeRadius);
                
                if (entity.isShip)
                {
                    //We need to make sure that we are not pathing to 0,0,0 if we are a ship
                    entity.agentDestination.value = entity.transform.value.position;
                }
                       
            }
        }
    }

    protected override bool Filter(GameEntity entity) {
        return entity.isEnemy;
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) 
    {
        return context.CreateCollector(GameMatcher.NavMeshAgent);
    }
}

/*
 * SetFacingForNavMeshAgent updates facing from NavMeshAgent velocity for entities on a navmesh
 * whose visuals are not culled. Entities are skipped when animation flags forbid facing changes,
 * when facing is frozen, or while a path is pending. Player characters get their direction set
 * from velocity, or toward the destination when close during a destination relay. Other entities
 * get their facing vector set and their wasFacingRight flag kept up to date. Fleeing entities in
 * combat mode face their AI target instead of their movement direction.
 */
using Entitas;
using UnityEngine;
using UnityEngine.AI;

public class SetFacingForNavMeshAgent : IExecuteSystem {
	private GameContext       game;
	private AIContext 		  aiContext;
    private IGroup<GameEntity> entities;

	public SetFacingForNavMeshAgent(Contexts contexts) {
		game = contexts.game;
		aiContext = contexts.aI;
        entities = game.GetGroup(GameMatcher
			                         .AllOf(GameMatcher.NavMeshAgent, GameMatcher.Facing)
			                         .NoneOf(GameMatcher.CulledVisuals));
	}
	
	public void Execute() {
		foreach (var entity in entities) {
			NavMeshAgent navMeshAgent = entity.navMeshAgent.value;
			if(!navMeshAgent.isOnNavMesh) continue;

			// animation flag check
			if(entity.hasAnimationFlags && 
			   entity.animationFlags.value.HasFlag(AnimationFlags.CannotChangeFacing)) 
				continue;

			if(!entity.isFreezeFacing && !navMeshAgent.pathPending) {
				bool shouldUpdateDirFacing = false;
				
				// Detect for NavMeshAgent movement
				if(!navMeshAgent.isStopped) {
					Vector3 moveDir = entity.navMeshAgent.value.velocity;
					// A squared speed of 0.05 means a speed of about 0.22; slower movement leaves
					// facing unchanged.
					if(moveDir.sqrMagnitude > 0.05f) {
						shouldUpdateDirFacing = true;
						
						if(entity.isPlayerCharacter) {
							entity.direction.value = moveDir.normalized;
						} else {
							// When flee, face back to Player if InCombatMode on.
							if(entity.isFacePlayerWhenFlee && entity.isInCombatMode) {
								// The AI entity is found through its link to this game entity, and
								// the direction points from this entity toward the target's
								// position.
								var aiEntity = aiContext.GetEntityWithGameEntity(entity);
								if(aiEntity != null && aiEntity.targetGameEntity.value != null) {
									moveDir = aiEntity.targetGameEntity.value.transform.value.position - entity.transform.value.position;
								}
							}
							
							// update facing based on velocity/navAgent movement
							float prevFacingX  = entity.facing.value.x;
							// When moveDir.x is non-zero, this stores whether the previous facing
							// x was positive. When it is zero, the stored flag is kept.
							bool wasFacingRight = !Mathf.Approximately(moveDir.x, 0f) ? 
								prevFacingX > 0 : 
								entity.facing.wasFacingRight;
							if(entity.isXAxisOnly) {
								// In x-axis-only mode, z is zeroed but the vector is not
								// normalized, so its length follows the speed.
								moveDir.z                      = 0;
								entity.facing.value            = moveDir;
							}
							else {
								entity.facing.value = moveDir.normalized;
							}
							entity.facing.wasFacingRight = wasFacingRight;
						}
					}
				}

				if(!shouldUpdateDirFacing) {
					// Detection for Destination is reached.
					if(entity.isPlayerCharacter && entity.isProcessingDestinationRelay) {
						// The player faces the destination only once within about 0.32 units of
						// it, which is a squared distance of 0.1.
						if((navMeshAgent.destination - navMeshAgent.transform.position).sqrMagnitude < 0.1f) {
							entity.direction.value = (navMeshAgent.destination - navMeshAgent.transform.position).normalized;
						}
					}
				}
			}
		}
	}
}

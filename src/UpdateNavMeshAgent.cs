/*
 * Each frame, decides whether the NavMeshAgent of each live, unculled monster or player character
 * should stop. For non-NPC monsters it also sets the acceleration, switching to the deceleration
 * value while stopped. Water and flying monsters additionally have their speed shaped for
 * approaching, fleeing and chasing charges. A collector gathers monsters that gain Killed, and
 * their agents are halted after the main loop.
 */
using Entitas;
using UnityEngine;
using UnityEngine.AI;
using ProjectStar;

public class UpdateNavMeshAgent : IExecuteSystem {
	private IGroup<GameEntity> entities;
	private GlobalMonsterConfig globalMonsterConfig;

	private Collector<GameEntity> killedEntities;

	public UpdateNavMeshAgent(Contexts contexts){
		globalMonsterConfig = AddressableSingletonScriptableObject<GameConfig>.Instance.globalMonsterConfig;
		// entites are limited to Monster or PlayerCharacter
		entities = contexts.game.GetGroup(GameMatcher.AllOf(
			GameMatcher.NavMeshAgent
		).AnyOf(
			GameMatcher.Monster,
			GameMatcher.PlayerCharacter
		).NoneOf(
			GameMatcher.Killed,
			GameMatcher.CulledVisuals
		));

		killedEntities = new Collector<GameEntity>(contexts.game.GetGroup(GameMatcher.AllOf(
			GameMatcher.NavMeshAgent,
			GameMatcher.Monster,
			GameMatcher.Killed
		)), GroupEvent.Added);
	}

	public void Execute(){
		float deltaTime = Time.deltaTime;
		foreach (var e in entities) {
			NavMeshAgent navMeshAgent = e.navMeshAgent.value;
			if (navMeshAgent.isOnNavMesh) {
				// The vertical gap is subtracted from the remaining distance, so a raised or
				// lowered destination counts as reached sooner. For example, 3 remaining with a 2
				// gap gives 1, which is below a stopping distance of 1.5. Zero speed also counts
				// as arrived.
				float distUpY = Mathf.Abs(navMeshAgent.destination.y - navMeshAgent.transform.position.y);

				bool hasArrived(NavMeshAgent input) {
					return input.remainingDistance - distUpY < input.stoppingDistance || input.speed == 0;
				}

				bool shouldStop = e.animationFlags.value.HasFlag(AnimationFlags.CannotMove) || hasArrived(navMeshAgent);

				// WARNING: Default length is always 0, and remainingDistance is also 0 when NavMeshPathStatus = InProgress
				if (navMeshAgent.pathStatus == NavMeshPathStatus.PathInvalid &&
				    !e.animationFlags.value.HasFlag(AnimationFlags.CannotMove)) {
					// An invalid path never halts an agent that is allowed to move.
					shouldStop = false;
				}

				// A partial path whose end differs from the destination keeps the agent going.
				if (shouldStop && navMeshAgent.pathEndPosition != navMeshAgent.destination) {
					shouldStop = false;
				}

				// An agent that sits still out of combat on a complete path, within stopping
				// distance of the path end, is forced to stop.
				if (navMeshAgent.pathStatus == NavMeshPathStatus.PathComplete &&
				    !e.animationFlags.value.HasFlag(AnimationFlags.CannotMove)) {
					if (navMeshAgent.velocity.sqrMagnitude <= Constants.EPSILON && !e.isInCombatMode) {
						if ((navMeshAgent.pathEndPosition - e.transform.value.position).sqrMagnitude <
						    (navMeshAgent.stoppingDistance * navMeshAgent.stoppingDistance)) {
							shouldStop = true;
						}
					}
				}

				navMeshAgent.isStopped = shouldStop;

				// proceed only if it can move and is a monster
				// change acceleration value only
				if (e.isNPC == false && e.isMonster) {
					// normal state for monsters
					float acceleration = globalMonsterConfig.acceleration;

					// Attacking, or moving faster than the speed limit, switches to an
					// acceleration of 100 so the agent snaps to its new velocity.
					if ((e.isAttacking)) {
						acceleration = 100f;
					} else if ((navMeshAgent.velocity.sqrMagnitude > navMeshAgent.speed * navMeshAgent.speed)) {
						acceleration = 100f;
					}

					float deceleration = globalMonsterConfig.deceleration;

					// slower movement for water monsters
					if (e.isWaterTrait || e.isFlyingTrait) {
						float moveSpeed = e.unitConfig.value.moveSpeed;
						if (e.isFleeing && e.unitConfig.value.overrideFleeSpeed) {
							moveSpeed = e.unitConfig.value.fleeSpeed;
						}
						if (e.isChargingAttack && e.hasMeleeAttackCommand && e.meleeAttackCommand.config.chasing) {
							moveSpeed = e.meleeAttackCommand.config.chasingSpeed;
						}

						// Speed is capped at twice the remaining distance so the monster eases in:
						// 1.5 remaining with a move speed of 4 gives 3. In combat it uses the full
						// move speed.
						var fleeSlowDown = navMeshAgent.remainingDistance * 2;
						if (fleeSlowDown > moveSpeed) {
							fleeSlowDown = moveSpeed;
						}

						if (e.isInCombatMode) {
							fleeSlowDown = moveSpeed;
						}
						navMeshAgent.speed = fleeSlowDown;
						acceleration = globalMonsterConfig.acceleration;
						if (e.isFleeing && e.unitConfig.value.overrideFleeAcceleration) {
							// Flee acceleration falls linearly from fleeMaxAcceleration at
							// distance 0 to 0 at fleeRadius, taking the square root of
							// fleeingDistanceFromTarget as the distance, and is floored at the
							// global acceleration. With a radius of 10 and a value of 25, it gives
							// half the maximum.
							acceleration = (e.unitConfig.value.fleeRadius -
							                Mathf.Sqrt(e.fleeingDistanceFromTarget.value)) /
							               e.unitConfig.value.fleeRadius * e.unitConfig.value.fleeMaxAcceleration;
							if (acceleration < globalMonsterConfig.acceleration) {
								acceleration = globalMonsterConfig.acceleration;
							}
						}
						deceleration = acceleration;
					}
					if (e.isChargingAttack && e.hasMeleeAttackCommand && e.meleeAttackCommand.config.chasing) {
						if (e.meleeAttackCommand.config.overrideAcceleration) {
							acceleration = e.meleeAttackCommand.config.accelerationSpeedOverride;
						}

						deceleration = acceleration;
					}

					// Deceleration is only a separate value for ground monsters that are not
					// chasing; both branches above set it equal to the acceleration.
					navMeshAgent.acceleration = shouldStop ? deceleration : acceleration;
				}
			}
		}

		// The collector holds monsters that gained Killed since the last clear; only agents that
		// are active and enabled are stopped.
		foreach (var killedEntity in killedEntities.collectedEntities) {
			// stop all navmesh stuff
			if (killedEntity.navMeshAgent.value.isActiveAndEnabled) {
				killedEntity.navMeshAgent.value.isStopped = true;
			}
		}

		if (killedEntities.count > 0) {
			killedEntities.ClearCollectedEntities();
		}
	}
}

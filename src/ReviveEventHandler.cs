/*
 * ReviveEventHandler consumes revive event entities. For a combat agent target it clears the
 * killed and inactive flags, heals a share of max health and triggers the revive animation. A
 * player ship target has its killed particles stopped and its tint reset, and a monster with
 * detection info and a detector is flagged as detected. Execute marks each event processed, and
 * Cleanup then destroys the processed events.
 */
using Entitas;
using UnityEngine;
using ProjectStar;

public class ReviveEventHandler : IExecuteSystem, ICleanupSystem {
	private IGroup<GameEntity> entities;
	private GameContext        context;

	private ReviveConfig config;

	public ReviveEventHandler(Contexts contexts) {
		this.context  = contexts.game;
		this.entities = context.GetGroup(GameMatcher.ReviveEvent);
		this.config   = AddressableSingletonScriptableObject<GameConfig>.Instance.reviveConfig;
	}

	public void Execute() {
		foreach (var entity in entities) {
			var reviveEvent = entity.reviveEvent;
			var target      = reviveEvent.entity;

			// Revive killed combat agent
			if(target.hasCombatAgent) {
				CombatAgent agent = target.combatAgent.value;
				target.isKilled   = false;
				target.isInactive = false;

				// add more hp
				int reviveHealth = (int)(config.reviveHealthAmount * agent.health.maxValue);
				reviveHealth = Mathf.Max(1, reviveHealth);
				agent.Heal(reviveHealth);

				if(target.hasAttachableFloat) {
					// Targets with an attachable float also lose their movement speed and facing
					// before the animation starts.
					target.moveSpeed.value = 0;
					target.animator.value.SetTrigger(AnimatorHash.ReviveTrigger);
					target.facing.value = Vector3.zero;
				}
				else {
					target.animator.value.SetTrigger(AnimatorHash.ReviveTrigger);
				}
			}

			// Revive Player Ship
			if(target.isPlayerShip) {
				var shipBehaviour = target.transform.value.GetComponent<PlayerShipBehaviour>();
				if(shipBehaviour) {
					shipBehaviour.killedParticles.Stop(true);

					var hitTint = AddressableSingletonScriptableObject<GameConfig>.Instance.hitTintColorConfig;
					target.ReplaceTint(TintType.RESET, Color.black, hitTint.tintDurationShip);
				}
			}

			// if the monster is revived and there is detection logic, trigger detection success
			if(target.hasMonsterDetectorInfo && target.hasMonsterDetector) {
				target.monsterDetector.value.FlagMonsterTargetDetectionSuccess();
			}
			
			// Cleanup only destroys events with this flag set.
			entity.reviveEvent.processed = true;
		}
	}

	public void Cleanup() {
		foreach (var entity in entities) {
			if(entity.reviveEvent.processed) {
				entity.isDestroyed = true;
			}
		}
	}
}

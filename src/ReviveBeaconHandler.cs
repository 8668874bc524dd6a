/*
 * This system drives revive beacons each frame: it grows revive progress while revivers are near
 * and decays it after they leave. When progress reaches its maximum, it asks GameplayHelper to
 * revive the beacon's target. Outside the World input state it only stops ship repair loops and
 * clears the reviving flag. Outside combat every beacon counts as attended and ticks twice as
 * fast. In combat, the set of nearby revivers comes from a periodic sphere overlap written into
 * the beacon's overlap list. Ship targets use a looped sound keyed by the ship's id, while other
 * targets play a one-shot sound on each revive tick.
 */
using System.Collections.Generic;
using Entitas;
using Entitas.Unity;
using UnityEngine;
using ProjectStar.Haptics;
using ProjectStar;

public class ReviveBeaconHandler : IExecuteSystem {

	private IGroup<GameEntity>        entities;
	private IGroup<GameEntity>        playerEntities;
	/// <summary>
	/// Reused by GetEntities every frame so the beacon snapshot does not allocate; capacity 4 is
	/// only the starting size.
	/// </summary>
	private List<GameEntity>          buffer = new List<GameEntity>(4);
	private ReviveConfig              config;
	private GameContext               context;
	private AudioContext              audioContext;
	private AudioConfig               audioConfig;
	private List<GameEntity>          tmpHit;

	public ReviveBeaconHandler(Contexts contexts) {
		this.context       = contexts.game;
		this.entities      = context.GetGroup(GameMatcher
		                                                 .AllOf(GameMatcher.ReviveBeacon)
		                                                 .NoneOf(GameMatcher.Inactive,
		                                                         GameMatcher.MonsterDetectorInfo));
		this.playerEntities = context.GetGroup(GameMatcher.PlayerCharacter);
		this.config         = AddressableSingletonScriptableObject<GameConfig>.Instance.reviveConfig;
		this.audioContext   = Contexts.sharedInstance.audio;
		this.audioConfig    = AddressableSingletonScriptableObject<GameConfig>.Instance.audioConfig;

		tmpHit = new List<GameEntity>(16);

	}

	public void Execute() {
		// Iterating this snapshot keeps the loop valid even if reviving a target changes group
		// membership during the frame.
		var beaconEntities = entities.GetEntities(buffer);
		
		if(Contexts.sharedInstance.input.GetCurrentInputState() != InputState.World) {
			// stop all revive audios
			foreach (var reviveBeaconEntity in beaconEntities) {
				var reviveBeaconComponent = reviveBeaconEntity.reviveBeacon;
				if(reviveBeaconComponent.reviving) {
					var reviveEntity = reviveBeaconEntity.reviveBeacon.revivableEntity;
					SoundData soundData = reviveEntity.isShip
					                      ? this.audioConfig.shipRepair
					                      : this.audioConfig.revive;
					// looped revive audio will just be stopped instantly
					if(reviveEntity.isShip) {
						this.audioContext.StopSound(reviveEntity.id.value, soundData);
					}

					reviveBeaconComponent.reviving = false;
				}
			}
			return;
		}

		// A single player in combat switches every beacon to proximity polling.
		bool isAnyPlayerInCombatMode = false;
		foreach (var playerEntity in playerEntities) {
			if(playerEntity.isInCombatMode) {
				isAnyPlayerInCombatMode = true;
			}
		}
		
		foreach (var beaconEntity in beaconEntities) {
			ReviveBeaconComponent reviveBeaconComponent = beaconEntity.reviveBeacon;
			List<GameEntity>      inPlayerVicinity      = beaconEntity.overlapList.list;
			GameEntity            reviveEntity          = beaconEntity.reviveBeacon.revivableEntity;
			ReviveBeaconBehaviour reviveBeaconBehaviour = beaconEntity.transform.value.GetComponent<ReviveBeaconBehaviour>();
			// Config is fetched again per beacon, so the value loaded in the constructor is
			// replaced before use.
			config = AddressableSingletonScriptableObject<GameConfig>.Instance.reviveConfig;

			// intervalTimer serves as both the revive tick clock and the decay clock, and both
			// branches below consume it.
			reviveBeaconComponent.intervalTimer += Time.deltaTime;
			
			TimerComponent timerComponent = beaconEntity.timer;

			SoundData soundData = reviveEntity.isShip
				                      ? this.audioConfig.shipRepair
				                      : this.audioConfig.revive;

			// Revive vicinity polling
			if(isAnyPlayerInCombatMode && timerComponent.elapsed > config.reviveAreaPollingRate) {
				Vector3 spherePosition = reviveEntity.transform.value.position;
				SphereCollider sphereCollider =
					beaconEntity.collider.value as SphereCollider;
				tmpHit.Clear();
				// The sphere is centred on the revivable target, not on the beacon, and uses the
				// beacon's SphereCollider radius. Hits are capped by the length of the shared
				// CombatHelper.tmpColliders buffer.
				int col = Physics.OverlapSphereNonAlloc(
					spherePosition,
					sphereCollider.radius,
					CombatHelper.tmpColliders,
					Constants.LayerMask.PlayerHitbox,
					QueryTriggerInteraction.Collide);
				for(int i = 0; i < col; i++) {
					EntityLink link = CombatHelper.tmpColliders[i].gameObject.GetEntityLink();
					if(link == null) continue;
					var entity = link.entity as GameEntity;
					if(entity.isKilled || entity.isInactive) continue;
					// ignore undrivable ship
					if(entity.isShip && entity.playerReference.players.Count <= 0) continue;
					tmpHit.Add(entity);
				}

				// Reset revive progress if reviver number changes
				if((tmpHit.Count == 0 && inPlayerVicinity.Count > 0) ||
				   (tmpHit.Count > 0 && inPlayerVicinity.Count == 0)) {
					reviveBeaconComponent.intervalTimer = 0;
					reviveBeaconComponent.decaying      = false;
					reviveBeaconComponent.reviving      = false;
				}

				// The overlap list is owned by the beacon entity and is refilled in place, so
				// other readers see the updated reviver set.
				inPlayerVicinity.Clear();
				inPlayerVicinity.AddRange(tmpHit);

				timerComponent.elapsed = 0;
			}

			// Play/Stop revive sound effects
			bool inVicinity                = !isAnyPlayerInCombatMode || inPlayerVicinity.Count > 0;
			float currentReviveTickInterval = isAnyPlayerInCombatMode
			                                  ? config.reviveTickInterval
			                                  : config.reviveTickInterval * 0.5f;
			reviveBeaconBehaviour.OnReviveVicinityUpdate(inVicinity);
			if(inVicinity) {
				// The reviving flag marks the first attended frame. Only ships start a sound then,
				// a loop with infinite duration that is stopped by id later.
				if(!reviveBeaconComponent.reviving) {
					if(reviveEntity.isShip) {
						this.audioContext.PlaySoundLooped(
							reviveEntity.id.value,
							soundData,
							reviveEntity.transform.value.position,
							float.PositiveInfinity);
					}

					reviveBeaconComponent.reviving = true;
				}
				else {
					// play sfx
					if(!reviveEntity.isShip
					   && reviveBeaconComponent.intervalTimer > currentReviveTickInterval) {
						this.audioContext.PlaySound(soundData);
					}
				}
			}
			else {
				// Once decay has started, leaving the area does not stop the ship loop again.
				if(!reviveBeaconComponent.decaying) {
					// just stop the looping when players walk out of vicinity
					if(reviveEntity.isShip) {
						this.audioContext.StopSound(reviveEntity.id.value, soundData);
					}
				}
			}

			// Revive progress
			if(inVicinity
			   && reviveBeaconComponent.intervalTimer > currentReviveTickInterval) {
				// Ships and player characters both get a vibration tick; for a ship, every player
				// in its playerReference list is vibrated.
				foreach (var player in inPlayerVicinity) {
					if(player.hasPlayerId || player.isPlayerShip) {
						if(player.hasPlayerId) {
							Contexts.sharedInstance.input.SetVibration(
								player.playerId.value,
								VibrationPresetReferences.ReviveTick,
								Motor.BothMotor);
						}

						if(player.isPlayerShip) {
							foreach (var p in player.playerReference.players) {
								Contexts.sharedInstance.input.SetVibration(
									p.playerId.value,
									VibrationPresetReferences.ReviveTick,
									Motor.BothMotor);
							}
						}
					}
				}

				float reviveAmount = reviveEntity.isShip
					                     ? config.shipReviveAmountPerTick
					                     : config.reviveAmountPerTick;
				reviveBeaconComponent.currentReviveProgress += reviveAmount;
				// The timer restarts from zero rather than subtracting the interval, so leftover
				// time from a long frame is dropped.
				reviveBeaconComponent.intervalTimer         =  0;

				// play animation
				reviveBeaconBehaviour.OnReviveTick();

				// tint logic
				reviveEntity.ReplaceTint(
					TintType.FLASH,
					config.tickTintColour,
					config.tickTintPulseDuration);
				
				if(reviveEntity.hasAttachableFloat) {
					GameObject attachableFloat = reviveEntity.attachableFloat.attachableFloat;
					if(attachableFloat) {
						GameEntity attachableFloatEntity = attachableFloat.GetSpecificEntity<GameEntity>();
						attachableFloatEntity?.ReplaceTint(
							TintType.FLASH,
							config.tickTintColour,
							config.tickTintPulseDuration);
					}
				}
			}
			else {
				float reviveDecayAmount = reviveEntity.isShip
					                          ? config.shipReviveDecayAmountPerTick
					                          : config.reviveDecayAmountPerTick;

				// Decay waits reviveDecayDelay first, then repeats every reviveDecayInterval. With
				// delay 2, interval 0.5 and the timer at 2.1, the first decay subtracts the amount
				// and leaves 0.1. Later decays fire each time the timer passes 0.5.
				if(!reviveBeaconComponent.decaying) {
					if(reviveBeaconComponent.intervalTimer >
					   config.reviveDecayDelay) {
						reviveBeaconComponent.decaying = true;
						reviveBeaconComponent.currentReviveProgress -= reviveDecayAmount;
						reviveBeaconComponent.intervalTimer         -= config.reviveDecayDelay;
					}
				}
				else {
					if(reviveBeaconComponent.intervalTimer >
					   config.reviveDecayInterval) {
						reviveBeaconComponent.currentReviveProgress -= reviveDecayAmount;
						reviveBeaconComponent.intervalTimer         -= config.reviveDecayInterval;
						reviveBeaconBehaviour.OnReviveDecay();
					}
				}
			}

			// Clamp
			reviveBeaconComponent.currentReviveProgress = Mathf.Max(reviveBeaconComponent.currentReviveProgress, 0);

			// Success
			if(reviveBeaconComponent.currentReviveProgress >= reviveBeaconComponent.maxReviveProgress) {
				// This runs every frame while progress stays at or above the maximum, until the
				// beacon leaves the group.
				GameplayHelper.TryReviveTarget(reviveEntity);
			}
		}
	}
}

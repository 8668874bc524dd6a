/*
 * SetPlayerCharacterAnimatorParameters turns each player character's state and pending commands
 * into animator parameters every frame. Movement, water, sprint, attack and death flags map
 * directly. Spell casting, rolling and dash attacks are each allowed only when a chain of command,
 * state and animation flag checks passes. Rolling and dash attacking can force an in-progress
 * weapon swap through to stage 2, and an accepted roll marks its command as processed. The move
 * speed scale comes from the player's input axis for characters without a NavMeshAgent.
 */
using Entitas;
using UnityEngine;

public class SetPlayerCharacterAnimatorParameters : IExecuteSystem {
	private InputContext       inputContext;
	private GameContext        gameContext;
	private CombatContext      combatContext;
	
	private IGroup<GameEntity> entities;
	
	public SetPlayerCharacterAnimatorParameters(Contexts contexts) {
		this.inputContext = contexts.input;
		this.gameContext  = contexts.game;
		this.combatContext = contexts.combat;

		this.entities     = gameContext.GetGroup(GameMatcher.AllOf(GameMatcher.CharacterController, GameMatcher.Animator, GameMatcher.PlayerCharacter));
	}
	
    public void Execute() {
		foreach (var entity in entities) {
			// Get Components
			Animator      animator       = entity.animator.value;
			AnimationFlags animationFlags = entity.animationFlags.value;

			// Generic parameters for movement
			animator.SetFloat(AnimatorHash.IsFacingBack, entity.facing.wasFacingBack ? 1 : 0);
			animator.SetFloat(AnimatorHash.InWaterBlender, entity.isinWater ? 1 : 0);
			animator.SetBool(AnimatorHash.IsRunning, entity.isMoving);
			
			// if in water, not allow sprinting
			// else check sprint button press
			animator.SetBool(AnimatorHash.IsSprinting, entity.isSprinting);
			animator.SetFloat(AnimatorHash.SprintingFactor, entity.isSprinting ? 1 : 0);
			
			// check attack button press
			bool isAttackCommanded = entity.hasAttackCommand 
			                         && !entity.isInactive 
			                         && !animationFlags.HasFlag(AnimationFlags.CannotAttack);
			animator.SetBool(AnimatorHash.IsAttacking, isAttackCommanded);
			
			// check player dead
			animator.SetBool(AnimatorHash.IsDead, entity.isKilled);

			// spell logic
			// check spell button press
			bool hasCommandedAndSpellExist = false;
			if(entity.hasSpellCommand) {
				hasCommandedAndSpellExist = entity.equippedSpells.value.GetSpell(entity.spellCommand.spellInputActionID) != null;
			}
			
			bool isSpellCommanded = entity.hasSpellCommand 
			                        && hasCommandedAndSpellExist
			                        && !entity.isInactive 
			                        && !entity.isinWater
			                        && !gameContext.isSpellCastBlocked
			                        && !entity.spellCommand.processed
			                        && !animationFlags.HasFlag(AnimationFlags.CannotCastSpell);
			animator.SetBool(AnimatorHash.IsCastingSpell, isSpellCommanded);

			// Check if mana is enough as last step, apply usage cost
			if(isSpellCommanded) {
				if(entity.equippedSpells.value.GetSpell(entity.spellCommand.spellInputActionID) is var spell && spell != null && spell.spellConfig != null) {
					var levelConfig = spell.spellLevelConfig;
					
					if(entity.mana.value.currValue < levelConfig.GetUsageCost()) {
						combatContext.CreateNotEnoughManaEvent(entity, (int)(levelConfig.GetUsageCost()));
					}
				}
			}

			// check spell cast slot
			if(entity.hasSpellCommand) {
				var spellCommand = entity.spellCommand;
				animator.SetInteger(AnimatorHash.CastSpellSlot, spellCommand.spellSlot);
			}

			// roll logic
			// check roll button press and allow rolll
			bool isRollCommanded = entity.hasRollCommand 
			                       && !entity.isInactive 
			                       && !entity.hasTransitioning 
			                       && !entity.isRollBlocked
			                       && !animationFlags.HasFlag(AnimationFlags.CannotRoll) ;
			
			// Double Roll: Roll during recovery
			if(entity.hasRollCommand
			   && !entity.rollCommand.processed
			   && entity.isRolling) {
				// DoubleRoll is only ever set true here; nothing in this system clears it.
				animator.SetBool(AnimatorHash.DoubleRoll, true);
			}

			// A positive cooldown, any input state other than World, or a swap at stage 1 each
			// cancels a roll that passed the checks above.
			if(entity.hasRollCooldown && entity.rollCooldown.value > 0) {
				isRollCommanded = false;
			}

			if(inputContext.GetCurrentInputState() != InputState.World) {
				isRollCommanded = false;
			}

			if(entity.hasSwapWeaponCommand && entity.swapWeaponCommand.processingStage == 1) {
				// this means swap ecause of slow attack 
				// cannot be interupted with roll
				isRollCommanded = false;
			}
			
			// A roll that cancels a locked attack completes the pending swap right away and moves
			// it to stage 2, so the swap is not applied again later.
			if(isRollCommanded && entity.hasSwapWeaponCommand && entity.swapWeaponCommand.processingStage < 2 && entity.isAttacking && entity.animationFlags.value.HasFlag(AnimationFlags.CannotMove)) {
				// player input is cancelling an attack with roll
				// we need to prevent swapping during the attacks
				entity.equippedItems.value.SwapWeapon(entity, false);
				entity.swapWeaponCommand.processingStage = 2;
			}

			animator.SetBool(AnimatorHash.TriggerRoll, isRollCommanded);
			if(isRollCommanded) {
				// The command is marked processed only when the roll is actually triggered, so a
				// blocked roll command can still fire on a later frame.
				entity.rollCommand.processed = true;
			}

			// Grab input axis
			InputEntity pressedInput = inputContext.GetEntityWithInputAxis(entity.playerId.value);
			// The axis is clamped to length 1 before its magnitude is taken. An axis of (0.3, 0.4)
			// gives 0.5, which is not above 0.5, so MoveSpeedScale becomes 0; an axis of (1, 1)
			// gives 1.
			float moveSpeed          = Vector2.ClampMagnitude(new Vector2(pressedInput.inputAxis.x, pressedInput.inputAxis.y), 1).magnitude;

			animator.SetFloat(AnimatorHash.MoveSpeedMultiplier, 1f);
			animator.SetFloat(AnimatorHash.AttackSpeedMultiplier, 1f);

			if(entity.hasNavMeshAgent) {
				animator.SetFloat(AnimatorHash.MoveSpeedScale, 1f);
			}
			else {
				animator.SetFloat(AnimatorHash.MoveSpeedScale, moveSpeed > 0.5f ? 1 : 0);
			}

			animator.SetBool(AnimatorHash.CanCombo, animationFlags.HasFlag(AnimationFlags.CanCombo));
			animator.SetBool(AnimatorHash.CanAdvancedCombo, animationFlags.HasFlag(AnimationFlags.CanAdvancedCombo));

			// A dash attack needs a positive unlock counter, the CanDashAttack animation flag, a
			// pending attack command and an active entity.
			bool canCastDashAttack = entity.dashAttackUnlockedCounter.value > 0
			                         && animationFlags.HasFlag(AnimationFlags.CanDashAttack) 
			                         && entity.hasAttackCommand 
			                         && !entity.isInactive;

			animator.SetBool(AnimatorHash.CanDashAttack, canCastDashAttack);
			if(canCastDashAttack) {
				entity.isChargeAttacking = true;

				// ignore minimum time requirement if he is dash attacking.
				// Because user has to go through delay before dashing anyways.
				if(entity.hasSwapWeaponCommand && entity.swapWeaponCommand.processingStage < 2) {
					entity.swapWeaponCommand.processingStage = 2;
					entity.equippedItems.value.SwapWeapon(entity, false);
				}
			}
		}
	}
}

/*
 * Moves every player to a per-player target GameObject and waits until all have arrived, with the
 * input state pushed to UI for the duration. Each player either teleports, through a callback on
 * the entity, or walks with its NavMeshAgent. Both routes end in OnReachingDestination, which
 * feeds a counter compared against the number of players found on entry. When that count is
 * reached, walking players get their character controller back, input is popped and the action
 * finishes.
 */
using System.Collections.Generic;
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using UnityEngine;
using DG.Tweening;
using UnityEngine.AI;
using ProjectStar;

/// <summary>
/// Note: The interactor refers to the player who initiated the most recent objective interact / go to. 
///
/// If no interactors are found, interactor is defaulted to P1.
///
/// Note that this is a "Wait" action.
/// </summary>
[ActionCategory("Custom - Player")]
[Note("Note: The interactor refers to the player who initiated the most recent objective interact / go to. \n\nIf no interactors are found, interactor is defaulted to P1. \n\nNote that this is a \"Wait\" action.")]
public class PlayerMove : FsmStateAction
{
	[Note("Element 0 is for player 1, and element 1 is for player 2.")]
	[ArrayEditor(VariableType.GameObject, "", 2)] 
	public FsmArray targets;

    /// <summary>
    /// Filled in parallel with entities for walking players only; ResetPlayers pairs the two lists
    /// by index.
    /// </summary>
    private List<NavMeshAgent> agents = new List<NavMeshAgent>(2);
	private List<GameEntity> entities = new List<GameEntity>(2);

	/// <summary>
	/// Counts players that have arrived or were skipped because their target slot is empty.
	/// </summary>
	private int completeCounter;
	private int playerCount;
	
	public bool teleportInteractor;
	public bool teleportNonInteractors = true;
	public bool specifyFacingDirection;
	
	//===================== Start: FSM Methods =====================
	public bool NotFixedFacingDirection() => !specifyFacingDirection;
	
	[HideIf("NotFixedFacingDirection")]
	public Facing facingDirection = Facing.FRONTLEFT;
	//===================== End: FSM Methods =====================
	
	public override void OnEnter()
	{
		this.completeCounter = 0;
		agents.Clear();
		entities.Clear();
		
		// Popped only in OnComplete, so player input returns only once the action completes.
		Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Push, InputState.UI);

		//------ setup
		List<GameObject> players = new List<GameObject>(2);

		GameEntity player1 = Contexts.sharedInstance.game.GetEntityWithPlayerId(0);
		GameEntity player2 = Contexts.sharedInstance.game.GetEntityWithPlayerId(1);
		
		// Player 1 is always added and player 2 only if an entity with player id 1 exists, so
		// playerCount is 1 or 2.
		players.Add(player1.transform.value.gameObject);
		
		if (player2 != null)
		{
			players.Add(player2.transform.value.gameObject);
		}
		
		this.playerCount = players.Count;
		bool targetIsInWater = CheckIfTargetInWater();
		
		for (int i = 0; i < players.Count; i++)
		{
			GameObject player = players[i];
			GameEntity gameEntity = UnityEntitasHelper.GetSpecificEntity<GameEntity>(player);
			GameObject target = targets.Get(i) as GameObject;

			// An empty target slot counts as done at once; with two players and no second target,
			// the counter starts at 1 and player 1's arrival completes the action.
			if (target == null)
			{
				Increment();
				continue;
			}
	       
			if (gameEntity.hasSpeedTween)
			{
				gameEntity.RemoveSpeedTween();
			}
	       
			if (gameEntity.hasPositionTween)
			{
				gameEntity.RemovePositionTween();
			}
	        
			//------ conditions
			Vector3 targetPos = target.transform.position;
			bool teleport;

			// Teleport is forced for a player in water or whose water state differs from the
			// target's. Otherwise the recorded interactor uses teleportInteractor and everyone
			// else teleportNonInteractors, with player index 0 treated as the interactor when none
			// is recorded.
			if (gameEntity.isinWater || gameEntity.isinWater != targetIsInWater)
			{
				teleport = true;
			}
			else if (Contexts.sharedInstance.game.hasObjectiveInteractor)
			{
				teleport = gameEntity == Contexts.sharedInstance.game.objectiveInteractor.value ? teleportInteractor : teleportNonInteractors;
			}
			else
			{
				teleport = i == 0 ? teleportInteractor : teleportNonInteractors; 
			}

			if (gameEntity.isInShip)
			{
				teleport = true;
				// A player in a ship is always teleported; if the ship exit fails the player stays
				// flagged as in water, which the teleport callback later replaces with the
				// target's water state.
				ShipExitEventHandler.SetShipExitParameters(gameEntity, gameEntity.shipReference.entity, targetPos, out bool didSucceed);
				gameEntity.isinWater = !didSucceed;

				//------ reset stuff
				gameEntity.isInactive = false;
				
				if (gameEntity.hasTransform && gameEntity.transform.value.TryGetComponent(out PlayerBehaviour playerBehaviour))
				{
					playerBehaviour.ShowCatShadow();
				}
			}
			
			if (gameEntity.isPlayerSleeping)
			{
				gameEntity.animator.value.Play(AnimatorHash.SleepExit);
			}
			
			GameplayHelper.TryReviveAllPlayersImmediate();
			
			//------ start movement
			targetPos.y = 0;

			if (teleport)
			{
				GameEntity spirit = Contexts.sharedInstance.game.spiritEntity;

				// The spirit is warped to the same target only when idle with its agent enabled;
				// its agent is then disabled until OnComplete re-enables it.
				if (!spirit.isMoving && spirit.navMeshAgent.value.enabled)
				{
					SpiritMove.WarpToTarget(spirit, targetPos, specifyFacingDirection, facingDirection, () =>
					{
						spirit.navMeshAgent.value.enabled = false;
					});
				}
				
				//------ on teleport callbacks
				gameEntity.teleportCallback.value.AddOnce(delegate ()
				{
					// Runs only when the entity's teleport callback fires, and that is what counts
					// this player as arrived.
					player.transform.position = targetPos;
					
					if (specifyFacingDirection)
					{
						gameEntity.direction.value = facingDirection.GetVector();
						gameEntity.facing.value = gameEntity.direction.value;
					}

					if (gameEntity.isinWater)
					{
						gameEntity.isinWater = targetIsInWater;
						gameEntity.animator.value.SetBool(AnimatorHash.IsInWater, targetIsInWater);
						// Water and action animation flags are cleared so the player lands in a
						// neutral animation state.
						gameEntity.animationFlags.value &= ~(AnimationFlags.InWater | AnimationFlags.Rolling | AnimationFlags.DodgeStun | AnimationFlags.Dodge | AnimationFlags.Strike | AnimationFlags.StrikeStun | AnimationFlags.ClassThrow | AnimationFlags.EnrageFlash | AnimationFlags.Pickup | AnimationFlags.Bash | AnimationFlags.Block | AnimationFlags.Down);
					}
					
					OnReachingDestination(UnityEntitasHelper.GetSpecificEntity<GameEntity>(player));
				});
				
				// An attached float is stopped, unparented and detached before the teleport.
				if (gameEntity.hasAttachableFloat)
				{
					UnityEntitasHelper.GetSpecificEntity<GameEntity>(gameEntity.attachableFloat.attachableFloat).animator.value.SetTrigger(AnimatorHash.FloatIsStopped);
					gameEntity.attachableFloat.attachableFloat.transform.SetParent(null);
					gameEntity.RemoveAttachableFloat();
				}
				
				gameEntity.animator.value.SetTrigger(AnimatorHash.Teleport);
			}
			else
			{
				NavMeshAgent nav = player.GetComponent<NavMeshAgent>();
				
				agents.Add(nav);
				entities.Add(gameEntity);

				// The NavMeshAgent takes over from the character controller and the entity is
				// marked inactive until ResetPlayers restores both.
				gameEntity.animator.value.SetTrigger(AnimatorHash.CutsceneReset);
				nav.enabled = true;
				gameEntity.isInactive = true;
				gameEntity.AddNavMeshAgent(nav);
				gameEntity.characterController.value.enabled = false;
				nav.SetDestination(targetPos);
				gameEntity.isMoving = true;
				gameEntity.isProcessingDestinationRelay = true;

				gameEntity.destinationRelay.reachedDestinationEvents.AddOnce(delegate ()
				{
					OnReachingDestination(gameEntity);
				});
			}
		}
	}

	/// <summary>
	/// Ends any pending walk by dispatching each player's reached-destination events, which runs
	/// the callbacks added in OnEnter.
	/// </summary>
	public static void StopAllPlayerMoveImmediately()
	{
		foreach (var player in Contexts.sharedInstance.game.GetGroup(GameMatcher.PlayerId))
		{
			player.destinationRelay.reachedDestinationEvents?.Dispatch();
		}
	}

	private bool CheckIfTargetInWater()
	{
		// The target counts as in water when no ground-check collider lies within 0.25 units of
		// target 0.
		return Physics.OverlapSphereNonAlloc(((GameObject) targets.Get(0)).transform.position, 0.25f, PhysicsUtility.TemporaryResults, Constants.LayerMask.GroundCheck) <= 0;
	}

	private void OnReachingDestination(GameEntity gameEntity)
	{
		gameEntity.isMoving = false;

		if (specifyFacingDirection)
		{
			gameEntity.facing.value = facingDirection.GetVector(out gameEntity.facing.wasFacingBack, out gameEntity.facing.wasFacingRight);
			gameEntity.direction.value = gameEntity.facing.value;
		}
		
		Increment();
	}
	
	private void Increment()
	{
		if (++this.completeCounter >= this.playerCount)
		{
			ResetPlayers();
			OnComplete();
		}
	}

	private void ResetPlayers()
	{
		for (int i = 0; i < entities.Count; i++)
		{
			GameEntity player = entities[i];
			NavMeshAgent agent = agents[i];

			player.characterController.value.enabled = true;
			agent.enabled = false;
			player.RemoveNavMeshAgent();
			player.isInactive = false;
		}
	}

	private void OnComplete()
	{
		Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Pop);
		Contexts.sharedInstance.game.spiritEntity.navMeshAgent.value.enabled = true;
		
		Finish();
		PlayMakerUtils.UpdateFsmThisFrame(Fsm);
	}
}

/*
 * A PlayMaker state action that sends a unit's NavMeshAgent to a target object, either at the
 * agent's own or an overridden speed, or retimed so the trip takes a set duration. OnEnter writes
 * the destination into the unit's BehaviorTree, caches the agent's speed and acceleration on the
 * entity once, sets the agent's destination and listens on the entity's destination relay. On
 * arrival, OnReachedDestination applies facing and schedules OnComplete after a short tween;
 * OnComplete restores the cached speed and acceleration and finishes unless noWait already did.
 * Every tween here uses the unit FsmGameObject as its id, which is what lets CompleteTweens find
 * them.
 */
namespace PlayMaker.Actions {
  using System.Collections.Generic;
  using BehaviorDesigner.Runtime;
  using DG.Tweening;
  using HutongGames.PlayMaker;
  using ProjectStar;
  using UnityEngine;
  using UnityEngine.AI;

  [ActionCategory("Custom - Units")]
  public class MoveUnitToLocation : FsmStateAction, IActionFastForwardable {
    public enum MoveType {
      Duration,
      Speed
    }

    public FsmGameObject unit;
    public FsmGameObject target;
    public bool noWait;

    public MoveType moveType = MoveType.Speed;
    /// <summary>
    /// These HideIf predicates decide what the inspector shows: the override checkbox only in Speed
    /// mode, the override value only in Speed mode with the checkbox on, and duration only in
    /// Duration mode.
    /// </summary>
    [HideIf(nameof(HideOverrideMoveSpeed))]
    public FsmBool overrideMoveSpeed;
    [HideIf(nameof(HideMoveSpeedOverride))]
    public FsmFloat moveSpeedOverride;

    [HideIf(nameof(HideDuration))]
    public FsmFloat duration;

    [HideIf(nameof(NotFixedFacingDirection))]
    public Facing facingDirection = Facing.FRONTLEFT;

    BehaviorTree behaviorTree;
    NavMeshAgent navMeshAgent;

    /// <summary>
    /// Static scratch list shared by every instance; CompleteTweens refills it on each call, so its
    /// contents only hold right after that call.
    /// </summary>
    public static List<Tween> tmpList = new List<Tween>(4);
    public bool specifyFacingDirection;

    public bool NotFixedFacingDirection() => !this.specifyFacingDirection;

    GameEntity e;

    public bool IsNoWait() {
      return this.noWait;
    }

    public bool NoSpeedOverride() {
      return !this.overrideMoveSpeed.Value;
    }

    public bool IsSpeedMoveType() {
      return this.moveType == MoveType.Speed;
    }

    public bool IsDurationMoveType() {
      return this.moveType == MoveType.Duration;
    }

    public bool HideOverrideMoveSpeed() {
      return !IsSpeedMoveType();
    }

    public bool HideMoveSpeedOverride() {
      return NoSpeedOverride() || !IsSpeedMoveType();
    }

    public bool HideDuration() {
      return !IsDurationMoveType();
    }

    public override void OnEnter() {
      e = unit.Value.GetSpecificEntity<GameEntity>();
      behaviorTree = unit.Value.GetComponent<BehaviorTree>();
      behaviorTree.SetVariableValue("Destination", target.Value.transform.position);

      if (this.moveType == MoveType.Duration && duration.Value == 0) {
        Debug.LogError($"FSM {PlayMakerUtils.GetFormattedFsmName(this)}: Duration cannot be 0!");
      }

      navMeshAgent = unit.Value.GetComponent<NavMeshAgent>();

      // Reenable agent in case it's disabled
      if (!navMeshAgent.enabled) {
        navMeshAgent.enabled = true;
      }
      // Complete MoveUnit tween
      CompleteTweens(true);

      // Cache original speed
      if (!e.hasOriginalNavMeshSpeed) {
        // Cached only when absent, so a move started while an earlier one is still altering the
        // agent does not store the altered speed as the original.
        e.ReplaceOriginalNavMeshSpeed(navMeshAgent.speed, navMeshAgent.acceleration);
      }

      float navSpeed = navMeshAgent.speed;

      Vector3 unitPos = unit.Value.transform.position;
      Vector3 targetPos = target.Value.transform.position;

      // Both Y values are zeroed so the fallback straight-line distance and the path query use
      // points on one horizontal plane.
      unitPos.y = 0;
      targetPos.y = 0;

      if (this.moveType == MoveType.Duration && duration.Value > 0) {
        var navMeshPath = new NavMeshPath();
        float pathDistance = Vector3.Distance(unitPos, targetPos);

        // Try to calculate proper path
        if (NavMesh.CalculatePath(unitPos, targetPos, navMeshAgent.areaMask, navMeshPath)) {
          pathDistance = NavMeshHelper.Distance(navMeshPath);
        }

        float m1 = 0;
        float m2 = 0;

        // Models accelerating from rest to speed v, cruising, then slowing at the same rate: T =
        // v/a + d/v, rearranged as -(1/a)v² + Tv - d = 0. Example: a=8, T=3, d=10 gives roots 4
        // and 20; the code takes m1, whichever root SolveQuadratic returns first.
        int solutionCount = MathUtility.SolveQuadratic(-1 / navMeshAgent.acceleration, duration.Value, -pathDistance, ref m1, ref m2);

        // Evaluate calculated solutions from above
        if (solutionCount > 0) {
          navSpeed = m1;
        } else {
          // No solutions, just set acceleration and wait
          navMeshAgent.acceleration = pathDistance / (duration.Value * duration.Value);
          // When no root exists, acceleration is set to d/T² and doubled at T/2. The sequence
          // carries the unit id, so a later CompleteTweens(true) runs the doubling early and
          // CompleteTweens(false) skips it.
          DOTween.Sequence().AppendInterval(duration.Value * 0.5f).SetId(unit).AppendCallback(() => {
            navMeshAgent.acceleration *= 2;
          });

          // Example: d=10, T=2 gives acceleration 2.5 and a speed cap of 0.5·2.5·2 = 2.5.
          navSpeed = 0.5f * navMeshAgent.acceleration * duration.Value;
        }
      } else if (this.moveType == MoveType.Speed && overrideMoveSpeed.Value) {
        navSpeed = this.moveSpeedOverride.Value;
      }

      // Plain Speed mode without the override leaves the agent's own speed untouched.
      if (overrideMoveSpeed.Value || this.moveType == MoveType.Duration) {
        navMeshAgent.speed = navSpeed;
      }
      if (noWait) {
        // Finishing before SetDestination lets the FSM move on while the agent walks; the arrival
        // listener still runs OnComplete later to restore speed.
        Finish();
      }
      navMeshAgent.SetDestination(target.Value.transform.position);

      // The listener captures the entity from this entry and routes arrival back to this action.
      e.isProcessingDestinationRelay = true;
      e.destinationRelay.reachedDestinationEvents.AddListener(() => {
        this.OnReachedDestination(e);
      });
    }

	private void OnReachedDestination(GameEntity e) {
      // GetVector also writes the wasFacingBack and wasFacingRight flags of the facing component.
      if (this.specifyFacingDirection) {
        e.facing.value = FacingExtensions.GetVector(this.facingDirection, out e.facing.wasFacingBack, 
          out e.facing.wasFacingRight);
      }

      // Leftover tweens for this unit are finished without their callbacks, so a pending
      // acceleration doubling is dropped before OnComplete runs 0.01 s later.
      CompleteTweens(false);
      DOTween.Sequence().AppendInterval(0.01f).SetId(unit).AppendCallback(OnComplete);
    }

	/// <summary>
	/// Fast-forward warps straight to the target and always applies facingDirection, even when
	/// specifyFacingDirection is off; it neither restores speed nor calls Finish.
	/// </summary>
	public void OnFastForward(QuestBehaviour quest) {
      if (unit.Value == null) {
        return;
      }
      navMeshAgent = unit.Value.GetComponent<NavMeshAgent>();
      navMeshAgent.Warp(target.Value.transform.position);

      behaviorTree = unit.Value.GetComponent<BehaviorTree>();
      behaviorTree.SetVariableValue("Destination", target.Value.transform.position);


      if (unit.Value.GetSpecificEntity(out GameEntity entity)) {
        entity.facing.value = this.facingDirection.GetVector();
      }
      
    }

    void OnComplete() {
      // e stays null if only OnFastForward ran. The cached component is left on the entity, so
      // later moves reuse the first cached values.
      if (e != null && e.hasOriginalNavMeshSpeed) {
        navMeshAgent.speed = e.originalNavMeshSpeed.speed;
        navMeshAgent.acceleration = e.originalNavMeshSpeed.acceleration;
      }

      // Force update so same-frame following action have correct CC calculated
      PlayMakerUtils.UpdateFsmThisFrame(this.Fsm);

      if (!noWait) {
        Finish();
      }
    }

    void CompleteTweens(bool runCallback) {
      // Passing true limits the fill to tweens with this unit id that are currently playing.
      DOTween.TweensById(unit, true, tmpList);
      foreach (Tween tween in tmpList) {
        tween.Complete(runCallback);
      }
    }

    /// <summary>
    /// Editor-side check matching the OnEnter log; an empty string means no error.
    /// </summary>
    public override string ErrorCheck() {
      if (this.moveType == MoveType.Duration && duration.Value == 0) {
        return "Duration cannot be 0!";
      }

      return "";
    }

  }
}

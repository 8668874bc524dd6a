/*
 * Tweens a GameObject by a fixed offset from its current position. The move either takes a fixed
 * duration or runs at a speed, so its time grows with distance. Unless noWait is set, the action
 * finishes when the tween completes. Fast-forward applies the offset instantly.
 */
using HutongGames.PlayMaker;
using UnityEngine;
using DG.Tweening;

namespace ProjectStar
{
	/// <summary>
	/// Moves an object by the given offset
	/// </summary>
	[ActionCategory("Custom - GameObjects")]
	public class MoveGameObjectByOffset : FsmStateAction, IActionFastForwardable
	{
		public enum MoveType
		{
			Duration,
			Speed
		}

		public FsmGameObject gameObject;
		public Vector3 offset;

		[Note("Speed means the object moves at a certain speed (further distance = longer duration), while duration means the object will finish moving at a fixed time (further distance = faster speed).")]
		public MoveType moveType;

		[HideIf("IsDurationMoveType")]
		public FsmFloat speed = 1f;

		[HideIf("IsSpeedMoveType")]
		public FsmFloat duration = 1f;

		public bool noWait;

		/// <summary>
		/// Unset keeps the tween's default ease.
		/// </summary>
		public Ease easeOverride = Ease.Unset;

		public bool IsDurationMoveType()
		{
			return moveType == MoveType.Duration;
		}

		public bool IsSpeedMoveType()
		{
			return moveType == MoveType.Speed;
		}

		public override void OnEnter()
		{
			Transform t = gameObject.Value.transform;
			// d holds either seconds or a speed, depending on moveType.
			float d = 0;
			switch (moveType)
			{
				case MoveType.Duration:
					d = duration.Value;
					break;
				default:
					d = speed.Value;
					break;
			}

			// The target is computed when the state is entered, so the object moves relative to
			// wherever it is at that moment.
			var tweener = t.DOMove(t.position + offset, d);

			if (moveType == MoveType.Speed)
			{
				// Speed-based tweens read d as units per second. For example, an offset of length
				// 4 at speed 2 takes 2 seconds.
				tweener.SetSpeedBased();
			}

			if (easeOverride != Ease.Unset)
			{
				tweener.SetEase(easeOverride);
			}

			if (!noWait)
			{
				tweener.OnComplete(OnComplete);
			}
			else
			{
				OnComplete();
			}
		}

		private void OnComplete()
		{
			PlayMakerUtils.UpdateFsmThisFrame(Fsm);
			Finish();
		}

		/// <summary>
		/// Adds the offset directly, with no tween and no Finish call.
		/// </summary>
		public void OnFastForward(QuestBehaviour quest)
		{
			gameObject.Value.transform.position += offset;
		}
	}
}

/*
 * Deactivates a GameObject, either at once or after blinking the alpha of its child
 * SpriteRenderers. Each renderer gets its own yoyo color tween. Unless noWait is set, a counter
 * finishes the action when the last tween completes. Fast-forward skips the blinking and just
 * deactivates the object.
 */
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using HutongGames.PlayMaker;
using UnityEngine;

namespace ProjectStar
{
	[ActionCategory("Custom - GameObjects")]
	public class HideGameObject : FsmStateAction, IActionFastForwardable
	{
		public FsmGameObject gameObject;

		public float duration = 0;
		public int ticks = 1;

		public bool noWait;

		private List<SpriteRenderer> renderers;
		private int counter;

		public override void OnEnter()
		{
			if (gameObject.Value == null)
			{
				OnComplete();
				return;
			}

			counter = 0;
			renderers = gameObject.Value.GetComponentsInChildren<SpriteRenderer>().ToList();

			// With no sprite renderers, or a duration that is effectively zero, there is no
			// blinking.
			if (renderers.Count == 0 || duration <= float.Epsilon)
			{
				// No Sprite renderer attached so we will just hide the object
				gameObject.Value.SetActive(false);
				OnComplete();
				return;
			}

			ticks = Mathf.Max(1, ticks);
			// An odd loop count ends each yoyo faded out. For example, ticks 2 gives 3 loops of
			// duration/3 each: out, in, out.
			int loops = ticks * 2 - 1;

			foreach (SpriteRenderer renderer in renderers)
			{
				Color originalColor = renderer.color;

				Color newColor = originalColor;
				newColor.a = 0;

				renderer.DOColor(newColor, duration / loops)
					.SetLoops(loops, LoopType.Yoyo)
					.OnComplete(() =>
					{
						// The original color is restored before deactivation, so the object shows
						// at full alpha when it is re-enabled.
						renderer.color = originalColor;
						gameObject.Value.SetActive(false);
						if (!noWait) 
						{
							Increment();
						}
					});
			}

			// With noWait, the action finishes now, and the tweens still hide the object later.
			if (noWait)
			{
				OnComplete();
			}
		}

		public void OnFastForward(QuestBehaviour quest)
		{
			if (gameObject.Value != null)
			{
				gameObject.Value.SetActive(false);
			}
		}

		/// <summary>
		/// Counts finished renderer tweens and completes once every renderer in the list has
		/// finished.
		/// </summary>
		private void Increment()
		{
			counter++;
			if (counter >= renderers.Count)
			{
				OnComplete();
			}
		}

		private void OnComplete()
		{
			PlayMakerUtils.UpdateFsmThisFrame(Fsm);
			Finish();
		}

		public override string ErrorCheck()
		{
			if (gameObject.IsNone || gameObject.Value == null)
			{
				return "GameObject is null!";
			}

			return "";
		}
	}
}

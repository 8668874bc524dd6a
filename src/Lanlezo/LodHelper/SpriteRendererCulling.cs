/*
 * Fades sprite renderers out beyond draw distance and back to their recorded alpha when in range,
 * disabling a renderer only after its fade out ends. Alpha is recorded per entry on add, and
 * restored and dropped on despawn.
 */
using PrimeTween;
using UnityEngine;
namespace Lanlezo.LodHelper
{
	/// <summary>
	/// Custom Culling for Sprite Renderer
	/// </summary>
	public class SpriteRendererCulling : CustomCulling<SpriteRenderer>
	{
		public float fadeDuration = 0.4f;

		/// <summary>
		/// Centres the sphere on the sprite's bounds rather than its pivot; (0,1,0) on an
		/// unrotated, unscaled object at (5,0,0) gives (5,1,0).
		/// </summary>
		protected override Vector3 GetBoundPosition(Transform targetTransform, SpriteRenderer targetComponent)
		{
			return targetTransform.transform.TransformPoint(targetComponent.localBounds.center);
		}

		protected override void OnAddCullingTargetEntry(SpriteRenderer entry)
		{
			base.OnAddCullingTargetEntry(entry);

			// Record Alpha Color
			if(!alphaTableContent.ContainsKey(entry))
			{
				// Only the first add records, so a later re-add of the same renderer can't store
				// an alpha a fade has already changed.
				alphaTableContent.Add(entry, entry.color.a);
			}
		}

		protected override void OnRemoveCullingTargetEntry(SpriteRenderer entry)
		{
			base.OnRemoveCullingTargetEntry(entry);

			// Revert alpha to default color as fade logic may have moded it already
			if (alphaTableContent.ContainsKey(entry))
			{
				var color = entry.color;
				color.a = alphaTableContent[entry];
				entry.color = color;
				Tween.StopAll(entry);

				alphaTableContent.Remove(entry);
			}
		}

		protected override void ForceCulled(SpriteRenderer element)
		{
			element.enabled = false;
		}

		protected override void ForceUnculled(SpriteRenderer element)
		{
			element.enabled = true;
		}

		protected override void ToggleCulling(SpriteRenderer element, bool cullState)
		{
			float alphaValue = 1f;
			if (!alphaTableContent.TryGetValue(element, out alphaValue)) alphaValue = 1f;

			float endValue = cullState ? 0f : alphaValue;
			if (!cullState)
			{
				// A disabled renderer starts its fade in from 0 rather than popping in at full
				// alpha.
				if (!element.enabled)
				{
					var c = element.color;
					c.a = 0f;
					element.color = c;
				}
			}
			element.enabled = true;
			// Stops a running fade so its completion callback can't disable a renderer that is now
			// fading in.
			Tween.StopAll(element);
			// Inactive objects, or alphas already at the end value, are set at once.
			if (element.gameObject.activeInHierarchy && element.color.a != endValue)
			{
				var tween = Tween.Alpha(element, endValue, fadeDuration)
					.OnComplete(this, target => target.CullStateLogicHelper(cullState, element));
				tween.timeScale = 1f;
			}
			else
			{
				var color = element.color;
				color.a = endValue;
				element.color = color;
				CullStateLogicHelper(cullState, element);
			}
		}

		public void CullStateLogicHelper(bool cullState, SpriteRenderer element)
		{
			if (cullState)
			{
				element.enabled = false;
			}
		}
	}
}

/*
 * Fades whole tilemaps with DOTween like the sprite version, toggling the TilemapRenderer. The
 * alpha table is not filled in this class, so fade in goes to 1 unless an entry exists.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Tilemaps;

namespace Lanlezo.LodHelper
{
	/// <summary>
	/// Custom Culling for Tilemap
	/// </summary>
	public class TilemapCulling : CustomCulling<Tilemap>
	{
		public float fadeDuration = 0.4f;

		protected override Vector3 GetBoundPosition(Transform targetTransform, Tilemap targetComponent)
		{
			return targetTransform.transform.TransformPoint(targetComponent.localBounds.center);
		}

		protected override float GetBoundSize(Transform targetTransform)
		{
			float maxSize = 0;
			if (targetTransform != null)
			{

				var tilemap = targetTransform.GetComponent<Tilemap>();
				if (tilemap != null)
				{
					// Half the local bounds diagonal, unscaled; extents (3,4,0) give 5.
					maxSize = tilemap.localBounds.extents.magnitude;
				}
			}
			return maxSize;
		}

		/// <summary>
		/// Only the renderer is disabled; the colour keeps its alpha.
		/// </summary>
		protected override void ForceCulled(Tilemap element)
		{
			element.GetComponent<TilemapRenderer>().enabled = false;
		}

		protected override void ToggleCulling(Tilemap element, bool cullState)
		{
			float alphaValue = 1f;
			if (!alphaTableContent.TryGetValue(element, out alphaValue)) alphaValue = 1f;

			float endValue = cullState ? 0f : alphaValue;
			element.GetComponent<TilemapRenderer>().enabled = true;
			// Kills fades tagged by SetTarget(element), so an earlier fade out can't disable the
			// renderer after this fade in.
			element.DOKill();
			DOTween.ToAlpha(() => element.color, x => element.color = x, endValue, fadeDuration).SetTarget(element).OnComplete(() =>
			{
				if (cullState)
				{
					element.GetComponent<TilemapRenderer>().enabled = false;
				}
			});
		}

		protected override void ForceUnculled(Tilemap element)
		{
			element.GetComponent<TilemapRenderer>().enabled = true;
		}

	}
}

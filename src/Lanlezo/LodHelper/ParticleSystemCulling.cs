/*
 * Stops and hides particle systems that the base culling reports beyond draw distance, and plays
 * and shows them again once back in range. Setup calls ForceCulled on each active entry, culling
 * events call ToggleCulling, and despawning calls ForceUnculled after the entry is removed.
 */
using UnityEngine;
namespace Lanlezo.LodHelper
{
	/// <summary>
	/// Custom Culling for Particle System
	/// </summary>
	public class ParticleSystemCulling : CustomCulling<ParticleSystem>
    {
        /// <summary>
        /// Radius is the largest axis of the shape module scale, so (2,5,3) gives 5. Without a
        /// ParticleSystem it is 0, and unlike the base version the transform's lossy scale is not
        /// applied.
        /// </summary>
        protected override float GetBoundSize(Transform targetTransform)
        {
            float boundsSize = 0f;
            var p = targetTransform.GetComponent<ParticleSystem>();
            if (p != null)
            {
                boundsSize = Mathf.Max(p.shape.scale.x, p.shape.scale.y);
                boundsSize = Mathf.Max(boundsSize, p.shape.scale.z);
            }
            return boundsSize;
        }

        protected override void ForceCulled(ParticleSystem element)
        {
            element.Stop();
            if (element.TryGetComponent(out ParticleSystemRenderer particleSystemRenderer))
            {
                particleSystemRenderer.enabled = false;
            }
        }

        protected override void ForceUnculled(ParticleSystem element)
        {
            element.Play();
            if (element.TryGetComponent(out ParticleSystemRenderer particleSystemRenderer))
            {
                particleSystemRenderer.enabled = true;
            }
        }

        /// <summary>
        /// cullState is true when the culling event reports a distance band above 0; there is no
        /// fade here, so the switch is immediate.
        /// </summary>
        protected override void ToggleCulling(ParticleSystem element, bool cullState)
        {
            if (cullState)
            {
                element.Stop();
                if (element.TryGetComponent(out ParticleSystemRenderer particleSystemRenderer))
                {
                    particleSystemRenderer.enabled = false;
                }
            }
            else
            {
                element.Play();
                if (element.TryGetComponent(out ParticleSystemRenderer particleSystemRenderer))
                {
                    particleSystemRenderer.enabled = true;
                }
            }
        }

    }
}

using UnityEngine;
namespace Lanlezo.LodHelper
{
	/// <summary>
	/// Culling for the generic spawner
	/// </summary>
	public class SpawnerCulling : CustomCulling<GenericSpawner>
	{
		public const float spawnFadeDuration = 0.35f;

		protected void OnEnable()
		{
			// Rebuilds the groups each time the component is re-enabled, as it is turned on and
			// off with the scene.
			SafeDispose();
			Setup();
		}

		protected override void ForceCulled(GenericSpawner element)
		{
			// Only despawns in play mode and for active spawners.
			if (Application.isPlaying && element.gameObject.activeInHierarchy)
			{
				element.DespawnSceneObject(false);
			}
		}

		protected override void ToggleCulling(GenericSpawner element, bool cullState)
		{
			if (element.gameObject.activeInHierarchy)
			{
				element.ToggleCulling(cullState);
			}
		}

		// This grabs the size of all spawns based on the prefab rather than the spawner sprites and renders
		protected override float GetBoundSize(Transform targetTransform)
		{
			if (targetTransform.TryGetComponent(out GenericSpawner spawner))
			{
				// The sphere is sized to the prefab being spawned, since the spawner's own sprites
				// may be much smaller than what it makes.
				return base.GetBoundSize(spawner.GetTargetSpawnPrefab().transform);
			}
			return base.GetBoundSize(targetTransform);
		}

		/// <summary>
		/// Empty: despawned spawners need no restoring.
		/// </summary>
		protected override void ForceUnculled(GenericSpawner element)
		{
		}
	}
}

using System;
using Sigtrap.Relays;
using UnityEngine;

namespace Lanlezo.LodHelper
{
	/// <summary>
	/// This is the parent class all other custom culling class is derived from
	/// It handles the logic of culling pieces of the environment that is not in view
	/// in order to save memory and framerate
	/// 
	/// The basic Setup would be:
	/// 
	/// 1) Setup links to CullingObj
	/// 
	/// 2) Scanning the overworld scene (in this case, all the crates and particle systems)
	///
	/// 3) This CullingObj will take in the list of targets and cull each of it creatively and respectively
	/// </summary>
	public abstract class CustomCulling<T> : MonoBehaviour where T : Component
    {
        #region Links
        /// <summary>
        /// One culling group per distance band; which band an object joins is decided by its tag,
        /// LODTarget, LODTargetNear or LODTargetFar.
        /// </summary>
        [SerializeField] CullingObject<T> normalCullingObj = new();
        [SerializeField] CullingObject<T> nearCullingObj = new();
        [SerializeField] CullingObject<T> farCullingObj = new();
        #endregion

        #region Public Method
        public void ClearTargets()
        {
            normalCullingObj?.CleanUpTables();
            nearCullingObj?.CleanUpTables();
			farCullingObj?.CleanUpTables();
			// The stored alphas belong to the cleared targets, so they are dropped with them.
			alphaTableContent.Clear();
        }

        public void CollateTargets()
        {
        }
        #endregion

        #region Abstract Method
        /// <summary>
        /// cullState true means hide, false means show again, usually with a fade.
        /// </summary>
        protected abstract void ToggleCulling(T element, bool cullState);
        /// <summary>
        /// Hides at once with no fade; Setup uses it to start every active target hidden until the
        /// group reports it in range.
        /// </summary>
        protected abstract void ForceCulled(T element);
        /// <summary>
        /// Restores at once; used on despawn so a pooled object comes back visible and not stuck in
        /// a culled state.
        /// </summary>
        protected abstract void ForceUnculled(T element);
        #endregion

        #region Virtual Method
        protected virtual bool CanCollateTarget(T element)
        {
            return element != null;
        }
        protected virtual void OnAddCullingTargetEntry(T entry) { }
        protected virtual void OnRemoveCullingTargetEntry(T entry) { }

        #endregion

        #region Culling Logic
        void Awake()
        {
            
        }

        void Start()
        {
			// Spawned and despawned objects are fed in through these relays; they are removed
			// again in OnDestroy.
			Contexts.sharedInstance.world.genericSpawnerEventHolder.relayObj.onItemSpawned.AddListener(OnItemSpawned);
			Contexts.sharedInstance.world.genericSpawnerEventHolder.relayObj.onItemDespawned.AddListener(OnItemDespawned);
            Setup();
        }

		void OnItemSpawned(GameObject spawnedItem)
		{
			if (Contexts.sharedInstance.world.hasSceneController)
			{
				// Operates on over-world scene only since the game dynamically spawns the depth environment mid-game
				if (!Contexts.sharedInstance.world.sceneController.value.sceneData.isOverworld)
				{
					return;
				}
			}
			// A disabled culler takes no new entries, so disabling this object turns culling off.
			if (!gameObject.activeInHierarchy) return; // culling disable check utilize the scene controller

			// Includes the root and all children, so every tagged piece of a spawned prefab is
			// registered.
			var targets = spawnedItem.GetComponentsInChildren<T>();
			foreach (var target in targets)
			{
				CollateEntriesHelper(target);
			}
		}

		void CollateEntriesHelper(T targetComponent)
		{
			Vector3 position = default;
			float radius = 0f;
			// An object with none of the three tags is ignored; each object joins at most one
			// band.
			if (targetComponent.CompareTag("LODTarget"))
			{
				if (normalCullingObj != null)
				{
					position = GetBoundPosition(targetComponent.transform, targetComponent);
					radius = GetBoundSize(targetComponent.transform);
					normalCullingObj.AddElement(targetComponent, position, radius);
					OnAddCullingTargetEntry(targetComponent);
				}
			}
			else if (targetComponent.CompareTag("LODTargetNear"))
			{
				if (nearCullingObj != null)
				{
					position = GetBoundPosition(targetComponent.transform, targetComponent);
					radius = GetBoundSize(targetComponent.transform);
					nearCullingObj.AddElement(targetComponent, position, radius);
					OnAddCullingTargetEntry(targetComponent);
				}
			}
			else if (targetComponent.CompareTag("LODTargetFar"))
			{
				if (farCullingObj != null)
				{
					position = GetBoundPosition(targetComponent.transform, targetComponent);
					radius = GetBoundSize(targetComponent.transform);
					farCullingObj.AddElement(targetComponent, position, radius);
					OnAddCullingTargetEntry(targetComponent);
				}
			}
		}

		void OnItemDespawned(GameObject despawnedItem)
		{
			if (Contexts.sharedInstance.world.hasSceneController)
			{
				// Operates on over-world scene only since the game dynamically spawns the depth environment mid-game
				if (!Contexts.sharedInstance.world.sceneController.value.sceneData.isOverworld)
				{
					return;
				}
			}

			if (!gameObject.activeInHierarchy) return; // culling disable check utilize the scene controller

			// The despawned object is still here, so its tags and components can be read to find
			// which band it was in.
			var targets = despawnedItem.GetComponentsInChildren<T>();
			foreach (var target in targets)
			{
				if (target.CompareTag("LODTarget"))
				{
					if (normalCullingObj != null)
					{
						normalCullingObj.RemoveElement(target);
						OnRemoveCullingTargetEntry(target);
						// Pooled objects may come back later, so they are shown again rather than
						// left hidden.
						ForceUnculled(target);
					}
				}
				else if (target.CompareTag("LODTargetNear"))
				{
					if (nearCullingObj != null)
					{
						nearCullingObj.RemoveElement(target);
						OnRemoveCullingTargetEntry(target);
						ForceUnculled(target);
					}
				}
				else if (target.CompareTag("LODTargetFar"))
				{
					if (farCullingObj != null)
					{
						farCullingObj.RemoveElement(target);
						OnRemoveCullingTargetEntry(target);
						ForceUnculled(target);
					}
				}
			}
		}

		protected void Setup()
        {
            // With the development switch set no group is made and nothing is culled.
            if (AddressableSingletonScriptableObject<GameConfig>.Instance.development.disableLODCulling)
            {
                return;
            }
            // Drops any groups from an earlier Setup so Start and OnEnable calling it again do not
            // leak groups.
            SafeDispose();
            Camera mainCam = Camera.main;

            //Setup NORMAL
            {
                // Spheres are rebuilt from each target's current position and size, since objects
                // may have moved since they were added.
                RepopulateBoundingSpheres(normalCullingObj);
            }

            //Setup NEAR
            {
                RepopulateBoundingSpheres(nearCullingObj);
            }

            //Setup FAR
            {
                RepopulateBoundingSpheres(farCullingObj);
            }
            // Groups are made only after the spheres are filled, because PopulateCullingGroup
            // copies the list at that moment.
            normalCullingObj.PopulateCullingGroup(CullingDistance.NORMAL, CullingEvent, mainCam);
            nearCullingObj.PopulateCullingGroup(CullingDistance.NEAR, CullingEventNear, mainCam);
            farCullingObj.PopulateCullingGroup(CullingDistance.FAR, CullingEventFar, mainCam);
            // Must come after PopulateCullingGroup; SetBoundDistance returns early while the group
            // is still null.
            SetBoundDistance(normalCullingObj);
            SetBoundDistance(nearCullingObj);
            SetBoundDistance(farCullingObj);

            // Everything starts hidden; the group's state events then show the targets that are
            // within range.
            foreach (var target in normalCullingObj.GetActiveEntries())
            {
                ForceCulled(target);

            }
            foreach (var target in nearCullingObj.GetActiveEntries())
            {
                ForceCulled(target);

            }
            foreach (var target in farCullingObj.GetActiveEntries())
            {
                ForceCulled(target);

            }
        }

        void RepopulateBoundingSpheres(CullingObject<T> cullingObject)
        {
            cullingObject.boundingSpheres.Clear();
            foreach (var target in cullingObject.targetTable)
            {
                // A destroyed target keeps an empty sphere, so the later spheres stay at their
                // targets' indices; the culling events skip it.
                if (target == null) { Debug.DebugBreak(); cullingObject.AddBoundingSphere(target, Vector3.zero, 0f); continue; }
                // TryGetComponent looks on the target's own object, so this is the target itself
                // unless it has been destroyed.
                if (target.TryGetComponent(out T targetComponent))
                {
                    var position = GetBoundPosition(target.transform, targetComponent);
                    var size = GetBoundSize(target.transform);
                    cullingObject.AddBoundingSphere(targetComponent, position, size);
                }
            }
        }
        #endregion

        #region CustomCulling
        
        void SetBoundDistance(CullingObject<T> _cullObj)
        {
            if (_cullObj == null) return;
            if (_cullObj.cullingGroup == null) return;
            // NORMAL distance is the default if a band is not matched below.
            float distance = AddressableSingletonScriptableObject<GameConfig>.Instance.globalVisualConfig.LODDrawDistance;
            switch (_cullObj.distanceType)
            {
                //Replaced hard code distance with globalVisualConfig
                case CullingDistance.NORMAL:
                    distance = AddressableSingletonScriptableObject<GameConfig>.Instance.globalVisualConfig.LODDrawDistance;
                    break;
                case CullingDistance.NEAR:
                    distance = AddressableSingletonScriptableObject<GameConfig>.Instance.globalVisualConfig.LODDrawDistanceNear;
                    break;
                case CullingDistance.FAR:
                    distance = AddressableSingletonScriptableObject<GameConfig>.Instance.globalVisualConfig.LODDrawDistanceFar;
                    break;
            }

            if (Contexts.sharedInstance.config.hasDrawDistance)
            {
                float drawDistance = Contexts.sharedInstance.config.drawDistance.value;
                // The setting is offset by 0.75, so a value of 0.25 keeps the configured distance
                // and 1 gives 1.75 times it; for example 20 becomes 35.
                distance *= drawDistance + 0.75f;
            }

            // A single band edge: distance band 0 is inside it and band 1 is beyond it, which
            // ProcessCulling treats as culled.
            _cullObj.cullingGroup.SetBoundingDistances(new float[] { distance });
        }

        protected virtual Vector3 GetBoundPosition(Transform targetTransform, T targetComponent)
        {
            return targetTransform.position;
        }

        protected virtual float GetBoundSize(Transform targetTransform)
        {
            float maxSize = 0;
            // The largest scale axis is used so the sphere covers the object however it is
            // stretched.
            float targetScale = Mathf.Max(targetTransform.lossyScale.x, targetTransform.lossyScale.y);
            targetScale = Math.Max(targetScale, targetTransform.lossyScale.z);

            var renderers = targetTransform.GetComponentsInChildren<Renderer>();
            foreach (var renderer in renderers)
            {
                // This is the default size if there isn't sprite renderer or rect transform
                var size = 0f;

                renderer.TryGetComponent(out SpriteRenderer sprite);
                renderer.TryGetComponent(out RectTransform rect);
                if (sprite)
                {
                    // Half the diagonal of the sprite bounds is the radius of a circle around a
                    // centred sprite; a 2 by 2 sprite gives about 1.41.
                    size = sprite.sprite.bounds.size.magnitude / 2f;
                }
                else if (rect != null)
                {
                    var worldCorners = new Vector3[4];
                    rect.GetWorldCorners(worldCorners);

                    size = 0;
                    foreach (var cornerPos in worldCorners)
                    {
                        // The farthest corner from the pivot gives a radius that covers the rect
                        // even with an off-centre pivot.
                        var testDist = (cornerPos - rect.transform.position).magnitude;
                        if (testDist > size)
                        {
                            size = testDist;
                        }
                    }
                }
                if (size >= maxSize)
                {
                    maxSize = size;
                }
            }
            // The largest child radius times the largest scale, for example 1.41 at scale 2 gives
            // 2.83. With no sized renderer this is 0, so the sphere is a point.
            return maxSize * targetScale;
        }
        #endregion

        #region Cleanup
        /// <summary>
        /// Call after the draw distance setting changes, since the band edge is only set at Setup.
        /// </summary>
        public void RefreshBounds()
        {
            if (normalCullingObj != null)
            {
                SetBoundDistance(normalCullingObj);
            }
            if (nearCullingObj != null)
            {
                SetBoundDistance(nearCullingObj);
            }
            if (farCullingObj != null)
            {
                SetBoundDistance(farCullingObj);
            }
        }
        void CullingEvent(CullingGroupEvent sphere)
        {
            // =========IMPORTANT=========
            // There's a bug where the game freeze up when OnDestroy get calls 
            // when the targetTables refer to a null value
            var target = normalCullingObj.targetTable[sphere.index];
            if (target == null || target.gameObject == null || GameplayHelper.IsGameObjectInDeadPool(target.gameObject)) return;

            //Passing the sender of event [CullingGroupEvent.index, CullingGroup.currentDistance] to the actual Culling behavior
            ProcessCulling(CullingDistance.NORMAL, sphere, target);
        }
        void CullingEventNear(CullingGroupEvent sphere)
        {
            // =========IMPORTANT=========
            // There's a bug where the game freeze up when OnDestroy get calls 
            // when the targetTables refer to a null value
            var target = nearCullingObj.targetTable[sphere.index];
            if (target == null || target.gameObject == null || GameplayHelper.IsGameObjectInDeadPool(target.gameObject)) return;

            //Passing the sender of event [CullingGroupEvent.index, CullingGroup.currentDistance] to the actual Culling behavior
            ProcessCulling(CullingDistance.NEAR, sphere, target);
        }
        void CullingEventFar(CullingGroupEvent sphere)
        {
            // =========IMPORTANT=========
            // There's a bug where the game freeze up when OnDestroy get calls 
            // when the targetTables refer to a null value
            var target = farCullingObj.targetTable[sphere.index];
            if (target == null || target.gameObject == null || GameplayHelper.IsGameObjectInDeadPool(target.gameObject)) return;

            //Passing the sender of event [CullingGroupEvent.index, CullingGroup.currentDistance] to the actual Culling behavior
            ProcessCulling(CullingDistance.FAR, sphere, target);
        }
        void ProcessCulling(CullingDistance distanceType, CullingGroupEvent sphere, T target)
        {
            // Toggle Visual Culling
            if (sphere.currentDistance > 0)
            {
                // Operates on over-world scene only since setting it to false would mean that the depth scene object would be
                // culled at the depth environment and vice versa. This fixes that behavior
                if (Contexts.sharedInstance.framework.hasChangeSceneCommand)
                {
                    var info = Contexts.sharedInstance.framework.changeSceneCommand.info;
                    // While moving to a scene that is not the overworld, nothing is hidden, so
                    // objects that are still needed there are left alone.
                    if (info.targetSceneData != null && !info.targetSceneData.isOverworld)
                    {
                        return;
                    }
                }
                ToggleCulling(target, true);
                return;
            }

            // This fixes the issue from the lighting ring on the overworld instantiated and left being culled back after entering depth
            var framework = Contexts.sharedInstance.framework;
            var overworldScene = AddressableSingletonScriptableObject<GameConfig>.Instance.scenePortalConfig.overworldSceneData.GetSceneName();
            var overworldSceneObj = UnityEngine.SceneManagement.SceneManager.GetSceneByName(overworldScene);

            if (overworldSceneObj.isLoaded && overworldSceneObj.IsValid() && framework.hasChangeSceneCommand)
            {
                var info = Contexts.sharedInstance.framework.changeSceneCommand.info;
                // When moving from the overworld to another game scene without a reload and the
                // overworld is still loaded, objects coming into range are not shown.
                if (!info.forceReload && info.currSceneData != null && info.targetSceneData != null)
                {
                    if (info.currSceneData.isGameScene && info.targetSceneData.isGameScene && info.currSceneData.isOverworld)
                    {
                        return;
                    }
                }
            }
            ToggleCulling(target, false);
        }
        #endregion

        #region Unity Dyingness
        void OnDestroy()
        {
            // Groups are disposed before the relays are dropped so no callback runs against a
            // destroyed component.
            SafeDispose();
			Contexts.sharedInstance.world.genericSpawnerEventHolder.relayObj.onItemSpawned.RemoveListener(OnItemSpawned);
			Contexts.sharedInstance.world.genericSpawnerEventHolder.relayObj.onItemDespawned.RemoveListener(OnItemDespawned);
        }

        protected void SafeDispose()
        {
            normalCullingObj?.CleanUpCullingGroups();
            nearCullingObj?.CleanUpCullingGroups();
            farCullingObj?.CleanUpCullingGroups();
        }
		#endregion

		#region AlphaTable

		[Serializable]
		public class AlphaTable : UnitySerializedDictionary<T, float> { };

		/// <summary>
		/// Stores each target's starting alpha so fading in returns to it and not to full opacity.
		/// </summary>
		public AlphaTable alphaTableContent = new();
		#endregion
	}
}

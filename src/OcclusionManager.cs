/*
 * Fades out occluding scenery between the camera and each player, and restores it once nothing
 * blocks the view. Each frame it casts a ray through every player and collects the occludable
 * colliders hit. It fades those not hit last frame and restores the ones hit last frame but not
 * now. Restoring uses a collider-to-sprites lookup built in the editor, which also stores each
 * sprite's original color.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using Entitas;
using Gardaro;
using UnityEngine;

public class OcclusionManager : SingletonMonoBehaviour<OcclusionManager> {
	[Serializable] public class RendererList {
		public SpriteRenderer[] renderers = new SpriteRenderer[8];
		public List<Color> colors = new();
	}
	[Serializable] public class OccludableDictionary : UnitySerializedDictionary<Collider,RendererList> {}
	public OccludableDictionary occludables; 

	/// <summary>
	/// Holds at most 16 hits per ray; RaycastNonAlloc drops any beyond that.
	/// </summary>
	RaycastHit[] hits = new RaycastHit[16]; 
	HashSet<Collider> currCollided = new HashSet<Collider>();
	HashSet<Collider> collidedBuffer = new HashSet<Collider>();
	
	IGroup<GameEntity> playerEntities;
	public Camera cam;

	void Start() {
		playerEntities = Contexts.sharedInstance.game.GetGroup(GameMatcher.PlayerId);
		cam = Camera.main;
	}

	void Update() {
		
		// Don't need to be inactive in the overworld.
		var sceneController = Contexts.sharedInstance.world.sceneController.value;
		if (sceneController && sceneController.sceneData.isOverworld) {
			return;
		}
		
		collidedBuffer.Clear();

		foreach (var e in playerEntities) {
			var camTransform = Contexts.sharedInstance.view.cameraRoot.value.mainCam.transform;
			var hit_dir   = e.transform.value.position - camTransform.position;
			var hit_range = Vector3.Distance(camTransform.position, e.transform.value.position)*2f;

			// The ray starts one camera-to-player length behind the camera and runs twice that
			// distance, so it ends at the player. For example, at distance 10 it starts 10 units
			// behind the camera and is 20 long. Trigger colliders count.
			var size = Physics.RaycastNonAlloc(camTransform.position - hit_dir, hit_dir * 2f, hits, hit_range, Constants.LayerMask.Occludable, QueryTriggerInteraction.Collide);
			for (int index = 0; index < size; index++) {
				var collider = hits[index].collider;
				// The buffer removes duplicates across players; a fade starts only for colliders
				// missing from last frame's set.
				if (!collidedBuffer.Contains(collider)) {
					collidedBuffer.Add(collider);
					if (!currCollided.Contains(collider)) {
						if (occludables.TryGetValue(collider, out RendererList rendererColors)) {
							StartFade(rendererColors);
						} else {
							Debug.LogWarning("Occludable not found in cache, try re-evaluating all occludables in the Occlusion Manager.");
						}
					}
				}
			}
		}

		// After the swap, currCollided is this frame's set; removing those from last frame's set
		// leaves only the colliders that stopped being hit.
		var temp = currCollided;
		currCollided = collidedBuffer;
		collidedBuffer = temp;
		
		foreach (var collider in currCollided) {
			collidedBuffer.Remove(collider);
		}
		
		foreach (var collider in collidedBuffer) {
			if (occludables.TryGetValue(collider, out RendererList rendererColors))
				StartOpaque(rendererColors);
		}
	}

	void StartFade(RendererList list) {
		var transparent = Color.clear;
		foreach (var r in list.renderers) {
            r.DOKill();
			// SetOptions(true) tweens only alpha, and SetSpeedBased makes 1f a rate of one alpha
			// unit per second, not a duration.
			r.DOColor(transparent, 1f).SetOptions(true).SetSpeedBased();
		}
	}

	void StartOpaque(RendererList list) {
		for (int i = 0; i < list.renderers.Length; i++) {
            var r = list.renderers[i];
			// A missing stored color falls back to black; only its alpha is used.
			var col = list.colors.Count <= i ? Color.black : list.colors[i];
            // Kills any running fade first, so the two tweens never fight.
            r.DOKill();
			r.DOColor(col, 1f).SetOptions(true).SetSpeedBased();
		}
	}

	// Call this in Editor whenever the map changes to update the occludable dictionary.
	public void EvaluateAllOccludablesInScene() {
		occludables.Clear();
		// Includes inactive colliders.
		var colls = FindObjectsOfType<Collider>(true);
		int occLayer = LayerMask.NameToLayer("Occludable");
		foreach (var coll in colls) {
			if (coll.gameObject.layer == occLayer) {
				var r = coll.gameObject.GetComponentsInChildren<SpriteRenderer>();
				var rl = new RendererList();
				// Colliders with no sprite renderers are not added; colors are stored in renderer
				// order so StartOpaque can match them by index.
				if (r.Length > 0) {
					rl.renderers = r;
					occludables.Add(coll, rl);
				}
				foreach (var r_ in r)
					rl.colors.Add(r_.color);
			}
		}
	}
}

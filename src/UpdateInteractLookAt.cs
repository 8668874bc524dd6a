/*
 * Chooses a primary and a secondary interaction target each frame for every entity with an
 * InteractLookAt component, from its list of potential target transforms. Candidates are filtered
 * by activity, save-stone priority, required keys and a view test, then ranked by priority score,
 * with squared distance breaking ties. The secondary pick runs after the primary and skips both
 * the primary and any target bound to the same interaction input action. CanSeeTarget tests a cone
 * around a quantized sprite facing and widens it with a ray-sphere test along both cone edges.
 */
using Entitas;
using UnityEngine;

public class UpdateInteractLookAt : IExecuteSystem {
	private IGroup<GameEntity> entities;
	public UpdateInteractLookAt(Contexts contexts){
		entities = contexts.game.GetGroup(GameMatcher.AllOf(
			GameMatcher.InteractLookAt	
			)); 
	}

	void IExecuteSystem.Execute(){
		foreach (var e in entities) {
		

			var interactLookAtComp = e.interactLookAt;

			// Pruning runs before the transitioning check, so destroyed or hierarchy-inactive
			// targets leave the shared list even during transitions.
			interactLookAtComp.potentialTargets.RemoveAll(
				item => item == null || item.gameObject.activeInHierarchy == false
			);

			// Only the primary target is cleared here; the secondary keeps whatever it held from
			// the last non-transitioning frame.
			if (e.hasTransitioning) {
				interactLookAtComp.lookAtTarget = null;
				continue;
			}

			interactLookAtComp.lookAtTarget = null;
			interactLookAtComp.secondaryLookAtTarget = null;
			// Both references must be nulled first, because FilterPickTarget seeds its result from
			// the first visible candidate when the reference is null.
			FilterPickTarget(e, interactLookAtComp, ref interactLookAtComp.lookAtTarget, null);
			FilterPickTarget(e, interactLookAtComp, ref interactLookAtComp.secondaryLookAtTarget, interactLookAtComp.lookAtTarget);
		}
	}

	/// <summary>
	/// Picks the best visible candidate into lookAtTargetRef. The first visible candidate seeds the
	/// pick and its priority, and its distance is recorded when it is compared against itself. For
	/// example, priority 2 at squared distance 9 is replaced by priority 2 at 4, and both are
	/// replaced by priority 3 at 25 whatever its distance.
	/// </summary>
	private void FilterPickTarget(GameEntity e, InteractLookAtComponent interactLookAtComp, ref  Transform lookAtTargetRef, Transform excludedTarget){
		float lowestSqrDist = Mathf.Infinity;
		int highestPriority = 0;

		foreach (var target in interactLookAtComp.potentialTargets) {
			if (target == excludedTarget) {
				continue;
			}
			if (target.gameObject.activeSelf == false) {
				continue;
			}

			var bhv_interactable = target.GetComponentInParent<InteractableBehaviour>();
			var bhv_detector = target.GetComponent<InteractableDetectorBehaviour>();

			int newPriority = bhv_detector.mainObj.priorityScore;
			// Negative-priority targets whose interactable carries a save stone zone are dropped
			// entirely, rather than just ranked low.
			if(newPriority< 0 && bhv_interactable.GetComponent<SaveStoneZoneBehaviour>() != null){
                continue;
            }

			// exclude the other target if sharing the same interaction button input action
			if (excludedTarget != null) {
				var excludedInteractable = excludedTarget.GetComponentInParent<InteractableBehaviour>();
				if (excludedInteractable && bhv_interactable && excludedInteractable.interactionInputActionID == bhv_interactable.interactionInputActionID) {
					continue;
				}
			}

            var bhv_instancePortal = bhv_interactable as InstancePortalBehaviour;
            // Portals and chests whose required key is absent from the current save sink to the
            // lowest priority. They can still be chosen when nothing better is visible.
            if(bhv_instancePortal != null && bhv_instancePortal.requiredKey != null && !SaveGameKeyData.currSaveFileInstance.ContainsKey(bhv_instancePortal.requiredKey)){
                newPriority = int.MinValue;
            }

            var bhv_chest = bhv_interactable as ChestBehaviour;
            if(bhv_chest != null && bhv_chest.requiredKey != null && !SaveGameKeyData.currSaveFileInstance.ContainsKey(bhv_chest.requiredKey)){
                newPriority = int.MinValue;
            }

			if (e.hasTransform && target && CanSeeTarget(e, interactLookAtComp.viewAngle, target)) {
				if(e.hasTransitioning){
					continue;
				}
				if (lookAtTargetRef == null) {
					lookAtTargetRef = target;
					highestPriority = newPriority;
				}

				if (!lookAtTargetRef) {
					continue;
				}

			
				float newSqrDist = Vector3.SqrMagnitude(
					target.position - e.transform.value.position
				);

				if (newPriority > highestPriority) {
					lookAtTargetRef = target;
					lowestSqrDist = newSqrDist;
					highestPriority = newPriority;
				} else if (newPriority == highestPriority && newSqrDist < lowestSqrDist) {
					lookAtTargetRef = target;
					lowestSqrDist = newSqrDist;
				}
			}
		}
	}

	/// <summary>
	/// Entities without a facing component never see anything. Otherwise the target counts as seen
	/// if it lies within half the view angle of the quantized facing, or if either cone edge ray
	/// touches the target's inner detection circle, which has radius 0 when the target has no
	/// detector.
	/// </summary>
	private bool CanSeeTarget(GameEntity querySource, float viewAngle, Transform lookAtTarget){
		if (querySource.hasFacing) {
			var facingForward = lookAtTarget.position - querySource.transform.value.position;
			facingForward.Normalize();

			Vector3 tempFacingForward = ConvertToSpriteFacing(querySource);
			float angle = Vector3.Angle(tempFacingForward, facingForward);


			var bufferViewL = Quaternion.AngleAxis(-viewAngle * 0.5f, Vector3.up) * tempFacingForward;
			var bufferViewR = Quaternion.AngleAxis(+viewAngle * 0.5f, Vector3.up) * tempFacingForward;
			bufferViewL.Normalize();
			bufferViewR.Normalize();

			Vector3 bufferStart = querySource.transform.value.position;
			float innerLookAtRadius = 0;
			var interactDetector = lookAtTarget.GetComponent<InteractableDetectorBehaviour>();
			if (interactDetector) {
				innerLookAtRadius = interactDetector.GetInnerCircleDetectionRadius();
			}

			if(AddressableSingletonScriptableObject<DebugConfig>.Instance.debugHitboxes){
				Debug.DrawRay(querySource.transform.value.position, bufferViewL * 10, Color.red);
				Debug.DrawRay(querySource.transform.value.position, bufferViewR * 10, Color.red);
			}
		

			// For example, a view angle of 90 accepts directions within 45 degrees of the diagonal
			// facing.
			if (angle <= viewAngle * 0.5f) {
				return true;
			}

			if (SphereRayCustomCollision(innerLookAtRadius, lookAtTarget.position, bufferViewL, bufferStart)) {
				return true;
			}

			if (SphereRayCustomCollision(innerLookAtRadius, lookAtTarget.position, bufferViewR, bufferStart)) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Infinite ray against a sphere. The result is true when the origin is inside the sphere. It
	/// is false when the centre lies behind the origin (positive dot) or when the discriminant b² −
	/// |e|² + r² is negative. For example, with the origin at 0, the centre at (5,0,0), radius 1
	/// and the ray along +x: e = (−5,0,0), b = −5, and 25 − 25 + 1 = 1 counts as a hit.
	/// </summary>
	private bool SphereRayCustomCollision(float sphereRadius, Vector3 sphereCen, Vector3 rayDir, Vector3 rayOrigin){
		rayDir.Normalize();
			Vector3 e = rayOrigin - sphereCen;
			float r2 = sphereRadius * sphereRadius;
			float eMag2 = Vector3.Dot(e, e);
			if(eMag2 <= r2){
				return true;
			}

			float bCoef = Vector3.Dot(e ,rayDir);
			if(bCoef > 0){
				return false;
			}
			if(bCoef * bCoef - eMag2 + r2 < 0) {
				return false;
			}else{
				return true;
			}
	}

	/// <summary>
	/// Quantizes facing to one of four diagonals (±1, 0, ±1) of length √2, left unnormalized. The x
	/// sign falls back to wasFacingRight when facing x is about 0, and z is −1 for any z ≤ 0.
	/// </summary>
	public static Vector3 ConvertToSpriteFacing(GameEntity player){
		var tempFacingForward = new Vector3(0,0,0);
		Vector3 currFacing = player.facing.value;
		bool wasFacingRight = Mathf.Approximately(currFacing.x, 0)? player.facing.wasFacingRight: currFacing.x > 0;
		tempFacingForward.x = wasFacingRight? 1 : -1;
		tempFacingForward.z = player.facing.value.z <= 0 ? -1 : +1;
		return tempFacingForward;
	}
}

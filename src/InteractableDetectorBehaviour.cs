/*
 * Passes trigger contacts from a detection collider on to the InteractableBehaviour in mainObj,
 * and ignores colliders whose GameObject has no entity link. Enter and exit are forwarded to
 * mainObj only when its contactTriggered flag is set. On every physics step of an overlap, this
 * transform is registered as a potential look-at target on entities that have an InteractLookAt
 * component. The entity is then added to or removed from mainObj's collided set, depending on
 * whether it is currently looking at this transform. Exit clears every look-at reference the
 * entity holds to this transform.
 */
using Entitas.Unity;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;

public class InteractableDetectorBehaviour : MonoBehaviour
{
	[SerializeField]
    [Tooltip("A smaller interaction detection sphere based on the collider sphere radius. 1 being we use 100% of the collider spherer radius")]
    [Range(0, 1)]
	public float innerInteractionCircleFactor = 0.18f;
	/// <summary>
	/// Must be assigned, because the trigger handlers use it directly; Awake only logs when it is
	/// missing.
	/// </summary>
	public InteractableBehaviour mainObj;

	void Awake()
	{
		if (mainObj == null)
		{
            Debug.LogError("Interactable Detector in GameObject '" + this.gameObject.name + "' does not contain a reference to any Interactable Behaviour.");
		}
	}

	void OnTriggerEnter(Collider other)
	{
		var otherEId = other.gameObject.GetEntityLink();
		if (otherEId == null)
            return;

		if(mainObj.contactTriggered)
		{			
			mainObj.OnTriggerEnterTriggered(other);
		}
	}

    void OnTriggerStay(Collider other)
    {
		var otherEId = other.gameObject.GetEntityLink();
        if (otherEId == null)
            return;

        GameEntity otherEidEntity = otherEId.entity as GameEntity;

        // This is the entity linked to mainObj's own GameObject, not to the detector. Its
        // Interactable component gates everything below.
        GameEntity mainGameEntity = mainObj.gameObject.GetEntityLink().entity as GameEntity;

		if (!mainGameEntity.hasInteractable)
			return;

        // A killed or inactive visitor, or a killed or disabled interactable, is dropped from the
        // collided set on each step it still overlaps.
        if (otherEidEntity.isKilled || otherEidEntity.isInactive || mainGameEntity.isKilled || !mainGameEntity.interactable.enabledState) //in case interactable is destroyed
        {
            mainObj.RemoveCollidedObj(otherEidEntity);
            return;
        }

		if (otherEidEntity.hasInteractLookAt)
		{
            // Adds only when the transform is not already listed and this detector is active in
            // the hierarchy, so this method never adds duplicates.
            if (!otherEidEntity.interactLookAt.potentialTargets.Contains(transform)&&this.transform.gameObject.activeInHierarchy)
            {
                otherEidEntity.interactLookAt.potentialTargets.Add(transform);
            }

            // Being either the primary or the secondary target counts. Any other target removes
            // the entity, so the collided set follows the look-at choice, not mere overlap.
            if (otherEidEntity.interactLookAt.lookAtTarget == transform || otherEidEntity.interactLookAt.secondaryLookAtTarget == transform)
			{				
				mainObj.AddCollidedObj(otherEidEntity);
			}
			else{
				mainObj.RemoveCollidedObj(otherEidEntity);
			}
		}        
    }

	 void OnTriggerExit(Collider other)
	{
        var otherEId = other.gameObject.GetEntityLink();
        if (otherEId == null)
        {
            return;
        }

        GameEntity otherEidEntity = otherEId.entity as GameEntity;

        mainObj.RemoveCollidedObj(otherEidEntity);
		if (otherEidEntity != null && otherEidEntity.hasInteractLookAt && otherEidEntity.interactLookAt.lookAtTarget == this.transform)
		{
			otherEidEntity.interactLookAt.lookAtTarget = null;
		}

        if (otherEidEntity != null && otherEidEntity.hasInteractLookAt && otherEidEntity.interactLookAt.secondaryLookAtTarget == this.transform)
        {
            otherEidEntity.interactLookAt.secondaryLookAtTarget = null;
        }

		if (otherEidEntity.hasInteractLookAt)
		{
            otherEidEntity.interactLookAt.potentialTargets.Remove(transform);
        }

        if (mainObj.contactTriggered)
		{
			mainObj.OnTriggerExitTriggered(other);
		}
	}

	public float GetInnerCircleDetectionRadius()
	{
		float radius = 0.0f;
		var collider = GetComponent<SphereCollider>();
		if (collider)
			radius = collider.radius* innerInteractionCircleFactor;
		return radius;
	}
}

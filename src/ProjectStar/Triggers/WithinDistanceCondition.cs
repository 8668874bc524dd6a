/*
 * True when any non-trigger collider in layerMask touches a vertical capsule of radius distance
 * that reaches 10 units above and below the entity.
 */
using UnityEngine;

namespace ProjectStar.Triggers {
  public class WithinDistanceCondition : TriggerCondition {
    public float distance;
    public LayerMask layerMask;

    public override bool Execute() {
      var position = Contexts.sharedInstance.aI.currentlyExecutingEntity.gameEntity.value.transform.value.position;

      return Physics.CheckCapsule(position + new Vector3(0, -10, 0), position + new Vector3(0, 10, 0), distance, layerMask, QueryTriggerInteraction.Ignore);
    }
  }
}

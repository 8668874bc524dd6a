/*
 * Compares the distance between the AI's currently executing entity and its target entity with the
 * threshold; both entities need transforms.
 */
using UnityEngine;

namespace ProjectStar.Triggers {
  public class DistanceToTargetCondition : TriggerCondition {
    public TriggerValueComparison op;
    public float distance;

    public override bool Execute() {
      var cEntity = Contexts.sharedInstance.aI.currentlyExecutingEntity;
      var pos = cEntity.gameEntity.value.transform.value.position;

      return TriggerHelper.Compare(Vector3.Distance(cEntity.targetGameEntity.value.transform.value.position, pos), distance, op);
    }
  }
}

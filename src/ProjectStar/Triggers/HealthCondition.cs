/*
 * Compares the current entity's health fraction with percentage. For example, 30 of 120 gives
 * 0.25. InverseLerp clamps the fraction to 0..1 and returns 0 when max health is 0.
 */
using UnityEngine;

namespace ProjectStar.Triggers {
  public class HealthCondition : TriggerCondition {
    public TriggerValueComparison op;
    [Range(0, 1)]
    public float percentage;

    public override bool Execute() {
      var currentHealth = Contexts.sharedInstance.aI.currentlyExecutingEntity.gameEntity.value.health.value;
      var maxHealth = (int)Contexts.sharedInstance.aI.currentlyExecutingEntity.gameEntity.value.healthStat.stat.Value;

      return TriggerHelper.Compare(Mathf.InverseLerp(0, maxHealth, currentHealth), percentage, op);
    }
  }
}

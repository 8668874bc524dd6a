/*
 * Abstract AI attack action that adds a cooldown and an animator override; Execute stays abstract.
 */
using UnityEngine;

namespace ProjectStar.Triggers {
  [TriggerAction(Description = "This action tells the triggering entity to perform a melee attack.", Category = "AI")]
  public abstract class AttackTriggerAction : TriggerAction {
    public float cooldown;
    public AnimatorOverrideController animatorOverride;
  }
}

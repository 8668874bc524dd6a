/*
 * Marker trigger event in the AI category, with no fields.
 */
namespace ProjectStar.Triggers {
  [TriggerEvent(Description = "This event fires whenever the triggering unit's behaviour tree is ticked.", Category = "AI")]
  public class BehaviourTreeTickEvent : TriggerEvent {
  }
}

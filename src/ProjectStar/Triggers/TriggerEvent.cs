/*
 * Abstract base for trigger events that adds nothing to TriggerBase.
 */
namespace ProjectStar.Triggers {
  public abstract class TriggerEvent : TriggerBase {
  }
}

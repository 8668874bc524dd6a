/*
 * True once any listed condition passes, checking in order and skipping the rest; an empty list
 * gives false.
 */
namespace ProjectStar.Triggers {
  public class OrCondition : TriggerCondition {
    public TriggerCondition[] conditions;

    public override bool Execute() {
      foreach (var caller in conditions) {
        if (caller.Execute()) {
          return true;
        }
      }
      return false;
    }
  }
}

/*
 * True only if every listed condition passes; checking stops at the first failure, and an empty
 * list gives true.
 */
namespace ProjectStar.Triggers {
  public class AndCondition : TriggerCondition {
    public TriggerCondition[] conditions;

    public override bool Execute() {
      foreach (var caller in conditions) {
        if (!caller.Execute()) {
          return false;
        }
      }
      return true;
    }
  }
}

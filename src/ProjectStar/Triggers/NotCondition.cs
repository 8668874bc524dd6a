/*
 * Returns the negation of the single wrapped condition's result.
 */
namespace ProjectStar.Triggers {
  public class NotCondition : TriggerCondition {
    public TriggerCondition condition;

    public override bool Execute() {
      return !condition.Execute();
    }
  }
}

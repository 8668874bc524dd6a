/*
 * Abstract trigger step that performs an effect and returns nothing.
 */
namespace ProjectStar.Triggers {
  public abstract class TriggerAction : TriggerBase {
    public abstract void Execute();
  }
}

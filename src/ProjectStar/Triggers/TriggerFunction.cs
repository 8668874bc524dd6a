/*
 * Trigger value whose subclasses compute a result of type T in Execute.
 */
namespace ProjectStar.Triggers {
  public abstract class TriggerFunction<T> : TriggerValue<T> {
    public abstract T Execute();
  }
}

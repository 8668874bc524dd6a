/*
 * Abstract comparison node that takes two T2 arguments; FloatFloatGreaterThan is true only when
 * the first argument is strictly larger.
 */
namespace ProjectStar.Triggers {
  public abstract class TriggerValueComparisonOp<T1, T2> : TriggerBase {
    public abstract bool Compare(T2 arg1, T2 arg2);
  }

  public class FloatFloatGreaterThan : TriggerValueComparisonOp<float, float> {
    public override bool Compare(float arg1, float arg2) {
      return arg1 > arg2;
    }
  }
}

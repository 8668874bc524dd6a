/*
 * Compares two ints or two floats using the operator chosen by a TriggerValueComparison; the
 * distance and health conditions call the float overload. Any operator outside the six handled
 * cases logs an error and yields false.
 */
using UnityEngine;

namespace ProjectStar.Triggers {
  public class TriggerHelper {
    /// <summary>
    /// Int comparisons are exact; for example, Compare(3, 5, LessThan) is true and Compare(3, 5,
    /// GreaterThan) is false.
    /// </summary>
    public static bool Compare(int val1, int val2, TriggerValueComparison op) {
      switch (op) {
        case TriggerValueComparison.Equal: {
            return val1 == val2;
          }
        case TriggerValueComparison.LessThan: {
            return val1 < val2;
          }
        case TriggerValueComparison.LessThanOrEqual: {
            return val1 <= val2;
          }
        case TriggerValueComparison.GreaterThan: {
            return val1 > val2;
          }
        case TriggerValueComparison.GreatherThanOrEqual: {
            return val1 >= val2;
          }
        case TriggerValueComparison.NotEqual: {
            return val1 != val2;
          }
        default:
          Debug.LogError("TriggerHelper.Compare should not fall through.");
          return false;
      }
    }

    /// <summary>
    /// Equal and NotEqual compare floats exactly, so a computed 2.9999998 is not Equal to 3. With
    /// NaN, every case except NotEqual returns false.
    /// </summary>
    public static bool Compare(float val1, float val2, TriggerValueComparison op) {
      switch (op) {
        case TriggerValueComparison.Equal: {
            return val1 == val2;
          }
        case TriggerValueComparison.LessThan: {
            return val1 < val2;
          }
        case TriggerValueComparison.LessThanOrEqual: {
            return val1 <= val2;
          }
        case TriggerValueComparison.GreaterThan: {
            return val1 > val2;
          }
        case TriggerValueComparison.GreatherThanOrEqual: {
            return val1 >= val2;
          }
        case TriggerValueComparison.NotEqual: {
            return val1 != val2;
          }
        default:
          Debug.LogError("TriggerHelper.Compare should not fall through.");
          return false;
      }
    }
  }
}

/*
 * Max overloads for the built-in numeric types. Each returns val1 only when it is strictly
 * greater, so ties return val2; for example, Max(3, 3) returns val2.
 */
namespace ProjectStar {
  using UnityEngine;

  public static class MaxMath {
    public static short Max(short val1, short val2) {
      return val1 > val2 ? val1 : val2;
    }

    public static int Max(int val1, int val2) {
      return val1 > val2 ? val1 : val2;
    }

    public static long Max(long val1, long val2) {
      return val1 > val2 ? val1 : val2;
    }

    public static ushort Max(ushort val1, ushort val2) {
      return val1 > val2 ? val1 : val2;
    }

    public static uint Max(uint val1, uint val2) {
      return val1 > val2 ? val1 : val2;
    }

    public static ulong Max(ulong val1, ulong val2) {
      return val1 > val2 ? val1 : val2;
    }

    /// <summary>
    /// Any comparison with NaN is false, so a NaN val1 yields val2, and a NaN val2 is returned as
    /// is.
    /// </summary>
    public static float Max(float val1, float val2) {
      return val1 > val2 ? val1 : val2;
    }

    public static double Max(double val1, double val2) {
      return val1 > val2 ? val1 : val2;
    }

    public static decimal Max(decimal val1, decimal val2) {
      return val1 > val2 ? val1 : val2;
    }
  }
}

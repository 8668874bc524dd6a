using System.Linq;
using Gardaro;

using UnityEngine;

public static class MathUtility
{
    /// <summary>
    /// Returns how many real roots a*x²+b*x+c has. When there are two, x1 is always the smaller
    /// one. When the result is 0, x1 and x2 are left unchanged.
    /// </summary>
    public static int SolveQuadratic(float a, float b, float c, ref float x1, ref float x2)
    {
        // A linear case: -c/b. If b is also 0, this gives infinity or NaN and still returns 1.
        if (a == 0f)
        {
            x1 = -c / b;
            return 1;
        }
        // Discriminant example: a=1, b=-3, c=2 gives 9-8=1, so the roots are 1 and 2.
        float discriminant = b * b - 4f * a * c;
        if (discriminant < 0f)
        {
            return 0;
        }
        float denominator = 2f * a;
        // A discriminant this close to zero is treated as one repeated root, so both outputs get
        // the same value.
        if (Mathf.Abs(discriminant) < float.Epsilon)
        {
            x1 = -b / denominator;
            x2 = x1;
            return 1;
        }
        x1 = (-b + Mathf.Sqrt(discriminant)) / denominator;
        x2 = (-b - Mathf.Sqrt(discriminant)) / denominator;
        // When a is negative the "+" root is the smaller one, so the roots are swapped to keep x1
        // <= x2.
        if (x1 > x2)
        {
            float temp = x1;
            x1 = x2;
            x2 = temp;
        }
        return 2;
    }

    // from https://answers.unity.com/questions/424441/distance-between-a-transform-and-vector3-ignoring-y.html
    public static float HorizontalDistance(Vector3 a, Vector3 b)
    {
        // a and b are copies of the value types, so zeroing y does not change what the caller
        // passed in. The result is the XZ-plane distance.
        a.y = 0;
        b.y = 0;
        return Vector3.Distance(a, b);
    }

    // returns the highest value component of a Vector3
    public static float Max(this Vector3 vec)
    {
        return Mathf.Max(vec.x, vec.y, vec.z);
    }

    public static bool IsAlmostZero(this Vector3 vec)
    {
        // Every component must be inside EPSILON. This is a per-axis check, not a magnitude check.
        return (Mathf.Abs(vec.x) < Constants.EPSILON && Mathf.Abs(vec.y) < Constants.EPSILON && Mathf.Abs(vec.z) < Constants.EPSILON);
    }

    /// <summary>
    /// Uses the arithmetic series formula n/2*(2a+(n-1)d). For example, a=10, n=3, d=10 gives
    /// 1.5*(20+20)=60. When n is 0 the result is 0.
    /// </summary>
    public static float SumArithmeticSequence(float firstNum, int numOfValuesInSequence, float valuePerIncrement)
    {
        // n==1 returns early, but the formula gives the same value.
        if (numOfValuesInSequence == 1)
        {
            return firstNum;
        }
        return (numOfValuesInSequence * 0.5f) * (2f * firstNum + (numOfValuesInSequence - 1) * valuePerIncrement);
    }

    // returns the value at a certain index in an arithmetic sequence where the increments of each element increase by a certain value based on a certain interval
    // many of the variables in this function may sound counter-intuitive at first, but think of it as:
    // 1) first, we start off by adding "baseIncrement" to get the next element
    // 2) "incrementEvery" adds another "incrementIncrease" to the base increment for the following elements, which repeats every "incrementEvery" amount
    // example function call:
    //      GetSteppedSequenceIndex(10, 30f, 10f, 10f, 3) 
    //      -> will return 250, because:
    //         the first element = 30                                                                                                               ( firstNum =         30 )
    //         second element = 40 (30 + 10)                                                                                                        ( increment =        10 )         
    //         third element = 50 (40 + 10)                                                                                                         ( increment =        10 ) 
    //         fourth element = 60 (50 + 10)                                                                                                        ( increment =        10 ) 
    //         fifth element = 80 (60 + 10 + 10)                                                                                                    ( increment incr. =  10 )  
    //         so on...
    public static float GetSteppedSequenceIndex(int index, float firstNum, float baseIncrement, float incrementIncrease, int incrementEvery)
    {
        if (index == 0)
        {
            return firstNum;
        }
        else
        {
            // This is integer division, so incrementEvery must not be 0.
            int numOfIncrementStepsBeforeIndex = index / incrementEvery;                                                                                                    // 3

            // first part, need to do one sum of arithmetic sequence, to figure out combined increases in increments from not ('incrementEvery' window) at a time
            float partOne = firstNum + incrementEvery * SumArithmeticSequence(baseIncrement, numOfIncrementStepsBeforeIndex, incrementIncrease);                           // 210

            // second part, need to determine final increment (as last increment steps are added per element, and increases in increment occur every 'incrementEvery' element, not 'index' element)
            int numOfLeftoverIndices = index % incrementEvery;                                                                                                              // 1
            float finalIncrement = baseIncrement + numOfIncrementStepsBeforeIndex * incrementIncrease;                                                                      // 40
            float partTwo = numOfLeftoverIndices * finalIncrement;                                                                                                          // 40

            return partOne + partTwo;                                                                                                                                       // 250
        }
    }

    // shortcut methods for readability
    public static Vector3 QuickRotateYAxis90DegCW(this Vector3 vec)
    {
        // Rotates 90° about Y by swapping x and z and negating one of them. The length and y value
        // stay the same.
        return new Vector3(vec.z, vec.y, -vec.x);
    }

    public static Vector3 QuickRotateYAxis90DegCCW(this Vector3 vec)
    {
        return new Vector3(-vec.z, vec.y, vec.x);
    }

    public static Vector3 QuickRotateYAxis90DegRandomDir(this Vector3 vec)
    {
        // This is an even chance between the two directions.
        if (UnityEngine.Random.Range(0f, 1f) < 0.5f)
        {
            return QuickRotateYAxis90DegCCW(vec);
        }
        return QuickRotateYAxis90DegCW(vec);
    }

    public static class Comparator<T> where T : System.IComparable<T>
    {
        /// <summary>
        /// A shared table of comparison delegates for each T, looked up by the Comparator enum.
        /// </summary>
        public static System.Collections.Generic.Dictionary<Comparator, System.Func<T, T, bool>> ComparisonFunctions = new System.Collections.Generic.Dictionary<Comparator, System.Func<T, T, bool>>
        {
            { Comparator.MORE_THAN, (a, b) => a.CompareTo(b) > 0 },
            { Comparator.MORE_THAN_OR_EQUAL_TO, (a, b) => a.CompareTo(b) >= 0 },
            { Comparator.EQUAL_TO, (a, b) => a.CompareTo(b) == 0 },
            { Comparator.LESS_THAN_OR_EQUAL_TO, (a, b) => a.CompareTo(b) <= 0 },
            { Comparator.LESS_THAN, (a, b) => a.CompareTo(b) < 0 },
        };
    }
}

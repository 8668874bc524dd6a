/*
 * Computes an integer stat for a level from baseStat, a growth value and a per-level increment,
 * combined by one of four formulas. Either value can be taken flat or scaled by the base stat.
 * GetStatValue reads most settings through virtual properties and hands them to the virtual
 * GetStatAtLevel, so a subclass can change either the inputs or the calculation. A 100-entry
 * preview and formula description text support display.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class StatGrowthInfo {
    [Serializable]
    public struct LevelStat {
        /// <summary>
        /// One point of the preview: a level with its computed stat.
        /// </summary>
        public int level;
        public int statValue;

        public LevelStat(int lvl, int val) {
            level = lvl;
            statValue = val;
        }
    }
    public int baseStat;
    [Tooltip("How many levels the growth will take to increment once. E.g. If set at 10, the growth will increase only once every 10 levels.")]
    public int growthIncrementEveryXLevels = 1;

    [Tooltip("The increment rate of the growth per level.")]
    [SerializeField] float incrementVal;


    [SerializeField] StatGrowthFormula growthFormula;
    [SerializeField] StatGrowthParamType growthCalculationType; // is the growthVal a flat val or a percentage (based on base stat)
    [SerializeField] StatGrowthParamType incrementCalculationType;

    [SerializeField] float growthVal;

    [NonSerialized]
    public List<LevelStat> preview = new List<LevelStat>(100);

    public virtual StatGrowthFormula GrowthFormula { get => growthFormula; set => growthFormula = value; }
    public virtual StatGrowthParamType GrowthCalculationType { get => growthCalculationType; set => growthCalculationType = value; }
    public virtual StatGrowthParamType IncrementCalculationType { get => incrementCalculationType; set => incrementCalculationType = value; }
    public virtual float GrowthVal { get => growthVal; set => growthVal = value; }
    public virtual float IncrementVal { get => incrementVal; set => incrementVal = value; }
    bool IsSteppedGrowth => growthFormula == StatGrowthFormula.STEPPED_MULTIPLIER_INCREASE;

    ///// if there is a config overriding this instance?
    protected virtual bool IsOverrideConfig() => true;

    /// <summary>
    /// Rebuilds the preview for levels 1 through 100.
    /// </summary>
    void UpdatePreview() {
        preview.Clear();
        for (int i = 0; i < 100; i++) {
            preview.Add(new LevelStat(i + 1, GetStatValue(i + 1)));
        }
    }

    /// <summary>
    /// baseStat and growthIncrementEveryXLevels are read from the fields directly, and the rest go
    /// through the overridable properties.
    /// </summary>
    public int GetStatValue(int level) {
        return GetStatAtLevel(level, baseStat, GrowthVal, IncrementVal, GrowthFormula, GrowthCalculationType, IncrementCalculationType, growthIncrementEveryXLevels);
    }

    protected virtual int GetStatAtLevel(int level, int baseVal, float growthVal, float incrementVal, StatGrowthFormula growthType, StatGrowthParamType growthCalcType, StatGrowthParamType incrementCalcType, int growthIncrementEveryXLevels) {
        // incrementCalcType doesnt really apply for compounded growthType
        var calcIncrement = incrementCalcType == StatGrowthParamType.BASE_VAL_MULTIPLIER ? incrementVal * baseVal : incrementVal;
        if (growthType == StatGrowthFormula.INCREMENTAL_MULTIPLIER_FLAT) {
            // Only the local copy changes. With growth 1, a flat increment of 0.5 and level 4,
            // growth becomes 3.
            growthVal += (calcIncrement * level);
        }

        // With base-multiplier scaling, growth 0.1 on base 50 gives 5 per level.
        var calcVal = growthCalcType == StatGrowthParamType.BASE_VAL_MULTIPLIER ? growthVal * baseVal : growthVal;

        var absVal = Mathf.Abs(calcVal);
        // Outside the compound formula, any growth between 0 and 1 in size becomes 1 or -1, so a
        // tiny nonzero rate still changes the stat by one per step.
        if (absVal > 0 && absVal < 1 && growthType != StatGrowthFormula.COMPOUND_MULTIPLIER) // lowest val
            calcVal = calcVal > 0 ? 1 : -1;

        if (growthType == StatGrowthFormula.STEPPED_MULTIPLIER_INCREASE) {
            // Integer division counts the completed steps. A step size of 0 throws
            // DivideByZeroException.
            int totalOcc = level / growthIncrementEveryXLevels;
            float calcFullOccSum = MathUtility.SumArithmeticSequence(calcVal * growthIncrementEveryXLevels, totalOcc, calcIncrement * growthIncrementEveryXLevels) - calcVal;
            // % and * bind left to right, so this is (level % step) times the current per-level
            // rate. For level 7 with step 3, that is 1 × (calcVal + 2 × calcIncrement).
            float calcRem = level % growthIncrementEveryXLevels * (calcVal + totalOcc * calcIncrement);
            calcVal = calcFullOccSum + calcRem;
        }

        if (growthType == StatGrowthFormula.INCREMENTAL_FLAT) {
            // Level 1 returns the base. Base 10 with growth 2 at level 5 gives 10 + 8 = 18, and
            // the cast truncates fractions toward zero.
            return baseVal + (int)(calcVal * (level - 1));
        } else if (growthType == StatGrowthFormula.COMPOUND_MULTIPLIER) {
            // The product is cast to int after multiplying, so with base 100, growth 0.1, level 3
            // it gives 121.
            return (int)(baseVal * Mathf.Pow((1 + calcVal), level - 1));
        } else if (growthType == StatGrowthFormula.INCREMENTAL_MULTIPLIER_FLAT) {
            // Same shape as the flat formula but with the raised growth. Base 10, growth 1 and
            // flat increment 0.5 at level 4 give 10 + 3 × 3 = 19.
            return baseVal + (int)(calcVal * (level - 1));
        } else if (growthType == StatGrowthFormula.STEPPED_MULTIPLIER_INCREASE) {
            return baseVal + (int)calcVal;
        }

        // Any formula without a branch above leaves the stat at the base value.
        return baseVal;
    }


    /// <summary>
    /// Returns display text for three formulas. The stepped formula and any other value get the
    /// not-defined text.
    /// </summary>
    public static string GetGrowthFormulaInfoText(StatGrowthFormula growthType) {
        if (growthType == StatGrowthFormula.INCREMENTAL_FLAT)
            return "Formula is \n\nbase + (growth * (level - 1))";
        else if (growthType == StatGrowthFormula.COMPOUND_MULTIPLIER)
            return "Formula is \n\nbase * (1 + growth)^(level - 1)";
        else if (growthType == StatGrowthFormula.INCREMENTAL_MULTIPLIER_FLAT)
            return "Formula is \n\nbase + (growth * (level - 1)) \n\nwhere the growth value is (growth + (inc * level)).";

        return "Formula not defined.";
    }
}

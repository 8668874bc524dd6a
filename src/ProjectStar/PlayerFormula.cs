/*
 * Formulas for the experience needed per level and for stat growth by level.
 */
using UnityEngine;
using UnityEngine.Scripting.APIUpdating;

namespace ProjectStar
{
    public static class PlayerFormula
    {
        public static int GetExpToNextLevel(int currentLevel)
        {
            // Level 4 gives 4^1.5 = 8, times 50 = 400. Level 1 gives 50.
            return Mathf.FloorToInt(Mathf.Pow(currentLevel, 1.5f) * 50);
        }

        public static int GetStatValue(int baseValue, float growthMultiplier, int level)
        {
            if (level == 1)
            {
                return baseValue;
            }
            // Each level adds ceil(base × growth) times ceil(level / 10), so the step rises every
            // ten levels. With base 10 and growth 0.25 each step is 3 up to level 10, so level 3
            // is 16.
            int currentBoost = Mathf.CeilToInt(baseValue * (growthMultiplier)) * Mathf.CeilToInt(level / 10f);
            // Recursion goes one call per level down to 1, so level must be at least 1 to reach
            // the base case.
            int previousLevelValue = GetStatValue(baseValue, growthMultiplier, level - 1);

            // Ensure no overflow by capping the value at int.MaxValue
            if (int.MaxValue - currentBoost <= previousLevelValue)
            {
                return int.MaxValue;
            }

            return previousLevelValue + currentBoost;
        }

        public static int GetEquipmentStatValue(int baseValue, float growthMultiplier, int level)
        {
            if(level == 1)
            {
                return baseValue;
            }

            // Same per-level step as GetStatValue, but the sum is not capped at int.MaxValue.
            return Mathf.CeilToInt(GetEquipmentStatValue(baseValue, growthMultiplier, level - 1) + Mathf.CeilToInt(baseValue * (growthMultiplier)) * Mathf.CeilToInt(level / 10f));
        }
    }
}

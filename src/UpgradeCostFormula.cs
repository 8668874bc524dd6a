/*
 * Sums upgrade costs recursively, one level at a time. Each level costs base plus (level − 1) ×
 * floor(base × multiplier), and the equipment and spell methods share this formula.
 */
using UnityEngine;

public static class UpgradeCostFormula
{
    public static int GetEquipmentUpgradeCost(int currentLevel,       int baseUpgradeCost,
                                              int levelsToUpgrade,    float incrementbaseUpgradeCostMultiplier)
    {
        // Ends the recursion, and zero or negative counts cost 0. For example, level 1, base 100,
        // two levels, multiplier 0.5 give 100 + (100 + 1 × 50) = 250.
        if (levelsToUpgrade < 1)
            return 0;

        return baseUpgradeCost + ((currentLevel - 1) * Mathf.FloorToInt(baseUpgradeCost * incrementbaseUpgradeCostMultiplier))
             + GetEquipmentUpgradeCost(currentLevel + 1, baseUpgradeCost, levelsToUpgrade - 1, incrementbaseUpgradeCostMultiplier);
    }

    public static int GetSpellUpgradeCost(int currentLevel,       int baseUpgradeCost,
                                          int levelsToUpgrade,    float incrementbaseUpgradeCostMultiplier)
    {
        if (levelsToUpgrade < 1)
            return 0;

        return baseUpgradeCost + ((currentLevel - 1) * Mathf.FloorToInt(baseUpgradeCost * incrementbaseUpgradeCostMultiplier))
             + UpgradeCostFormula.GetSpellUpgradeCost(currentLevel + 1, baseUpgradeCost, levelsToUpgrade - 1, incrementbaseUpgradeCostMultiplier);
    }
}

/*
 * Computes monster drops: exp is floor(level^multiplier × base), and gold is ceil(level / 10) ×
 * base, so level 15 with base 5 gives 10 gold.
 */
using ProjectStar;
using UnityEngine;

public static class MonsterFormula
{
    public static int GetExpDropAmount(int currentLevel, int baseDropAmount, float multiplier)
    {
        return Mathf.FloorToInt(Mathf.Pow(currentLevel, multiplier) * baseDropAmount);
    }

    public static int GetGoldDropAmount(int currentLevel, int baseDropAmount)
    {
        return Mathf.CeilToInt(currentLevel / 10f) * baseDropAmount;
    }
}

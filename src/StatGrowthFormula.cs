/// <summary>
/// Formula StatGrowthInfo uses to grow a stat with level.
/// </summary>
public enum StatGrowthFormula
{
    INCREMENTAL_FLAT,
    COMPOUND_MULTIPLIER,
    INCREMENTAL_MULTIPLIER_FLAT,
    STEPPED_MULTIPLIER_INCREASE,
}

/// <summary>
/// Whether a growth value is multiplied by the base stat.
/// </summary>
public enum StatGrowthParamType
{
    BASE_VAL_MULTIPLIER,
}

/// <summary>
/// Two float transitions, land to water and water to land, valued 0 and 1.
/// </summary>
public enum FloatTransitionType
{
    LAND_TO_WATER,
    WATER_TO_LAND,
}

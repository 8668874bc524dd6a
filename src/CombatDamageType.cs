/// <summary>
/// Two damage kinds, physical and magical, with PHYSICAL as the zero default.
/// </summary>
public enum CombatDamageType
{
    PHYSICAL,
    MAGICAL,
}

/// <summary>
/// Five elements as plain sequential values 0 to 4, with PHYSICAL as the default.
/// </summary>
public enum Elemental
{
    PHYSICAL,
    FIRE,
    ICE,
    LIGHTNING,
    ARCANE,
}

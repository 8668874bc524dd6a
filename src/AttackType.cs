/// <summary>
/// Lists three attack kinds, melee, ranged and spell, valued 0 to 2.
/// </summary>
public enum AttackType
{
    MELEE,
    RANGED,
    SPELL,
}

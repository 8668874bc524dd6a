/// <summary>
/// Weapon kind of an equipment item; WeaponTypeExtensions sorts them into melee and ranged.
/// </summary>
public enum WeaponType
{
    SWORD,
    SHIELD,
    CLAW,
    GUNS,
    WANDS,
    NAKED_MELEE,
    NAKED_RANGED,
}

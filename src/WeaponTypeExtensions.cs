/// <summary>
/// Classifies weapon types: guns, wands and naked-ranged count as ranged, and every other type
/// counts as melee.
/// </summary>
public static class WeaponTypeExtensions
{
    public static bool IsRangedWeapon(this WeaponType weaponType)
    {
        return weaponType == WeaponType.GUNS
          || weaponType == WeaponType.WANDS
          || weaponType == WeaponType.NAKED_RANGED;
    }

    public static bool IsMeleeWeapon(this WeaponType weaponType)
    {
        return !weaponType.IsRangedWeapon();
    }
}

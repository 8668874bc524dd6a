/// <summary>
/// Applies or removes the unlocks that a flag set grants to an entity, checking each bit on its own
/// so a combined value handles both. Dash attack is a counter, so two sources that unlock it need
/// two Lock calls before it drops back. Shield reflection is a plain bool that Lock clears
/// outright.
/// </summary>
public static class UnlockFlagExtensions {
    public static void Unlock (this UnlockFlagType flag, GameEntity e) {
        if (flag.HasFlag (UnlockFlagType.DASH_ATTACK)) {
            ++(e.dashAttackUnlockedCounter.value);
        }
        if (flag.HasFlag (UnlockFlagType.SHIELD_BLOCK_REFLECT)) {
            e.isShieldReflective = true;
        }
    }

    public static void Lock (this UnlockFlagType flag, GameEntity e) {
        if (flag.HasFlag (UnlockFlagType.DASH_ATTACK)) {
            --(e.dashAttackUnlockedCounter.value);
        }
        if (flag.HasFlag (UnlockFlagType.SHIELD_BLOCK_REFLECT)) {
            e.isShieldReflective = false;
        }
    }
}
public static class WeaponCategoryExtensions{
    public static WeaponCategory GetOppositeCategory(this WeaponCategory category){
        // MELEE maps to RANGED, and every other value maps to MELEE.
        return category == WeaponCategory.MELEE ? WeaponCategory.RANGED : WeaponCategory.MELEE;
    }
}

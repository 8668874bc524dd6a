/// <summary>
/// Active weapon slot; each value equals its EquipmentPartType weapon slot, as the casts between them need.
/// </summary>
public enum WeaponCategory
{
    MELEE = (int)ProjectStar.Data.EquipmentPartType.WEAPON_MELEE,
    RANGED = (int)ProjectStar.Data.EquipmentPartType.WEAPON_RANGED,
}

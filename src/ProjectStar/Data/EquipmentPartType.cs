namespace ProjectStar.Data
{
    /// <summary>
    /// Equipment slot. The two weapon slots come first: WeaponCategory values cast onto them.
    /// </summary>
    public enum EquipmentPartType
    {
        WEAPON_MELEE,
        WEAPON_RANGED,
        HEAD,
        HEAD_GEAR,
        BODY,
        TRINKET,
    }
}

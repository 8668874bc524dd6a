/*
 * Describes one stat change an ability applies: a general stat type, a ship stat type and an
 * integer amount. GetStatType maps the ship stat type onto the general AdvancedStatType values.
 * The ship subclass differs only in reporting false from ShowBaseStatType.
 */
using ProjectStar;

[System.Serializable]
public class ShipAbilityStatAdjustmentInfo : AbilityStatAdjustmentInfo
{
    protected override bool ShowBaseStatType()
    {
        return false;
    }
}

[System.Serializable]
public class AbilityStatAdjustmentInfo
{
    public AdvancedStatType statType;
    public ShipAdvancedStatType shipStatType;
    public int value;

    /// <summary>
    /// Only shipStatType is read here, never statType. Callers must check success: an unmapped ship
    /// type sets it false and still returns STR_PERCENTAGE_ADJUSTMENT, which is also a real mapped
    /// result.
    /// </summary>
    public AdvancedStatType GetStatType(out bool success)
    {
        success = true;
        switch (shipStatType)
        {
            case ShipAdvancedStatType.MODEL_SIZE_PERCENTAGE_ADJUSTMENT:
                return AdvancedStatType.MODEL_SIZE_PERCENTAGE_ADJUSTMENT;
            case ShipAdvancedStatType.MAXHEALTH_PERCENTAGE_ADJUSTMENT:
                return AdvancedStatType.MAXHEALTH_PERCENTAGE_ADJUSTMENT;
            case ShipAdvancedStatType.STR_PERCENTAGE_ADJUSTMENT:
                return AdvancedStatType.STR_PERCENTAGE_ADJUSTMENT;
            // The three special-ammo reload stats map onto the matching mana-gain stats.
            case ShipAdvancedStatType.SPECIALAMMO_RELOAD_ON_ATTACKED_FLAT_ADJUSTMENT:
                return AdvancedStatType.MANAGAIN_ON_ATTACKED_FLAT_ADJUSTMENT;
            case ShipAdvancedStatType.SPECIALAMMO_RELOAD_ON_ATTACK_FLAT_ADJUSTMENT:
                return AdvancedStatType.MANAGAIN_ON_ATTACK_FLAT_ADJUSTMENT;
            case ShipAdvancedStatType.SPECIALAMMO_RELOAD_ON_ATTACK_PERCENTAGE_ADJUSTMENT:
                return AdvancedStatType.MANAGAIN_ON_ATTACK_PERCENTAGE_ADJUSTMENT;
            default:
                success = false;
                return AdvancedStatType.STR_PERCENTAGE_ADJUSTMENT;
        }
    }

    protected virtual bool ShowBaseStatType()
    {
        return true;
    }
}

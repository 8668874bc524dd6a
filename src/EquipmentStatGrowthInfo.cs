/*
 * Equipment stat growth settings that take their growth formula, calculation types, growth value
 * and increment value from the player section of the shared GameConfig asset rather than from
 * per-item data, so only the base stat varies per item. The base class supplies the shared
 * behaviour. Each subclass redirects the same five properties to its own group of player keys
 * (attack, def, magic or weapon damage), while the health variant keeps the general keys. Each
 * getter reads the config afresh on every access, so edits to GameConfig show up on the next read.
 */
using System;
using UnityEngine;

[System.Serializable]
public class EquipmentStatGrowthInfo : StatGrowthInfo
{
    /// <summary>
    /// Always reports no override, unlike the enemy variant, which has a per-asset flag.
    /// </summary>
    protected override bool IsOverrideConfig()
    {
        return false;
    }

    /// <summary>
    /// Each setter still forwards to the base property, but this getter never reads that stored
    /// value. Example: assigning GrowthVal = 5 and then reading GrowthVal returns player.growthVal,
    /// not 5.
    /// </summary>
    public override StatGrowthParamType GrowthCalculationType
    {
        get => AddressableSingletonScriptableObject<GameConfig>.Instance.player.growthCalculationType;
        set => base.GrowthCalculationType = value;
    }

    public override StatGrowthFormula GrowthFormula
    {
        get => AddressableSingletonScriptableObject<GameConfig>.Instance.player.growthFormula;
        set => base.GrowthFormula = value;
    }

    public override float GrowthVal
    {
        get => AddressableSingletonScriptableObject<GameConfig>.Instance.player.growthVal;
        set => base.GrowthVal = value;
    }

    public override StatGrowthParamType IncrementCalculationType
    {
        get => AddressableSingletonScriptableObject<GameConfig>.Instance.player.incrementCalculationType;
        set => base.IncrementCalculationType = value;
    }

    public override float IncrementVal
    {
        get => AddressableSingletonScriptableObject<GameConfig>.Instance.player.incrementVal;
        set => base.IncrementVal = value;
    }

    /// <summary>
    /// Reads baseStat only. Nothing in this conversion applies the growth parameters, so an item
    /// used as an int yields its stored base value.
    /// </summary>
    public static implicit operator int(EquipmentStatGrowthInfo growthInfo) => growthInfo.baseStat;
}

/// <summary>
/// Adds no overrides, so health growth uses the general player growth keys set up by the parent
/// class.
/// </summary>
[System.Serializable]
public class EquipmentHealthStatGrowthInfo : EquipmentStatGrowthInfo
{
    public static implicit operator int(EquipmentHealthStatGrowthInfo growthInfo) => growthInfo.baseStat;
}

/// <summary>
/// Redirects all five growth properties to the player attack keys. growthIncrementEveryXLevels is
/// not redirected here or in the sibling types.
/// </summary>
[System.Serializable]
public class EquipmentAttackStatGrowthInfo : EquipmentStatGrowthInfo
{
    public override StatGrowthParamType GrowthCalculationType
    {
        get => AddressableSingletonScriptableObject<GameConfig>.Instance.player.attackGrowthCalculationType;
        set => base.GrowthCalculationType = value;
    }

    public override StatGrowthFormula GrowthFormula
    {
        get => AddressableSingletonScriptableObject<GameConfig>.Instance.player.attackGrowthFormula;
        set => base.GrowthFormula = value;
    }

    public override float GrowthVal
    {
        get => AddressableSingletonScriptableObject<GameConfig>.Instance.player.attackGrowthVal;
        set => base.GrowthVal = value;
    }

    public override StatGrowthParamType IncrementCalculationType
    {
        get => AddressableSingletonScriptableObject<GameConfig>.Instance.player.attackIncrementCalculationType;
        set => base.IncrementCalculationType = value;
    }

    public override float IncrementVal
    {
        get => AddressableSingletonScriptableObject<GameConfig>.Instance.player.attackIncrementVal;
        set => base.IncrementVal = value;
    }

    public static implicit operator int(EquipmentAttackStatGrowthInfo growthInfo) => growthInfo.baseStat;
}

/// <summary>
/// Same pattern as the attack variant, using the player def keys.
/// </summary>
[System.Serializable]
public class EquipmentDefStatGrowthInfo : EquipmentStatGrowthInfo
{
    public override StatGrowthParamType GrowthCalculationType
    {
        get => AddressableSingletonScriptableObject<GameConfig>.Instance.player.defGrowthCalculationType;
        set => base.GrowthCalculationType = value;
    }

    public override StatGrowthFormula GrowthFormula
    {
        get => AddressableSingletonScriptableObject<GameConfig>.Instance.player.defGrowthFormula;
        set => base.GrowthFormula = value;
    }

    public override float GrowthVal
    {
        get => AddressableSingletonScriptableObject<GameConfig>.Instance.player.defGrowthVal;
        set => base.GrowthVal = value;
    }

    public override StatGrowthParamType IncrementCalculationType
    {
        get => AddressableSingletonScriptableObject<GameConfig>.Instance.player.defIncrementCalculationType;
        set => base.IncrementCalculationType = value;
    }

    public override float IncrementVal
    {
        get => AddressableSingletonScriptableObject<GameConfig>.Instance.player.defIncrementVal;
        set => base.IncrementVal = value;
    }

    public static implicit operator int(EquipmentDefStatGrowthInfo growthInfo) => growthInfo.baseStat;
}

/// <summary>
/// Same pattern, reading the player magic keys.
/// </summary>
[System.Serializable]
public class EquipmentMagicStatGrowthInfo : EquipmentStatGrowthInfo
{
    public override StatGrowthParamType GrowthCalculationType
    {
        get => AddressableSingletonScriptableObject<GameConfig>.Instance.player.magicGrowthCalculationType;
        set => base.GrowthCalculationType = value;
    }

    public override StatGrowthFormula GrowthFormula
    {
        get => AddressableSingletonScriptableObject<GameConfig>.Instance.player.magicGrowthFormula;
        set => base.GrowthFormula = value;
    }

    public override float GrowthVal
    {
        get => AddressableSingletonScriptableObject<GameConfig>.Instance.player.magicGrowthVal;
        set => base.GrowthVal = value;
    }

    public override StatGrowthParamType IncrementCalculationType
    {
        get => AddressableSingletonScriptableObject<GameConfig>.Instance.player.magicIncrementCalculationType;
        set => base.IncrementCalculationType = value;
    }

    public override float IncrementVal
    {
        get => AddressableSingletonScriptableObject<GameConfig>.Instance.player.magicIncrementVal;
        set => base.IncrementVal = value;
    }

    public static implicit operator int(EquipmentMagicStatGrowthInfo growthInfo) => growthInfo.baseStat;
}

/// <summary>
/// Same pattern, reading the player weaponDamage keys.
/// </summary>
[System.Serializable]
public class EquipmentWeaponDamageStatGrowthInfo : EquipmentStatGrowthInfo
{
    public override StatGrowthParamType GrowthCalculationType
    {
        get => AddressableSingletonScriptableObject<GameConfig>.Instance.player.weaponDamageGrowthCalculationType;
        set => base.GrowthCalculationType = value;
    }

    public override StatGrowthFormula GrowthFormula
    {
        get => AddressableSingletonScriptableObject<GameConfig>.Instance.player.weaponDamageGrowthFormula;
        set => base.GrowthFormula = value;
    }

    public override float GrowthVal
    {
        get => AddressableSingletonScriptableObject<GameConfig>.Instance.player.weaponDamageGrowthVal;
        set => base.GrowthVal = value;
    }

    public override StatGrowthParamType IncrementCalculationType
    {
        get => AddressableSingletonScriptableObject<GameConfig>.Instance.player.weaponDamageIncrementCalculationType;
        set => base.IncrementCalculationType = value;
    }

    public override float IncrementVal
    {
        get => AddressableSingletonScriptableObject<GameConfig>.Instance.player.weaponDamageIncrementVal;
        set => base.IncrementVal = value;
    }

    public static implicit operator int(EquipmentWeaponDamageStatGrowthInfo growthInfo) => growthInfo.baseStat;
}

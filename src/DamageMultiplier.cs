using System;
using UnityEngine;
#if false // repeat: IDamageMultiplier is built from CombatInterfaces.cs, the getters the damage formulas call and AttackStat implements
public interface IDamageMultiplier
{
    public float GetStrMultiplier();
    public void SetStrMultiplier(float val);
    public float GetMagicMultiplier();
    public void SetMagicMultiplier(float val);
    public float GetDefMultiplier();
    public void SetDefMultiplier(float val);
    public float GetFlatMultiplier();
    public void SetFlatMultiplier(float val);
    public void MultiplyMultiplier(IDamageMultiplier other);
}
#endif

/// <summary>
/// Holds either one flat multiplier or separate strength/magic/defence multipliers, and
/// separateStatMultipliers picks which set the getters report.
/// </summary>
[Serializable]
public class DamageMultiplier : IDamageMultiplier, IGenericPoolable
{
    [field: SerializeField]
    float multiplier = 1;
    [field: SerializeField]
    float strengthMultiplier = 1;
    [field: SerializeField]
    float magicMultiplier = 1;
    [field: SerializeField]
    float defenceMultiplier = 1;

    public bool separateStatMultipliers = false;

    /// <summary>
    /// When separate multipliers are off, each stat getter returns 1 (neutral), so only the flat
    /// value applies.
    /// </summary>
    public float GetStrMultiplier() => separateStatMultipliers ? strengthMultiplier : 1;
    public void SetStrMultiplier(float val) => strengthMultiplier = val;

    public float GetMagicMultiplier() => separateStatMultipliers ? magicMultiplier : 1;
    public void SetMagicMultiplier(float val) => magicMultiplier = val;

    public float GetDefMultiplier() => separateStatMultipliers ? defenceMultiplier : 1;
    public void SetDefMultiplier(float val) => defenceMultiplier = val;

    /// <summary>
    /// The reverse of the stat getters: with separate multipliers on, the flat value reads as 1 and
    /// the stored multiplier is ignored.
    /// </summary>
    public float GetFlatMultiplier() => separateStatMultipliers ? 1 : multiplier;
    public void SetFlatMultiplier(float val) => multiplier = val;


    public void Init(CombatAgent.CombatStats stats)
    {
        separateStatMultipliers = true;
        strengthMultiplier = stats.strStat.value;
        defenceMultiplier = stats.defStat.value;
        magicMultiplier = stats.magicStat.value;
    }

    public void Init(AttackStat attackStat)
    {
        separateStatMultipliers = true;
        strengthMultiplier = attackStat.GetStrMultiplier();
        magicMultiplier = attackStat.GetMagicMultiplier();
        defenceMultiplier = attackStat.GetDefMultiplier();
    }

    public void Init(float _str, float _magic, float _def)
    {
        separateStatMultipliers = true;
        strengthMultiplier = _str;
        magicMultiplier = _magic;
        defenceMultiplier = _def;
    }

    public void Init(DamageMultiplier other)
    {
        separateStatMultipliers = other.separateStatMultipliers;
        multiplier = other.multiplier;
        strengthMultiplier = other.strengthMultiplier;
        magicMultiplier = other.magicMultiplier;
        defenceMultiplier = other.defenceMultiplier;
    }

    /// <summary>
    /// Copies one value into all three stat slots and turns separate mode on; the multiplier field
    /// is left unchanged.
    /// </summary>
    public void Init(float flatMultiplier)
    {
        separateStatMultipliers = true;
        strengthMultiplier = flatMultiplier;
        magicMultiplier = flatMultiplier;
        defenceMultiplier = flatMultiplier;
    }

    /// <summary>
    /// Compounds per stat, e.g. a strength of 1.5 times another's 2 gives 3. A source in flat mode
    /// contributes 1 to each stat, so its flat value has no effect here.
    /// </summary>
    public void MultiplyMultiplier(IDamageMultiplier other)
    {
        strengthMultiplier *= other.GetStrMultiplier();
        defenceMultiplier *= other.GetDefMultiplier();
        magicMultiplier *= other.GetMagicMultiplier();
    }

    public void StackMultiplierMultiplicative(IDamageMultiplier other)
    {
        strengthMultiplier *= other.GetStrMultiplier();
        magicMultiplier *= other.GetMagicMultiplier();
        defenceMultiplier *= other.GetDefMultiplier();
    }

    /// <summary>
    /// Adds instead of multiplying, e.g. 1.2 plus 1.5 gives 2.7, so two neutral 1s add up to 2
    /// rather than staying at 1.
    /// </summary>
    public void StackMultiplierAdditive(IDamageMultiplier other)
    {
        strengthMultiplier += other.GetStrMultiplier();
        magicMultiplier += other.GetMagicMultiplier();
        defenceMultiplier += other.GetDefMultiplier();
    }

    public void PoolInit() { }
    public void PoolCleanup()
    {
        // Resets every value to the neutral 1 before the object goes back to the pool.
        multiplier = strengthMultiplier = magicMultiplier = defenceMultiplier = 1;
    }
}

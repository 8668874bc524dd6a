/*
 * Timed buff data that pairs a BuffBehavior with duration, tick and effectiveness settings and
 * with three pooled ProxyAttackInfo templates for start, tick and end. The four interfaces are the
 * hooks a behavior can implement. The private Show and Has checks combine the behavior's
 * interfaces with its attributes to decide which fields apply. PoolInit must run before Init,
 * because Init copies into the three templates that PoolInit takes from the pool, and PoolCleanup
 * returns them.
 */
using Entitas;
using System;
using UnityEngine;

#region Interfaces
public interface IBuffStart { void OnBuffStart(CombatTimedBuff buff, GameEntity target); }
public interface IBuffTick { void OnBuffTick(CombatTimedBuff buff, GameEntity target); }
public interface IBuffEnd { void OnBuffEnd(CombatTimedBuff buff, GameEntity target); }
public interface IBuffRefresh { void OnBuffRefresh(CombatTimedBuff buff, GameEntity target); }
#endregion Intefaces

[Serializable]
public class CombatTimedBuff : IGenericPoolable
{
    public BuffBehavior behavior;
    public bool infiniteDuration;
    public float duration;
    public DispelConditions dispelConditions;

    public GameObject buffVfx;

    [Range(0, 100)]
    public int percentageEffectiveness;

    /// <summary>
    /// This is set from whatever value duration holds when PoolInit runs.
    /// </summary>
    float initialDuration;

    // Buff ticking
    public float tickFrequency;
    [HideInInspector]
    public float currTickCooldown;

    public ProxyAttackInfo buffStartInfo;
    public ProxyAttackInfo buffTickInfo;
    public ProxyAttackInfo buffEndInfo;

    /// <summary>
    /// The getter reads the start template, but the setter writes all three, so the templates stay
    /// in sync only when set through this property.
    /// </summary>
    public GameEntity source
    {
        get => buffStartInfo.source;
        set
        {
            buffStartInfo.source = value;
            buffTickInfo.source = value;
            buffEndInfo.source = value;
        }
    }
    public CombatAgent.CombatStats sourceStats
    {
        get => buffStartInfo.sourceStats;
        set
        {
            buffStartInfo.sourceStats = value;
            buffTickInfo.sourceStats = value;
            buffEndInfo.sourceStats = value;
        }
    }
    /// <summary>
    /// The setter makes all three templates share one modifiers object instead of each holding its
    /// own.
    /// </summary>
    public CombatParameterModifiers modifiers
    {
        get => buffStartInfo.modifiers;
        set
        {
            buffStartInfo.modifiers = value;
            buffTickInfo.modifiers = value;
            buffEndInfo.modifiers = value;
        }
    }
    public GameEntity proxy
    {
        get => buffStartInfo.proxy;
        set
        {
            buffStartInfo.proxy = value;
            buffTickInfo.proxy = value;
            buffEndInfo.proxy = value;
        }
    }

    private bool ShowBuffStart()
    {
        // The start info is shown only for behaviors that implement the hook and lack the hide
        // attribute. The attribute check also counts inherited attributes.
        return behavior is IBuffStart && !behavior.GetType().IsDefined(typeof(HideBuffStartAttribute), true);
    }
    private bool ShowBuffTick()
    {
        return behavior is IBuffTick && !behavior.GetType().IsDefined(typeof(HideBuffTickAttribute), true);
    }
    private bool ShowBuffEnd()
    {
        return behavior is IBuffEnd && !behavior.GetType().IsDefined(typeof(HideBuffEndAttribute), true);
    }

    private bool BuffHasPercentageParam() 
    {
        return behavior.GetType().IsDefined(typeof(BuffHasPercentageParamAttribute), true);
    }
    private bool BuffHasVfx()
    {
        return behavior.GetType().IsDefined(typeof(BuffHasVfxAttribute), true);
    }

    public CombatTimedBuff() { }
    protected CombatTimedBuff(CombatTimedBuff copy)
    {
        // The templates are taken from the pool first so that Init has objects to copy into.
        PoolInit();
        Init(copy);
    }

    public void Init(CombatTimedBuff copy)
    {
        this.behavior = copy.behavior;
        this.infiniteDuration = copy.infiniteDuration;
        this.duration = copy.duration;
        this.tickFrequency = copy.tickFrequency;
        this.dispelConditions = copy.dispelConditions;
        this.percentageEffectiveness = copy.percentageEffectiveness;

        this.buffVfx = copy.buffVfx;

        // Init copies into this buff's own templates rather than taking the copy's, so the two
        // buffs do not share templates.
        this.buffStartInfo.Init(copy.buffStartInfo);
        this.buffTickInfo.Init(copy.buffTickInfo);
        this.buffEndInfo.Init(copy.buffEndInfo);

    }

    public void PoolInit()
    {
        buffStartInfo = AddressableSingletonScriptableObject<GenericPoolHandler>.Instance.GetObjFromPool<ProxyAttackInfo>();
        buffTickInfo = AddressableSingletonScriptableObject<GenericPoolHandler>.Instance.GetObjFromPool<ProxyAttackInfo>();
        buffEndInfo = AddressableSingletonScriptableObject<GenericPoolHandler>.Instance.GetObjFromPool<ProxyAttackInfo>();
        // The tick countdown is reset to one interval of the current tickFrequency.
        currTickCooldown = this.tickFrequency;
        initialDuration = this.duration;
    }

    public void PoolCleanup()
    {
        behavior = null;
        infiniteDuration = false;
        duration = 0;
        tickFrequency = 0;
        dispelConditions = DispelConditions.NONE;
        percentageEffectiveness = 0;
        buffVfx = null;
        // The three templates are handed back to the pool, undoing PoolInit.
        AddressableSingletonScriptableObject<GenericPoolHandler>.Instance.ReturnObjToPool(buffStartInfo);
        AddressableSingletonScriptableObject<GenericPoolHandler>.Instance.ReturnObjToPool(buffTickInfo);
        AddressableSingletonScriptableObject<GenericPoolHandler>.Instance.ReturnObjToPool(buffEndInfo);
    }
}

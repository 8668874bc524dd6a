using DG.Tweening.Core.Easing;
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

#region Interfaces

#if false // repeat: ICombatEffect is built from CombatInterfaces.cs
public interface ICombatEffect : ICloneable
{
    void SetSource(GameEntity source);
}
#endif

public interface IAttackInfo
{
    GameEntity source { get; set; }

    AttackEventInfo GetAttackEventInfo();
}

#endregion

#region Enums
#if false // repeats: CombatEventType and CombatEventFlags are built from CombatEventType.cs and CombatEventFlags.cs
public enum CombatEventType
{
    NONE = 0,
    ATTACK = 1,
    INTERACTABLE = 2
}

/// <summary>
/// Values are 2 &lt;&lt; n, so they start at 4 and each is a distinct bit. For example, 2 &lt;&lt;
/// 14 is 32768. New flags should follow the pattern.
/// </summary>
[Flags]
public enum CombatEventFlags
{
    NONE = 0,
    IS_WEAK_HIT = 2 << 1,
    EMPTY = 2 << 2,
    RA_PORTAL = 2 << 3,
    NO_TINT_ON_HIT = 2 << 4,
    NO_HIT_RUMBLE = 2 << 5,
    NO_ON_HIT_EFFECTS = 2 << 6,
    /// <summary>
    ///  Specifies that the target of this attack is invulerable and cannot block.
    /// </summary>
    ATTACK_IGNORES_BLOCK = 2 << 7,
    NO_ON_LETHAL_HIT_EFFECTS = 2 << 8,
    /// <summary>
    /// Attack marked as blockable cannot use block no matter what
    /// </summary>
    ATTACK_IS_UNBLOCKABLE = 2 << 9,
    /// <summary>
    /// Player attacks cannot miss, this schema is done to make it easier for attacks that are valid and 
    /// optional to have to be added to combat event. NPCs can never miss.
    /// </summary>
    ATTACK_CANNOT_MISS = 2 << 10,
    IS_PLAYER_ATTACK = 2 << 11,
    ATTACK_BYPASSES_IFRAMES = 2 << 12,
    IS_FROM_COMBAT_HUD_PROJECTILE = 2 << 13,
    /// <summary>
    ///  CombatAgent.WillContactDefenseSlot will not trigger for this damage source, 
    ///  which means buffs applied from non contact sources will never get applied. 
    ///  This is used for use by AoEs spawned from certain Entity Death scenarios.
    /// </summary>
    CANNOT_CONTACT_DEFENSE_SLOT = 2 << 14,
}

#endif
#endregion

/// <summary>
/// Attack template held by buffs and effects. It produces pooled AttackEventInfo objects on demand.
/// </summary>
[Serializable]
public class ProxyAttackInfo : IAttackInfo, IGenericPoolable
{
    GameEntity _source;
    public GameEntity source
    {
        get => _source;
        // Setting a non-null source also updates isPlayerOwned. A null source leaves the previous
        // value.
        set
        {
            _source = value;
            if (_source != null)
                isPlayerOwned = _source.isPlayerControlled;
        }
    }
    public GameEntity proxy;

    [NonSerialized]
    public CombatAgent.CombatStats sourceStats;

    [NonSerialized]
    public bool isPlayerOwned;
    public CombatEventType combatEventType;
    public ElementalType elementalType;
    public CombatEventFlags eventFlags;
    [HideInInspector]
    public int manaGainOnHit;

    [NonSerialized]
    public CombatParameterModifiers modifiers = new CombatParameterModifiers();
    [NonSerialized]
    public AttackStat attackStat = new AttackStat();

    [Header("Additional Effects")]
    public List<EffectConfigBase> effects = new List<EffectConfigBase>();

    public ProxyAttackInfo() { }
    protected ProxyAttackInfo(ProxyAttackInfo copy)
    {
        Init(copy);
    }

    /// <summary>
    /// modifiers are copied by value through Copy. attackStat and the effect entries are shared by
    /// reference.
    /// </summary>
    public virtual void Init(ProxyAttackInfo copy)
    {
        this.source = copy.source;
        this.proxy = copy.proxy;
        this.isPlayerOwned = copy.isPlayerOwned;
        this.sourceStats = copy.sourceStats;
        this.modifiers.Copy(copy.modifiers);
        this.attackStat = copy.attackStat;
        this.combatEventType = copy.combatEventType;
        this.elementalType = copy.elementalType;
        this.eventFlags = copy.eventFlags;
        this.manaGainOnHit = copy.manaGainOnHit;
        this.effects.Clear();
        this.effects.AddRange(copy.effects);
    }

    public virtual AttackEventInfo GetAttackEventInfo()
    {
        // Taken from the pool. The caller is responsible for what happens to it afterwards.
        var attackEventInfo = AddressableSingletonScriptableObject<GenericPoolHandler>.Instance.GetObjFromPool<AttackEventInfo>();

        // It is intentional that these are the only modifiers that are copied over when creating the actual event
        attackEventInfo.Init(this.source);

        // Intentional override for the event's proxy regardless of the attack event supplied
        attackEventInfo.proxy = this.proxy;

        if (this.isPlayerOwned)
        {
            attackEventInfo.attackInfo.eventFlags |= CombatEventFlags.IS_PLAYER_ATTACK;
        }

        attackEventInfo.attackInfo.sourceStats = this.sourceStats;
        attackEventInfo.attackInfo.modifiers.Copy(this.modifiers);

        // attackStat is wrapped in a new pooled DamageMultiplier. A null attackStat adds no
        // multiplier.
        if (this.attackStat != null)
        {
            var multi = AddressableSingletonScriptableObject<GenericPoolHandler>.Instance.GetObjFromPool<DamageMultiplier>();
            multi.Init(this.attackStat);
            attackEventInfo.attackInfo.multipliers.Add(multi);
        }

        attackEventInfo.attackInfo.eventType = this.combatEventType;
        attackEventInfo.attackInfo.eventElementalType = this.elementalType; 
        attackEventInfo.attackInfo.eventFlags |= this.eventFlags;
        attackEventInfo.attackInfo.manaGainOnHit = this.manaGainOnHit;
        attackEventInfo.effects.RegisterEffects(this.effects);

        return attackEventInfo;
    }
    public virtual void PoolInit() { } 

    /// <summary>
    /// Resets state before the object returns to the pool. attackStat becomes null, so no
    /// multiplier is added until it is reassigned.
    /// </summary>
    public virtual void PoolCleanup()
    {
        source = null;
        proxy = null;
        sourceStats = null;
        attackStat = null;
        combatEventType = CombatEventType.ATTACK;
        elementalType = ElementalType.None;
        eventFlags = CombatEventFlags.NONE;
        manaGainOnHit = 0;
        effects.Clear();
        modifiers.Clear();

    }
}

using ProjectStar;
using System.Collections.Generic;
using Entitas;
using UnityEngine;

/// <summary>
/// Pooled object. attackInfo is null until PoolInit, and PoolCleanup hands it back to the pool, so
/// PoolInit must run before either Init.
/// </summary>
public class AttackEventInfo : IGenericPoolable
{
    public GameEntity source;
    public GameEntity proxy; // used for proxy effects => need to know source and proxy since effect is based of proxy but card/ability references source
    public HitBoxData hitbox;
    public AttackInfo attackInfo;
    public int targetsHit;
    public CombatSystemEffects effects;
    public List<EffectConfigBase> effectsToForward;
    public LayerMask attackLayerMask;

    public AttackEventInfo()
    {

    }
    protected AttackEventInfo(GameEntity sourceEntity)
    {
        Init(sourceEntity);
    }

    /// <summary>
    /// The proxy wins whenever one is set. source is still kept for card and ability references.
    /// </summary>
    public GameEntity GetSourceOrProxy()
    {
        if(proxy is not null)
        {
            return proxy;
        }
        return source;
    }

    /// <summary>
    /// Flags are only OR'ed in here, never cleared. The effect containers are created only when
    /// null, so after PoolCleanup they start empty.
    /// </summary>
    public void Init(GameEntity sourceEntity)
    {
        source = sourceEntity;
        if (source is not null)
        {
            if (source.isPlayerControlled || source.isPlayerOwnedProxy) // didn't add an entity controlled by player proxy flag cause only ability effect related may set proxy, and ability shouldn't be on enemies.
            {
                // attackInfo must already be set by PoolInit, or this line throws for player
                // sources.
                attackInfo.eventFlags |= CombatEventFlags.IS_PLAYER_ATTACK;
            }
        }

        if (effects is null)
        {
            effects = new CombatSystemEffects();
        }
        if(effectsToForward is null)
        {
            effectsToForward = new List<EffectConfigBase>();
        }
    }

    /// <summary>
    /// With copyEffects true, both objects share the same effect containers, and a change through
    /// either one is seen by both.
    /// </summary>
    public void Init(AttackEventInfo copy, bool copyEffects = true)
    {
        source = copy.source;
        proxy = copy.proxy;
        hitbox = copy.hitbox;
        // AttackInfo.Init appends multipliers and layered SFX. Copying into an attackInfo that
        // already holds entries keeps the old ones as well.
        attackInfo.Init(copy.attackInfo);

        if(copyEffects)
        {
            effects = copy.effects; // shared reference, no copy made
            effectsToForward = copy.effectsToForward;
        }
        else
        {
            if (effects is null)
            {
                effects = new CombatSystemEffects();
            }
            if(effectsToForward is null)
            {
                effectsToForward = new List<EffectConfigBase>();
            }
        }

        // attackLayerMask is not copied and keeps its current value.
        targetsHit = copy.targetsHit;
    }

    public void PoolInit()
    {
        attackInfo = GenericPoolHandler.Instance.GetObjFromPool<AttackInfo>();
    }

    public void PoolCleanup() // default cleanup and in between cleanup
    {
        source = null;
        proxy = null;
        GenericPoolHandler.Instance.ReturnObjToPool(attackInfo);
        // Cleared so this object keeps no reference to an AttackInfo that the pool can hand out
        // again.
        attackInfo = null;
        effects = null;
        effectsToForward = null;
        hitbox.hitboxType = HitboxType.NONE;
        targetsHit = 0;
    }
}

//-------------------------------------------------------------

public class AttackInfo : IGenericPoolable
{
    //------------------------------------------------------------------
    // Use these for attacks triggered by player abilities & powerups (exception: need FromHit version because sometimes may have special conditions after hit is registered by projectile)
    //------------------------------------------------------------------
    // Usage Example: If you want to do bonus damage based on an enemy's agent's (the one you're trying to hit) stat, 
    //                you will need to pass in damage agent based of the player's (attacker) stats, and then pass bonus damage
    //                related to the attack trigger check based of the target agent's stats.

    // for attacks from player entities such as ability cards, damage taken from target = damage
    // and damage multipliers != bonus multplier i.e. say a card does 10 damage with 100% percentage damage multiplier but gets a bonus
    // 10 based of a modified dual target check, now the percentage damage multiplier only boosts 1dmg so the damage = 11. Another card
    // may use the same percentage mult and give 10 damage based off a non target check(doesn't include type, dual target check, etc.), so percentage
    // damage multiplier applies to 10dmg, so dealt damage = 20
    public List<DamageMultiplier> multipliers = new List<DamageMultiplier>();
    /// <summary>
    /// The percentage and elemental damage calcs only act on ATTACK events.
    /// </summary>
    public CombatEventType eventType = CombatEventType.ATTACK;
    public string newVfxKey = "";
    public ElementalType eventElementalType;
    public RangeType eventRangeType;
    public CombatEventFlags eventFlags = CombatEventFlags.NONE;
    
    //------------------------------------------------------------------
    // Set this value to override the Vfx for a particular attack
    //------------------------------------------------------------------
    public bool overrideHitVfx = false;
    
    //------------------------------------------------------------------
    // Set this value to override the Sfx for a particular attack
    //------------------------------------------------------------------
    public bool overrideHitSfx = false;
    public SoundData newHitSFX;
    public SoundData newDeathHitSFX;
    public List<SoundData> additionalLayeredSFXs = new List<SoundData>();
    
    //------------------------------------------------------------------
    // Set this value to override the Tint for a particular attack
    //------------------------------------------------------------------
    public bool overrideTintColor = false;
    public Color newTintColor;
    
    //------------------------------------------------------------------
    // Set this value to override the Hit Rumble for a particular attack
    //------------------------------------------------------------------
    public bool overrideHitRumble = false;
    public ProjectStar.Haptics.VibrationData newRumble;

    public int manaGainOnHit;

    /// <summary>
    /// Copied by reference in Init, so copies share the same stats object.
    /// </summary>
    [System.NonSerialized] public CombatAgent.CombatStats sourceStats; // used to record current stats before this attack triggered the skill
    public CombatParameterModifiers modifiers;

    public AttackInfo()
    {

    }
    protected AttackInfo(AttackInfo copy)
    {
        PoolInit();
        Init(copy);
    }
    /// <summary>
    /// Appends to multipliers and additionalLayeredSFXs instead of replacing them. modifiers must
    /// already exist, which PoolInit guarantees.
    /// </summary>
    public void Init(AttackInfo copy)
    {
        eventType = copy.eventType;
        eventElementalType = copy.eventElementalType;
        eventRangeType = copy.eventRangeType;
        eventFlags = copy.eventFlags;

        overrideHitVfx = copy.overrideHitVfx; 
        newVfxKey = copy.newVfxKey;

        overrideHitSfx = copy.overrideHitSfx; 
        newHitSFX = copy.newHitSFX;
        newDeathHitSFX = copy.newDeathHitSFX;

        overrideTintColor = copy.overrideTintColor;
        newTintColor = copy.newTintColor;

        foreach (var additionalSound in copy.additionalLayeredSFXs)
        {
            additionalLayeredSFXs.Add(additionalSound);
        }

        overrideHitRumble = copy.overrideHitRumble;
        newRumble = copy.newRumble;

        manaGainOnHit = copy.manaGainOnHit;

        foreach (DamageMultiplier mul in copy.multipliers)
        {
            // Each multiplier comes from the pool individually, so the copy owns its own and
            // PoolCleanup can return them without touching the source.
            DamageMultiplier newMul = GenericPoolHandler.Instance.GetObjFromPool<DamageMultiplier>();
            newMul.Init(mul);
            multipliers.Add(newMul);
        }
        
        sourceStats = copy.sourceStats;
        modifiers.Copy(copy.modifiers);
    }

    public void PoolInit()
    {
        eventType = CombatEventType.ATTACK;
        eventElementalType = ElementalType.None;
        eventFlags = CombatEventFlags.NONE;

        overrideHitVfx = false;

        overrideHitSfx = false;
        newHitSFX = null;
        newDeathHitSFX = null;

        overrideTintColor = false;
        newTintColor = Color.black;
        
        overrideHitRumble = false;
        newRumble = null;

        // modifiers is created once and then reused across pool cycles. PoolCleanup clears it
        // instead of dropping it.
        if (modifiers is null)
        {
            modifiers = new CombatParameterModifiers();
        }
    }

    public void PoolCleanup() // default cleanup and in between cleanup
    {
        foreach (DamageMultiplier mul in multipliers)
        {
            // These are returned because Init took them from the pool.
            GenericPoolHandler.Instance.ReturnObjToPool(mul);
        }
        multipliers.Clear();

        additionalLayeredSFXs.Clear();

        sourceStats = null;

        modifiers.Clear();

        manaGainOnHit = 0;
    }
}

/// <summary>
/// A multiplier only counts when its flag is set in attackStatFlags. Without the flag the getter
/// returns 0, whatever value is stored.
/// </summary>
[System.Serializable]
public class AttackStat : IDamageMultiplier
{
    public AttackStatFlags attackStatFlags = AttackStatFlags.STR;
    [SerializeField] float strStatMultiplier = 1f;
    [SerializeField] float magicStatMultiplier = 1f;
    [SerializeField] float defStatMultiplier = 1f;

    /// <summary>
    /// A single shared instance. Calling MultiplyBy or Copy on it changes it for every user.
    /// </summary>
    public static AttackStat Zero = new AttackStat(AttackStatFlags.None, 0f, 0f, 0f);

    
    private bool HasStrFlag() => attackStatFlags.HasFlag(AttackStatFlags.STR);
    
    private bool HasMagicFlag() => attackStatFlags.HasFlag(AttackStatFlags.MAGIC);
    
    private bool HasDefFlag() => attackStatFlags.HasFlag(AttackStatFlags.DEF);

    public AttackStat()
    {

    }

    public AttackStat(AttackStatFlags flags, float str, float magic, float def)
    {
        attackStatFlags = flags;
        strStatMultiplier = str;
        magicStatMultiplier = magic;
        defStatMultiplier = def;
    }

    public float GetStrMultiplier()
    {
        if (HasStrFlag())
        {
            return strStatMultiplier;
        }
        return 0f;
    }

    public float GetMagicMultiplier()
    {
        if (HasMagicFlag())
        {
            return magicStatMultiplier;
        }
        return 0f;
    }

    public float GetDefMultiplier()
    {
        if (HasDefFlag())
        {
            return defStatMultiplier;
        }
        return 0f;
    }

    /// <summary>
    /// Expects a single flag. A combined value such as STR | MAGIC falls to the default case and
    /// returns 0.
    /// </summary>
    public float GetSpecificMultiplier(AttackStatFlags attackStatFlag)
    {
        switch (attackStatFlag)
        {
            case AttackStatFlags.DEF:
                return GetDefMultiplier();
                
            case AttackStatFlags.MAGIC:
                return GetMagicMultiplier();
            
            case AttackStatFlags.STR:
                return GetStrMultiplier();
                
            default:
                return 0f;
        }
    }
    
    /// <summary>
    /// other's getters return 0 for any flag it lacks, so multiplying by a stat without STR zeroes
    /// this stat's STR multiplier. For example, 2 × 0 = 0. This stat's own flags are unchanged.
    /// </summary>
    public void MultiplyBy(IDamageMultiplier other)
    {
        // i could do a flags check, but the flags will most likely not be used at all
        strStatMultiplier *= other.GetStrMultiplier();
        defStatMultiplier *= other.GetDefMultiplier();
        magicStatMultiplier *= other.GetMagicMultiplier();
    }

    public void Copy(AttackStat other)
    {
        attackStatFlags = other.attackStatFlags;
        strStatMultiplier = other.strStatMultiplier;
        defStatMultiplier = other.defStatMultiplier;
        magicStatMultiplier = other.magicStatMultiplier;
    }

    public static void InitStaticFields() { }
}

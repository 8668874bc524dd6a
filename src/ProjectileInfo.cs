/*
 * Carries the settings of one projectile type and the attack data for its enter, tick and exit
 * events, and can be pooled. The source, proxy, mana, stats and modifiers properties read from the
 * enter info and write to all three infos, keeping them in step. PoolInit fetches the three attack
 * infos from the generic pool and PoolCleanup hands them back. So PoolInit must run before Init or
 * any property access, and after PoolCleanup the instance cannot be used until the next PoolInit.
 */
using Gardaro;
using UnityEngine;
using DG.Tweening;
using ProjectStar;

[System.Serializable]
public class ProjectileInfo : IGenericPoolable
{
    /// <summary>
    /// Setting a source also pulls its combat stats and modifiers through the properties below, so
    /// all three infos get them. A null source, or one without a combat agent, leaves the previous
    /// stats and modifiers in place.
    /// </summary>
    public GameEntity source { get { return onEnterInfo.source; } 

        set 
        { 
            onEnterInfo.source = value;
            onTickInfo.source = value;
            onExitInfo.source = value;

            // Reads back through the getter, which now returns the value just written to
            // onEnterInfo.
            if(source != null && source.hasCombatAgent)
            {
                sourceStats = value.combatAgent.value.stats;
                modifiers = value.combatAgent.value.modifiers;
            }
        }
    }
    public GameEntity proxy { get { return onEnterInfo.proxy; } set { onEnterInfo.proxy = value; onTickInfo.proxy = value; onExitInfo.proxy = value; } }
    public int manaGainOnHit { get { return onEnterInfo.manaGainOnHit; } set { onEnterInfo.manaGainOnHit = value; onTickInfo.manaGainOnHit = value; onExitInfo.manaGainOnHit = value; } }
    public CombatAgent.CombatStats sourceStats { get { return onEnterInfo.sourceStats; } set { onEnterInfo.sourceStats = value; onTickInfo.sourceStats = value; onExitInfo.sourceStats = value; } }
    /// <summary>
    /// The setter keeps each info's own modifiers object and calls Copy on it with the new value,
    /// rather than assigning the reference as the other properties do.
    /// </summary>
    public CombatParameterModifiers modifiers { get { return onEnterInfo.modifiers; } set { onEnterInfo.modifiers.Copy(value); onTickInfo.modifiers.Copy(value); onExitInfo.modifiers.Copy(value); } }

    /// <summary>
    /// Defaults to ENEMIES for new instances, but PoolInit resets it to NONE, so pooled instances
    /// need Init or an explicit assignment.
    /// </summary>
    public CombatTargets validTargets = CombatTargets.ENEMIES;
    
    public GameObject projectilePrefab;

    public ProjectileHitBase hitBehavior;
    public SpecialProjectileFlags specialProjectileFlags;

    public float lifetime = 3.0f;
    public float armingTime = 0.5f;

    public float tickTime;
    
    public HitBoxData explosionHitbox;

    /// <summary>
    /// Three separate attack infos, one per collision event. They come from the pool in PoolInit
    /// and must not be shared with another ProjectileInfo, because PoolCleanup returns them.
    /// </summary>
    public ProjectileAttackInfo onEnterInfo;
    public ProjectileAttackInfo onTickInfo;
    public ProjectileAttackInfo onExitInfo;

    // == Speed ==
    public float speed;
    [Tooltip("The normalized speed graph; Ranges from 0 to 1 in the x-axis with respect to lifetime.")]
    public AnimationCurve speedGraph;

    // == Movement Types ==
    public ProjectileMovementType movementType;

    // == Y Axis Easing ==
    public bool yAxisEasing; //jump only
    public float yAxisEasingDuration;
    public float yAxisEasingGoal;
    public AnimationCurve yAxisEasingGraph;

    // == Homing Stuff ==
    public ProjectileHomingNoTargetFoundMovementType homingNoTargetMovementType;
    public float homingTurnSpeed;
    [Tooltip("The normalized turn speed graph; Ranges from 0 to 1 in the x-axis with respect to lifetime.")]
    public AnimationCurve homingTurnSpeedGraph;
    [Tooltip("If the angle to the target goes above this threshold, breaks the lock-on.")]
    [Range(0.0f, 180.0f)] public float homingBreakAngleThreshold;
    [Tooltip("The target acquisition range when it comes to finding a homing target initially.")]
    public float homingTargetAcquisitionRange = 10.0f;

    // == Arc Stuff ==
    [Tooltip("Maximum random initial launch angle (in both directions if Allow Launch Angle Mirroring is checked.)")]
    public float launchAngleOffsetMax;
    [Tooltip("Minimum random initial launch angle (in both directions if Allow Launch Angle Mirroring is checked.)")]
    public float launchAngleOffsetMin;
    [Tooltip("If checked, the launch angle randomization will be randomly either positive or negative.")]
    public bool mirrorLaunchAngle;
    public float initialArcHeightMin;
    public float initialArcHeightMax;
    [Tooltip("The distance of the \"Targeting Point\" that the arc will aim towards.")]
    public float arcingTargetDistance;
    [Tooltip("The time it will take for the projectile to point towards the target direction fully.")]
    public float transitionalTime;

    // == Lobbing Stuff ==
    public float lobbingMaxAngle;
    public float lobbingMinAngle;
    [Tooltip("This random angle offset will be added to the lobbing angle, varying from -offset to +offset, with a min angle of 0.")]
    public float lobbingRandomAngleOffset;

    // == Gravity ==
    public float projectileGravity;



    public ProjectileInfo() { }

    /// <summary>
    /// PoolInit runs first so that the three attack infos exist before Init calls Init on each of
    /// them. In the reverse order, Init would reach null infos on a fresh instance.
    /// </summary>
    protected ProjectileInfo(ProjectileInfo other)
    {
        PoolInit();
        Init(other);
    }

    //editor only
    private bool ShowCollisionEnter() 
    { 
        // Returns true when the hit behavior handles collision enter, unless its type or a base
        // type carries HideProjectileEnterAttribute (IsDefined is called with inherit set to
        // true).
        if (hitBehavior is IProjectileEnter)
        {
            if ((hitBehavior.GetType().IsDefined(typeof(HideProjectileEnterAttribute), true)))
                return false;

            return true;
        }
        return false;
    }

    //editor only
    private bool ShowCollisionExit() 
    { 
        // Same rule as ShowCollisionEnter, for collision exit and HideProjectileExitAttribute.
        if (hitBehavior is IProjectileExit)
        {
            if ((hitBehavior.GetType().IsDefined(typeof(HideProjectileExitAttribute), true)))
                return false;

            return true;
        }

        return false;
    }

    //editor only
    private bool IsProjectileTick() => hitBehavior is IProjectileTick;
    /// <summary>
    /// Each of these predicates reads only hitBehavior's runtime type or movementType.
    /// </summary>
    private bool IsExplosiveProjectile() => hitBehavior is ProjectileHitExplosive;
    private bool IsLobbing() => movementType == ProjectileMovementType.LOBBING;
    private bool IsHoming() => movementType == ProjectileMovementType.HOMING;
    private bool IsArcing() => movementType == ProjectileMovementType.ARCING;

    /// <summary>
    /// Copies settings field by field. The three attack infos are re-initialized in place, not
    /// replaced, so pooled instances keep their own objects. A new field must be added here by
    /// hand.
    /// </summary>
    public void Init(ProjectileInfo other)
    {
        validTargets = other.validTargets;
        hitBehavior = other.hitBehavior;
        specialProjectileFlags = other.specialProjectileFlags;

        onEnterInfo.Init(other.onEnterInfo);
        onTickInfo.Init(other.onTickInfo);
        onExitInfo.Init(other.onExitInfo);

        projectilePrefab = other.projectilePrefab;
        lifetime = other.lifetime;
        armingTime = other.armingTime;

        speed = other.speed;
        // AnimationCurve is a class, so the copy shares the same curve objects with other, and
        // editing a key on one changes both.
        speedGraph = other.speedGraph;

        movementType = other.movementType;
        yAxisEasing = other.yAxisEasing;

        yAxisEasingDuration = other.yAxisEasingDuration;
        yAxisEasingGoal = other.yAxisEasingGoal;
        yAxisEasingGraph = other.yAxisEasingGraph;

        projectileGravity = other.projectileGravity;

        homingTurnSpeed = other.homingTurnSpeed;
        homingTurnSpeedGraph = other.homingTurnSpeedGraph;
        homingBreakAngleThreshold = other.homingBreakAngleThreshold;

        homingTargetAcquisitionRange = other.homingTargetAcquisitionRange;
        homingNoTargetMovementType = other.homingNoTargetMovementType;

        launchAngleOffsetMax = other.launchAngleOffsetMax;
        launchAngleOffsetMin = other.launchAngleOffsetMin;
        initialArcHeightMax = other.initialArcHeightMax;
        initialArcHeightMin = other.initialArcHeightMin;
        mirrorLaunchAngle = other.mirrorLaunchAngle;
        arcingTargetDistance = other.arcingTargetDistance;
        transitionalTime = other.transitionalTime;

        lobbingMaxAngle = other.lobbingMaxAngle;
        lobbingMinAngle = other.lobbingMinAngle;
        lobbingRandomAngleOffset = other.lobbingRandomAngleOffset;

        tickTime = other.tickTime;
        explosionHitbox = other.explosionHitbox;
    }

    public void PoolInit()
    {
        // Fields are zeroed so a reused instance starts blank. Fields not listed here keep
        // whatever the last use left until Init overwrites them.
        validTargets = CombatTargets.NONE;
        hitBehavior = null;
        projectilePrefab = null;
        lifetime = 0;
        armingTime = 0;
        speed = 0;
        yAxisEasing = false;
        projectileGravity = 0f;

        homingTurnSpeed = 0f;
        homingBreakAngleThreshold = 0f;

        homingTargetAcquisitionRange = 0f;
        homingNoTargetMovementType = ProjectileHomingNoTargetFoundMovementType.TARGET_SOURCE;

        launchAngleOffsetMax = 0f;
        launchAngleOffsetMin = 0f;
        initialArcHeightMax = 0f;
        initialArcHeightMin = 0f;
        arcingTargetDistance = 0f;
        transitionalTime = 0f;

        lobbingMaxAngle = 0f;
        lobbingMinAngle = 0f;
        lobbingRandomAngleOffset = 0f;

        tickTime = 0f;
        // The previous attack info references are overwritten, not returned. PoolCleanup is what
        // hands them back, so it must run before a second PoolInit on the same instance.
        onEnterInfo = AddressableSingletonScriptableObject<GenericPoolHandler>.Instance.GetObjFromPool<ProjectileAttackInfo>();
        onTickInfo = AddressableSingletonScriptableObject<GenericPoolHandler>.Instance.GetObjFromPool<ProjectileAttackInfo>();
        onExitInfo = AddressableSingletonScriptableObject<GenericPoolHandler>.Instance.GetObjFromPool<ProjectileAttackInfo>();
    }

    public void PoolCleanup()
    {
        // Returns the infos to the shared pool and nulls the fields. After this, the forwarding
        // properties and Init throw NullReferenceException until PoolInit runs again.
        AddressableSingletonScriptableObject<GenericPoolHandler>.Instance.ReturnObjToPool(onEnterInfo);
        AddressableSingletonScriptableObject<GenericPoolHandler>.Instance.ReturnObjToPool(onTickInfo);
        AddressableSingletonScriptableObject<GenericPoolHandler>.Instance.ReturnObjToPool(onExitInfo);

        onEnterInfo = null;
        onTickInfo = null;
        onExitInfo = null;
    }
}

[System.Serializable]
public class ProjectileAttackInfo : ProxyAttackInfo
{
    public ProjectileAttackInfo() { }
    protected ProjectileAttackInfo(ProjectileAttackInfo copy) : base(copy) { }

    /// <summary>
    /// Takes the base event info and sets targetsHit to 1 for every projectile attack, whatever the
    /// base produced.
    /// </summary>
    public override AttackEventInfo GetAttackEventInfo()
    {
        AttackEventInfo info = base.GetAttackEventInfo();
        info.targetsHit = 1;
        return info;
    }
}

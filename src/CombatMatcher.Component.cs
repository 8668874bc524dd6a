public sealed partial class CombatMatcher {

    /// <summary>
    /// Cache for the AoeCastingHit matcher. It starts null and is filled on the first read of the
    /// property below, and no code here clears it afterwards.
    /// </summary>
    static Entitas.IMatcher<CombatEntity> _matcherAoeCastingHit;

    /// <summary>
    /// Matcher that accepts a combat entity only when it has the component at index
    /// CombatComponentsLookup.AoeCastingHit. Other components on the entity neither help nor block
    /// the match.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> AoeCastingHit {
        get {
            // Null means the matcher has not been built yet. So the matcher is created once per
            // cache field, and every later read skips this block.
            if (_matcherAoeCastingHit == null) 
            {
                // AllOf is typed to return an interface, so the cast to the concrete
                // Entitas.Matcher is what exposes the componentNames field set on the next line.
                // With a single index, AllOf reduces to "has this one component".
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.AoeCastingHit);
                // Entitas uses componentNames when it prints a matcher, so debug text shows the
                // component name instead of the bare index.
                matcher.componentNames = CombatComponentsLookup.componentNames;
                // The matcher is stored only after its names are attached, so the cached instance
                // always carries componentNames.
                _matcherAoeCastingHit = matcher;
            }

            // Every read after the first returns this same instance, so all callers that ask for
            // AoeCastingHit share one matcher object.
            return _matcherAoeCastingHit;
        }
    }

    /// <summary>
    /// Cache slot for AoeColliderType; it stays null until the getter's first call.
    /// </summary>
    static Entitas.IMatcher<CombatEntity> _matcherAoeColliderType;

    /// <summary>
    /// Matches entities carrying the AoeColliderType component. It is built on first access in the
    /// same way as AoeCastingHit above.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> AoeColliderType {
        get {
            if (_matcherAoeColliderType == null) 
            {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.AoeColliderType);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherAoeColliderType = matcher;
            }

            return _matcherAoeColliderType;
        }
    }

    /// <summary>
    /// Holds the AoeCollision matcher once it has been built.
    /// </summary>
    static Entitas.IMatcher<CombatEntity> _matcherAoeCollision;

    /// <summary>
    /// Single-component match. An entity with AoeCollision and Position passes, while one with only
    /// Position fails, because AllOf checks just the AoeCollision index.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> AoeCollision {
        get {
            if (_matcherAoeCollision == null) 
            {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.AoeCollision);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherAoeCollision = matcher;
            }

            return _matcherAoeCollision;
        }
    }

    /// <summary>
    /// Cache slot for AoeInfo, written once by the getter below.
    /// </summary>
    static Entitas.IMatcher<CombatEntity> _matcherAoeInfo;

    /// <summary>
    /// Returns the cached AoeInfo matcher and creates it on the first call. The null test inside is
    /// the only guard, so reading the property never rebuilds a matcher that already exists.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> AoeInfo {
        get {
            if (_matcherAoeInfo == null) 
            {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.AoeInfo);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherAoeInfo = matcher;
            }

            return _matcherAoeInfo;
        }
    }

    /// <summary>
    /// Backing cache for AoeTick.
    /// </summary>
    static Entitas.IMatcher<CombatEntity> _matcherAoeTick;

    /// <summary>
    /// Matches entities whose component set includes CombatComponentsLookup.AoeTick. The lookup
    /// index is read once, when the matcher is first built.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> AoeTick {
        get {
            if (_matcherAoeTick == null) 
            {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.AoeTick);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherAoeTick = matcher;
            }

            return _matcherAoeTick;
        }
    }

    /// <summary>
    /// Cache for AoeTickingHit. It is separate from the AoeCastingHit cache, so each property keeps
    /// its own instance.
    /// </summary>
    static Entitas.IMatcher<CombatEntity> _matcherAoeTickingHit;

    /// <summary>
    /// An entity matches when the AoeTickingHit component is present, whatever else it carries.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> AoeTickingHit {
        get {
            if (_matcherAoeTickingHit == null) 
            {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.AoeTickingHit);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherAoeTickingHit = matcher;
            }

            return _matcherAoeTickingHit;
        }
    }

    /// <summary>
    /// Cache for the Attack matcher.
    /// </summary>
    static Entitas.IMatcher<CombatEntity> _matcherAttack;

    /// <summary>
    /// Lazily built Attack matcher. The first read pays for allocation and name setup; later reads
    /// only test the field and return it.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> Attack {
        get {
            if (_matcherAttack == null) 
            {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.Attack);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherAttack = matcher;
            }

            return _matcherAttack;
        }
    }

    /// <summary>
    /// Cache for AttackEventInfo.
    /// </summary>
    static Entitas.IMatcher<CombatEntity> _matcherAttackEventInfo;

    /// <summary>
    /// Matches entities that hold AttackEventInfo. componentNames is attached before caching, so
    /// printed forms of this matcher name the component.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> AttackEventInfo {
        get {
            if (_matcherAttackEventInfo == null) 
            {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.AttackEventInfo);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherAttackEventInfo = matcher;
            }

            return _matcherAttackEventInfo;
        }
    }

    /// <summary>
    /// Cache for Collision.
    /// </summary>
    static Entitas.IMatcher<CombatEntity> _matcherCollision;

    /// <summary>
    /// Accepts an entity that has the Collision component. It does not test CollisionEnter or
    /// CollisionExit, which have their own matchers below.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> Collision {
        get {
            if (_matcherCollision == null) 
            {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.Collision);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherCollision = matcher;
            }

            return _matcherCollision;
        }
    }

    /// <summary>
    /// Cache for CollisionEnter.
    /// </summary>
    static Entitas.IMatcher<CombatEntity> _matcherCollisionEnter;

    /// <summary>
    /// Checks the CollisionEnter component alone. To require it together with Collision, combine
    /// both through the CombatMatcher.AllOf overload that takes matchers.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> CollisionEnter {
        get {
            if (_matcherCollisionEnter == null) 
            {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.CollisionEnter);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherCollisionEnter = matcher;
            }

            return _matcherCollisionEnter;
        }
    }

    /// <summary>
    /// Cache for CollisionExit.
    /// </summary>
    static Entitas.IMatcher<CombatEntity> _matcherCollisionExit;

    /// <summary>
    /// Built on first read and reused afterwards; it matches entities that hold CollisionExit.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> CollisionExit {
        get {
            if (_matcherCollisionExit == null) 
            {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.CollisionExit);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherCollisionExit = matcher;
            }

            return _matcherCollisionExit;
        }
    }

    /// <summary>
    /// Cache for the CombatAgent matcher.
    /// </summary>
    static Entitas.IMatcher<CombatEntity> _matcherCombatAgent;

    /// <summary>
    /// Matches on CombatAgent only, so an entity with CombatAgentList but no CombatAgent does not
    /// pass.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> CombatAgent {
        get {
            if (_matcherCombatAgent == null) 
            {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.CombatAgent);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherCombatAgent = matcher;
            }

            return _matcherCombatAgent;
        }
    }

    /// <summary>
    /// Cache for CombatAgentList.
    /// </summary>
    static Entitas.IMatcher<CombatEntity> _matcherCombatAgentList;

    /// <summary>
    /// Lazily created matcher for entities that hold CombatAgentList.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> CombatAgentList {
        get {
            if (_matcherCombatAgentList == null) 
            {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.CombatAgentList);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherCombatAgentList = matcher;
            }

            return _matcherCombatAgentList;
        }
    }

    /// <summary>
    /// Cache for CombatDestroyedListener.
    /// </summary>
    static Entitas.IMatcher<CombatEntity> _matcherCombatDestroyedListener;

    /// <summary>
    /// Matches entities carrying the CombatDestroyedListener component. Like every matcher here, it
    /// checks that the component is present, not what data it holds.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> CombatDestroyedListener {
        get {
            if (_matcherCombatDestroyedListener == null) 
            {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.CombatDestroyedListener);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherCombatDestroyedListener = matcher;
            }

            return _matcherCombatDestroyedListener;
        }
    }

    /// <summary>
    /// Cache for CombatEvent.
    /// </summary>
    static Entitas.IMatcher<CombatEntity> _matcherCombatEvent;

    /// <summary>
    /// Matcher for entities that hold CombatEvent, created once and then shared.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> CombatEvent {
        get {
            if (_matcherCombatEvent == null) 
            {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.CombatEvent);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherCombatEvent = matcher;
            }

            return _matcherCombatEvent;
        }
    }

    /// <summary>
    /// Cache for CombatLog.
    /// </summary>
    static Entitas.IMatcher<CombatEntity> _matcherCombatLog;

    /// <summary>
    /// Accepts entities that have the CombatLog component.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> CombatLog {
        get {
            if (_matcherCombatLog == null) 
            {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.CombatLog);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherCombatLog = matcher;
            }

            return _matcherCombatLog;
        }
    }

    /// <summary>
    /// Cache for CombatProxyAgent.
    /// </summary>
    static Entitas.IMatcher<CombatEntity> _matcherCombatProxyAgent;

    /// <summary>
    /// Matches entities that hold CombatProxyAgent. It is unrelated to the CombatAgent matcher,
    /// which tests a different index.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> CombatProxyAgent {
        get {
            if (_matcherCombatProxyAgent == null) 
            {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.CombatProxyAgent);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherCombatProxyAgent = matcher;
            }

            return _matcherCombatProxyAgent;
        }
    }

    /// <summary>
    /// Cache for CriticalHit.
    /// </summary>
    static Entitas.IMatcher<CombatEntity> _matcherCriticalHit;

    /// <summary>
    /// Matches entities that have CriticalHit. An entity gains or loses the match as that component
    /// is added to it or removed from it.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> CriticalHit {
        get {
            if (_matcherCriticalHit == null) 
            {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.CriticalHit);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherCriticalHit = matcher;
            }

            return _matcherCriticalHit;
        }
    }

    /// <summary>
    /// Cache for DeathKnockback.
    /// </summary>
    static Entitas.IMatcher<CombatEntity> _matcherDeathKnockback;

    /// <summary>
    /// Tests only the DeathKnockback index, so a Knockback component on the same entity has no
    /// effect on this match.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> DeathKnockback {
        get {
            if (_matcherDeathKnockback == null) 
            {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.DeathKnockback);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherDeathKnockback = matcher;
            }

            return _matcherDeathKnockback;
        }
    }

    /// <summary>
    /// Cache for Delay.
    /// </summary>
    static Entitas.IMatcher<CombatEntity> _matcherDelay;

    /// <summary>
    /// Matcher for entities that hold Delay, built on the first call.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> Delay {
        get {
            if (_matcherDelay == null) 
            {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.Delay);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherDelay = matcher;
            }

            return _matcherDelay;
        }
    }

    /// <summary>
    /// Cache for the Destroyed matcher.
    /// </summary>
    static Entitas.IMatcher<CombatEntity> _matcherDestroyed;

    /// <summary>
    /// Matches entities flagged with Destroyed. DestroyDestroyedCombatSystem builds its group from
    /// this matcher and destroys every member during cleanup.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> Destroyed {
        get {
            if (_matcherDestroyed == null) 
            {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.Destroyed);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherDestroyed = matcher;
            }

            return _matcherDestroyed;
        }
    }

    /// <summary>
    /// Cache for DestructibleHitEvent.
    /// </summary>
    static Entitas.IMatcher<CombatEntity> _matcherDestructibleHitEvent;

    /// <summary>
    /// Matches entities that hold DestructibleHitEvent, with the same lazy creation as the other
    /// properties.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> DestructibleHitEvent {
        get {
            if (_matcherDestructibleHitEvent == null) 
            {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.DestructibleHitEvent);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherDestructibleHitEvent = matcher;
            }

            return _matcherDestructibleHitEvent;
        }
    }

    /// <summary>
    /// Cache for Direction.
    /// </summary>
    static Entitas.IMatcher<CombatEntity> _matcherDirection;

    /// <summary>
    /// Matches entities that have the Direction component.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> Direction {
        get {
            if (_matcherDirection == null) 
            {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.Direction);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherDirection = matcher;
            }

            return _matcherDirection;
        }
    }

    /// <summary>
    /// Cache for EnemyAllegiance.
    /// </summary>
    static Entitas.IMatcher<CombatEntity> _matcherEnemyAllegiance;

    /// <summary>
    /// Matches entities that hold EnemyAllegiance. PlayerAllegiance has its own matcher, and an
    /// entity holding both components would match both.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> EnemyAllegiance {
        get {
            if (_matcherEnemyAllegiance == null) 
            {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.EnemyAllegiance);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherEnemyAllegiance = matcher;
            }

            return _matcherEnemyAllegiance;
        }
    }

    /// <summary>
    /// Cache for EnemyOwnedProxy.
    /// </summary>
    static Entitas.IMatcher<CombatEntity> _matcherEnemyOwnedProxy;

    /// <summary>
    /// Matches entities that hold EnemyOwnedProxy, independently of the PlayerOwnedProxy matcher.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> EnemyOwnedProxy {
        get {
            if (_matcherEnemyOwnedProxy == null) 
            {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.EnemyOwnedProxy);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherEnemyOwnedProxy = matcher;
            }

            return _matcherEnemyOwnedProxy;
        }
    }

    /// <summary>
    /// Cache for FixedEventValue.
    /// </summary>
    static Entitas.IMatcher<CombatEntity> _matcherFixedEventValue;

    /// <summary>
    /// Matcher for entities that hold FixedEventValue, created once.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> FixedEventValue {
        get {
            if (_matcherFixedEventValue == null) 
            {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.FixedEventValue);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherFixedEventValue = matcher;
            }

            return _matcherFixedEventValue;
        }
    }

    /// <summary>
    /// Cache for HitTarget.
    /// </summary>
    static Entitas.IMatcher<CombatEntity> _matcherHitTarget;

    /// <summary>
    /// Matches entities that hold HitTarget. The separate Target and TargetList matchers check
    /// other indices.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> HitTarget {
        get {
            if (_matcherHitTarget == null) 
            {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.HitTarget);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherHitTarget = matcher;
            }

            return _matcherHitTarget;
        }
    }

    /// <summary>
    /// Cache for Inactive.
    /// </summary>
    static Entitas.IMatcher<CombatEntity> _matcherInactive;

    /// <summary>
    /// Matches entities that hold the Inactive component, built on first read.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> Inactive {
        get {
            if (_matcherInactive == null) 
            {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.Inactive);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherInactive = matcher;
            }

            return _matcherInactive;
        }
    }

    /// <summary>
    /// Cache for IntCounter.
    /// </summary>
    static Entitas.IMatcher<CombatEntity> _matcherIntCounter;

    /// <summary>
    /// Matches entities that have IntCounter.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> IntCounter {
        get {
            if (_matcherIntCounter == null) 
            {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.IntCounter);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherIntCounter = matcher;
            }

            return _matcherIntCounter;
        }
    }

    /// <summary>
    /// Cache for Knockback.
    /// </summary>
    static Entitas.IMatcher<CombatEntity> _matcherKnockback;

    /// <summary>
    /// Lazily built matcher for entities that hold Knockback. DeathKnockback is not included.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> Knockback {
        get {
            if (_matcherKnockback == null) 
            {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.Knockback);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherKnockback = matcher;
            }

            return _matcherKnockback;
        }
    }

    /// <summary>
    /// Cache for Mana.
    /// </summary>
    static Entitas.IMatcher<CombatEntity> _matcherMana;

    /// <summary>
    /// Matches entities that have the Mana component. To require ManaRegen as well, combine the two
    /// with CombatMatcher.AllOf.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> Mana {
        get {
            if (_matcherMana == null) 
            {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.Mana);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherMana = matcher;
            }

            return _matcherMana;
        }
    }

    /// <summary>
    /// Cache for ManaRegen.
    /// </summary>
    static Entitas.IMatcher<CombatEntity> _matcherManaRegen;

    /// <summary>
    /// Matches entities that hold ManaRegen, whether or not they also hold Mana.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> ManaRegen {
        get {
            if (_matcherManaRegen == null) 
            {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.ManaRegen);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherManaRegen = matcher;
            }

            return _matcherManaRegen;
        }
    }

    /// <summary>
    /// Cache for NotEnoughManaEvent.
    /// </summary>
    static Entitas.IMatcher<CombatEntity> _matcherNotEnoughManaEvent;

    /// <summary>
    /// Matches entities that hold NotEnoughManaEvent; it is created on first access.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> NotEnoughManaEvent {
        get {
            if (_matcherNotEnoughManaEvent == null) 
            {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.NotEnoughManaEvent);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherNotEnoughManaEvent = matcher;
            }

            return _matcherNotEnoughManaEvent;
        }
    }

    /// <summary>
    /// Cache for OnReviveCallback.
    /// </summary>
    static Entitas.IMatcher<CombatEntity> _matcherOnReviveCallback;

    /// <summary>
    /// Matches entities that hold OnReviveCallback. Only presence is tested, not the callback the
    /// component holds.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> OnReviveCallback {
        get {
            if (_matcherOnReviveCallback == null) 
            {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.OnReviveCallback);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherOnReviveCallback = matcher;
            }

            return _matcherOnReviveCallback;
        }
    }

    /// <summary>
    /// Cache for PlayerAllegiance.
    /// </summary>
    static Entitas.IMatcher<CombatEntity> _matcherPlayerAllegiance;

    /// <summary>
    /// Matches entities that hold PlayerAllegiance, the counterpart of the EnemyAllegiance matcher
    /// above.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> PlayerAllegiance {
        get {
            if (_matcherPlayerAllegiance == null) 
            {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.PlayerAllegiance);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherPlayerAllegiance = matcher;
            }

            return _matcherPlayerAllegiance;
        }
    }

    /// <summary>
    /// Cache for PlayerOwnedProxy.
    /// </summary>
    static Entitas.IMatcher<CombatEntity> _matcherPlayerOwnedProxy;

    /// <summary>
    /// Matches entities that hold PlayerOwnedProxy.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> PlayerOwnedProxy {
        get {
            if (_matcherPlayerOwnedProxy == null) 
            {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.PlayerOwnedProxy);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherPlayerOwnedProxy = matcher;
            }

            return _matcherPlayerOwnedProxy;
        }
    }

    /// <summary>
    /// Cache for Position.
    /// </summary>
    static Entitas.IMatcher<CombatEntity> _matcherPosition;

    /// <summary>
    /// Matches entities that have Position. The TargetPosition component sits at a different index
    /// and does not satisfy this matcher.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> Position {
        get {
            if (_matcherPosition == null) 
            {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.Position);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherPosition = matcher;
            }

            return _matcherPosition;
        }
    }

    /// <summary>
    /// Cache for ProjectileCollision.
    /// </summary>
    static Entitas.IMatcher<CombatEntity> _matcherProjectileCollision;

    /// <summary>
    /// Matches entities that hold ProjectileCollision. It is separate from the Collision and
    /// AoeCollision matchers.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> ProjectileCollision {
        get {
            if (_matcherProjectileCollision == null) 
            {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.ProjectileCollision);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherProjectileCollision = matcher;
            }

            return _matcherProjectileCollision;
        }
    }

    /// <summary>
    /// Cache for ProjectileInfo.
    /// </summary>
    static Entitas.IMatcher<CombatEntity> _matcherProjectileInfo;

    /// <summary>
    /// Matches entities that hold ProjectileInfo, built once and reused.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> ProjectileInfo {
        get {
            if (_matcherProjectileInfo == null) 
            {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.ProjectileInfo);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherProjectileInfo = matcher;
            }

            return _matcherProjectileInfo;
        }
    }

    /// <summary>
    /// Cache for ProjectileReference.
    /// </summary>
    static Entitas.IMatcher<CombatEntity> _matcherProjectileReference;

    /// <summary>
    /// Matches entities that hold ProjectileReference.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> ProjectileReference {
        get {
            if (_matcherProjectileReference == null) 
            {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.ProjectileReference);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherProjectileReference = matcher;
            }

            return _matcherProjectileReference;
        }
    }

    /// <summary>
    /// Cache for ProxyTargetAllies.
    /// </summary>
    static Entitas.IMatcher<CombatEntity> _matcherProxyTargetAllies;

    /// <summary>
    /// Matches entities that hold ProxyTargetAllies. The three ProxyTarget matchers each test their
    /// own index, so an entity can match any combination of them.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> ProxyTargetAllies {
        get {
            if (_matcherProxyTargetAllies == null) 
            {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.ProxyTargetAllies);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherProxyTargetAllies = matcher;
            }

            return _matcherProxyTargetAllies;
        }
    }

    /// <summary>
    /// Cache for ProxyTargetEnemies.
    /// </summary>
    static Entitas.IMatcher<CombatEntity> _matcherProxyTargetEnemies;

    /// <summary>
    /// Matches entities that hold ProxyTargetEnemies.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> ProxyTargetEnemies {
        get {
            if (_matcherProxyTargetEnemies == null) 
            {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.ProxyTargetEnemies);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherProxyTargetEnemies = matcher;
            }

            return _matcherProxyTargetEnemies;
        }
    }

    /// <summary>
    /// Cache for ProxyTargetSelf.
    /// </summary>
    static Entitas.IMatcher<CombatEntity> _matcherProxyTargetSelf;

    /// <summary>
    /// Matches entities that hold ProxyTargetSelf.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> ProxyTargetSelf {
        get {
            if (_matcherProxyTargetSelf == null) 
            {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.ProxyTargetSelf);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherProxyTargetSelf = matcher;
            }

            return _matcherProxyTargetSelf;
        }
    }

    /// <summary>
    /// Cache for ShipCannonAttackConfig.
    /// </summary>
    static Entitas.IMatcher<CombatEntity> _matcherShipCannonAttackConfig;

    /// <summary>
    /// Matches entities that hold ShipCannonAttackConfig, with no check on ShipSpecialAttackConfig.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> ShipCannonAttackConfig {
        get {
            if (_matcherShipCannonAttackConfig == null) 
            {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.ShipCannonAttackConfig);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherShipCannonAttackConfig = matcher;
            }

            return _matcherShipCannonAttackConfig;
        }
    }

    /// <summary>
    /// Cache for ShipSpecialAttackConfig.
    /// </summary>
    static Entitas.IMatcher<CombatEntity> _matcherShipSpecialAttackConfig;

    /// <summary>
    /// Matches entities that hold ShipSpecialAttackConfig.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> ShipSpecialAttackConfig {
        get {
            if (_matcherShipSpecialAttackConfig == null) 
            {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.ShipSpecialAttackConfig);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherShipSpecialAttackConfig = matcher;
            }

            return _matcherShipSpecialAttackConfig;
        }
    }

    /// <summary>
    /// Cache for Source.
    /// </summary>
    static Entitas.IMatcher<CombatEntity> _matcherSource;

    /// <summary>
    /// Matches entities that hold Source. SourceTransform is a separate index with its own matcher.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> Source {
        get {
            if (_matcherSource == null) 
            {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.Source);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherSource = matcher;
            }

            return _matcherSource;
        }
    }

    /// <summary>
    /// Cache for SourceTransform.
    /// </summary>
    static Entitas.IMatcher<CombatEntity> _matcherSourceTransform;

    /// <summary>
    /// Matches entities that hold SourceTransform.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> SourceTransform {
        get {
            if (_matcherSourceTransform == null) 
            {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.SourceTransform);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherSourceTransform = matcher;
            }

            return _matcherSourceTransform;
        }
    }

    /// <summary>
    /// Cache for Target.
    /// </summary>
    static Entitas.IMatcher<CombatEntity> _matcherTarget;

    /// <summary>
    /// Matches entities that hold Target. An entity with only TargetList, TargetPosition or
    /// TargetTransform does not pass.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> Target {
        get {
            if (_matcherTarget == null) 
            {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.Target);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherTarget = matcher;
            }

            return _matcherTarget;
        }
    }

    /// <summary>
    /// Cache for TargetList.
    /// </summary>
    static Entitas.IMatcher<CombatEntity> _matcherTargetList;

    /// <summary>
    /// Matches entities that hold TargetList.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> TargetList {
        get {
            if (_matcherTargetList == null) 
            {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.TargetList);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherTargetList = matcher;
            }

            return _matcherTargetList;
        }
    }

    /// <summary>
    /// Cache for TargetPosition.
    /// </summary>
    static Entitas.IMatcher<CombatEntity> _matcherTargetPosition;

    /// <summary>
    /// Matches entities that hold TargetPosition.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> TargetPosition {
        get {
            if (_matcherTargetPosition == null) 
            {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.TargetPosition);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherTargetPosition = matcher;
            }

            return _matcherTargetPosition;
        }
    }

    /// <summary>
    /// Cache for TargetTransform.
    /// </summary>
    static Entitas.IMatcher<CombatEntity> _matcherTargetTransform;

    /// <summary>
    /// Matches entities that hold TargetTransform.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> TargetTransform {
        get {
            if (_matcherTargetTransform == null) 
            {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.TargetTransform);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherTargetTransform = matcher;
            }

            return _matcherTargetTransform;
        }
    }

    /// <summary>
    /// Cache for TimedBuff.
    /// </summary>
    static Entitas.IMatcher<CombatEntity> _matcherTimedBuff;

    /// <summary>
    /// Matches entities that hold TimedBuff, created on the first read.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> TimedBuff {
        get {
            if (_matcherTimedBuff == null) 
            {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.TimedBuff);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherTimedBuff = matcher;
            }

            return _matcherTimedBuff;
        }
    }

    /// <summary>
    /// Cache for UpdatedManaEvent.
    /// </summary>
    static Entitas.IMatcher<CombatEntity> _matcherUpdatedManaEvent;

    /// <summary>
    /// Matches entities that hold UpdatedManaEvent. The AnyUpdatedManaEventListener matcher checks
    /// a different index.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> UpdatedManaEvent {
        get {
            if (_matcherUpdatedManaEvent == null) 
            {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.UpdatedManaEvent);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherUpdatedManaEvent = matcher;
            }

            return _matcherUpdatedManaEvent;
        }
    }

    /// <summary>
    /// Cache for WeaponSwingNumber.
    /// </summary>
    static Entitas.IMatcher<CombatEntity> _matcherWeaponSwingNumber;

    /// <summary>
    /// Matches entities that hold WeaponSwingNumber. This getter follows the same build-once,
    /// return-cached pattern as all the properties above.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> WeaponSwingNumber {
        get {
            if (_matcherWeaponSwingNumber == null) 
            {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.WeaponSwingNumber);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherWeaponSwingNumber = matcher;
            }

            return _matcherWeaponSwingNumber;
        }
    }
}

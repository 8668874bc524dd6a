/// <summary>
/// Supplies cached Entitas matchers for the AI context, one for each component index taken from
/// AIComponentsLookup, plus pass-through factories for combined AllOf and AnyOf matchers. Each
/// property builds its single-component AllOf matcher on first read, attaches the lookup's name
/// table, and stores it in a static field so later reads return that same instance. Systems pass
/// these matchers to the AI context's GetGroup to collect the entities that carry the component, as
/// DestroyDestroyedAISystem does with Destroyed. Because the cache is static, the matcher objects
/// are shared process-wide rather than held per context.
/// </summary>
public sealed class AIMatcher {

    /// <summary>
    /// Null until AggroCounter is first read; after that it holds the one matcher instance the
    /// property returns.
    /// </summary>
    static Entitas.IMatcher<AIEntity> _matcherAggroCounter;

    public static Entitas.IMatcher<AIEntity> AggroCounter {
        get {
            // A null field is the only sign that the matcher has not been built yet, so the
            // construction below runs on the first read and later reads skip straight to the
            // return.
            if (_matcherAggroCounter == null) {
                // The cast to the concrete Matcher<AIEntity> is needed because componentNames is
                // set on that class and is not exposed by the interface type AllOf returns.
                var matcher = (Entitas.Matcher<AIEntity>)Entitas.Matcher<AIEntity>.AllOf(AIComponentsLookup.AggroCounter);
                // Attaches the name table indexed the same way as AIComponentsLookup's constants,
                // so the matcher's text form can show a component name such as AggroCounter
                // instead of a bare number.
                matcher.componentNames = AIComponentsLookup.componentNames;
                // Stored only after componentNames is set, so a read that finds the field non-null
                // gets a matcher that already has its names.
                _matcherAggroCounter = matcher;
            }

            return _matcherAggroCounter;
        }
    }

    static Entitas.IMatcher<AIEntity> _matcherAIDestroyedListener;

    /// <summary>
    /// Matches AI entities holding the AIDestroyedListener component, built lazily the same way as
    /// AggroCounter.
    /// </summary>
    public static Entitas.IMatcher<AIEntity> AIDestroyedListener {
        get {
            if (_matcherAIDestroyedListener == null) {
                var matcher = (Entitas.Matcher<AIEntity>)Entitas.Matcher<AIEntity>.AllOf(AIComponentsLookup.AIDestroyedListener);
                matcher.componentNames = AIComponentsLookup.componentNames;
                _matcherAIDestroyedListener = matcher;
            }

            return _matcherAIDestroyedListener;
        }
    }

    static Entitas.IMatcher<AIEntity> _matcherAIEntity;

    /// <summary>
    /// Matches entities with the AIEntity component, built and cached on first read.
    /// </summary>
    public static Entitas.IMatcher<AIEntity> AIEntity {
        get {
            if (_matcherAIEntity == null) {
                var matcher = (Entitas.Matcher<AIEntity>)Entitas.Matcher<AIEntity>.AllOf(AIComponentsLookup.AIEntity);
                matcher.componentNames = AIComponentsLookup.componentNames;
                _matcherAIEntity = matcher;
            }

            return _matcherAIEntity;
        }
    }

    static Entitas.IMatcher<AIEntity> _matcherAIState;

    /// <summary>
    /// Matches entities that have an AIState component, built and cached on first read.
    /// </summary>
    public static Entitas.IMatcher<AIEntity> AIState {
        get {
            if (_matcherAIState == null) {
                var matcher = (Entitas.Matcher<AIEntity>)Entitas.Matcher<AIEntity>.AllOf(AIComponentsLookup.AIState);
                matcher.componentNames = AIComponentsLookup.componentNames;
                _matcherAIState = matcher;
            }

            return _matcherAIState;
        }
    }

    static Entitas.IMatcher<AIEntity> _matcherCooldown;

    /// <summary>
    /// Matches entities holding a Cooldown component, cached after the first read.
    /// </summary>
    public static Entitas.IMatcher<AIEntity> Cooldown {
        get {
            if (_matcherCooldown == null) {
                var matcher = (Entitas.Matcher<AIEntity>)Entitas.Matcher<AIEntity>.AllOf(AIComponentsLookup.Cooldown);
                matcher.componentNames = AIComponentsLookup.componentNames;
                _matcherCooldown = matcher;
            }

            return _matcherCooldown;
        }
    }

    static Entitas.IMatcher<AIEntity> _matcherCulledVisuals;

    /// <summary>
    /// Matches entities with the CulledVisuals component, cached after the first read.
    /// </summary>
    public static Entitas.IMatcher<AIEntity> CulledVisuals {
        get {
            if (_matcherCulledVisuals == null) {
                var matcher = (Entitas.Matcher<AIEntity>)Entitas.Matcher<AIEntity>.AllOf(AIComponentsLookup.CulledVisuals);
                matcher.componentNames = AIComponentsLookup.componentNames;
                _matcherCulledVisuals = matcher;
            }

            return _matcherCulledVisuals;
        }
    }

    static Entitas.IMatcher<AIEntity> _matcherCurrentlyExecuting;

    /// <summary>
    /// Matches entities with the CurrentlyExecuting component, cached after the first read.
    /// </summary>
    public static Entitas.IMatcher<AIEntity> CurrentlyExecuting {
        get {
            if (_matcherCurrentlyExecuting == null) {
                var matcher = (Entitas.Matcher<AIEntity>)Entitas.Matcher<AIEntity>.AllOf(AIComponentsLookup.CurrentlyExecuting);
                matcher.componentNames = AIComponentsLookup.componentNames;
                _matcherCurrentlyExecuting = matcher;
            }

            return _matcherCurrentlyExecuting;
        }
    }

    static Entitas.IMatcher<AIEntity> _matcherDestroyed;

    /// <summary>
    /// DestroyDestroyedAISystem groups on this matcher to find the AI entities it destroys during
    /// cleanup.
    /// </summary>
    public static Entitas.IMatcher<AIEntity> Destroyed {
        get {
            if (_matcherDestroyed == null) {
                var matcher = (Entitas.Matcher<AIEntity>)Entitas.Matcher<AIEntity>.AllOf(AIComponentsLookup.Destroyed);
                matcher.componentNames = AIComponentsLookup.componentNames;
                _matcherDestroyed = matcher;
            }

            return _matcherDestroyed;
        }
    }

    static Entitas.IMatcher<AIEntity> _matcherExecutingAttackState;

    /// <summary>
    /// Matches entities holding ExecutingAttackState, cached after the first read.
    /// </summary>
    public static Entitas.IMatcher<AIEntity> ExecutingAttackState {
        get {
            if (_matcherExecutingAttackState == null) {
                var matcher = (Entitas.Matcher<AIEntity>)Entitas.Matcher<AIEntity>.AllOf(AIComponentsLookup.ExecutingAttackState);
                matcher.componentNames = AIComponentsLookup.componentNames;
                _matcherExecutingAttackState = matcher;
            }

            return _matcherExecutingAttackState;
        }
    }

    static Entitas.IMatcher<AIEntity> _matcherGameEntity;

    /// <summary>
    /// Matches AI entities that hold a GameEntity component, cached after the first read.
    /// </summary>
    public static Entitas.IMatcher<AIEntity> GameEntity {
        get {
            if (_matcherGameEntity == null) {
                var matcher = (Entitas.Matcher<AIEntity>)Entitas.Matcher<AIEntity>.AllOf(AIComponentsLookup.GameEntity);
                matcher.componentNames = AIComponentsLookup.componentNames;
                _matcherGameEntity = matcher;
            }

            return _matcherGameEntity;
        }
    }

    static Entitas.IMatcher<AIEntity> _matcherId;

    /// <summary>
    /// Matches entities with an Id component, cached after the first read.
    /// </summary>
    public static Entitas.IMatcher<AIEntity> Id {
        get {
            if (_matcherId == null) {
                var matcher = (Entitas.Matcher<AIEntity>)Entitas.Matcher<AIEntity>.AllOf(AIComponentsLookup.Id);
                matcher.componentNames = AIComponentsLookup.componentNames;
                _matcherId = matcher;
            }

            return _matcherId;
        }
    }

    static Entitas.IMatcher<AIEntity> _matcherMonsterAttackConfig;

    /// <summary>
    /// Matches entities holding MonsterAttackConfig, cached after the first read.
    /// </summary>
    public static Entitas.IMatcher<AIEntity> MonsterAttackConfig {
        get {
            if (_matcherMonsterAttackConfig == null) {
                var matcher = (Entitas.Matcher<AIEntity>)Entitas.Matcher<AIEntity>.AllOf(AIComponentsLookup.MonsterAttackConfig);
                matcher.componentNames = AIComponentsLookup.componentNames;
                _matcherMonsterAttackConfig = matcher;
            }

            return _matcherMonsterAttackConfig;
        }
    }

    static Entitas.IMatcher<AIEntity> _matcherMonsterMainAttack;

    /// <summary>
    /// Matches entities holding MonsterMainAttack, cached after the first read.
    /// </summary>
    public static Entitas.IMatcher<AIEntity> MonsterMainAttack {
        get {
            if (_matcherMonsterMainAttack == null) {
                var matcher = (Entitas.Matcher<AIEntity>)Entitas.Matcher<AIEntity>.AllOf(AIComponentsLookup.MonsterMainAttack);
                matcher.componentNames = AIComponentsLookup.componentNames;
                _matcherMonsterMainAttack = matcher;
            }

            return _matcherMonsterMainAttack;
        }
    }

    static Entitas.IMatcher<AIEntity> _matcherSelectedAttack;

    /// <summary>
    /// Matches entities with a SelectedAttack component, cached after the first read.
    /// </summary>
    public static Entitas.IMatcher<AIEntity> SelectedAttack {
        get {
            if (_matcherSelectedAttack == null) {
                var matcher = (Entitas.Matcher<AIEntity>)Entitas.Matcher<AIEntity>.AllOf(AIComponentsLookup.SelectedAttack);
                matcher.componentNames = AIComponentsLookup.componentNames;
                _matcherSelectedAttack = matcher;
            }

            return _matcherSelectedAttack;
        }
    }

    static Entitas.IMatcher<AIEntity> _matcherSelectedMainAttack;

    /// <summary>
    /// Matches entities with SelectedMainAttack, cached after the first read.
    /// </summary>
    public static Entitas.IMatcher<AIEntity> SelectedMainAttack {
        get {
            if (_matcherSelectedMainAttack == null) {
                var matcher = (Entitas.Matcher<AIEntity>)Entitas.Matcher<AIEntity>.AllOf(AIComponentsLookup.SelectedMainAttack);
                matcher.componentNames = AIComponentsLookup.componentNames;
                _matcherSelectedMainAttack = matcher;
            }

            return _matcherSelectedMainAttack;
        }
    }

    static Entitas.IMatcher<AIEntity> _matcherTargetGameEntity;

    /// <summary>
    /// Matches entities holding TargetGameEntity, cached after the first read.
    /// </summary>
    public static Entitas.IMatcher<AIEntity> TargetGameEntity {
        get {
            if (_matcherTargetGameEntity == null) {
                var matcher = (Entitas.Matcher<AIEntity>)Entitas.Matcher<AIEntity>.AllOf(AIComponentsLookup.TargetGameEntity);
                matcher.componentNames = AIComponentsLookup.componentNames;
                _matcherTargetGameEntity = matcher;
            }

            return _matcherTargetGameEntity;
        }
    }

    static Entitas.IMatcher<AIEntity> _matcherTargetsInRange;

    /// <summary>
    /// Matches entities with a TargetsInRange component, cached after the first read.
    /// </summary>
    public static Entitas.IMatcher<AIEntity> TargetsInRange {
        get {
            if (_matcherTargetsInRange == null) {
                var matcher = (Entitas.Matcher<AIEntity>)Entitas.Matcher<AIEntity>.AllOf(AIComponentsLookup.TargetsInRange);
                matcher.componentNames = AIComponentsLookup.componentNames;
                _matcherTargetsInRange = matcher;
            }

            return _matcherTargetsInRange;
        }
    }

    static Entitas.IMatcher<AIEntity> _matcherTrigger;

    /// <summary>
    /// Matches entities with the Trigger component, cached after the first read.
    /// </summary>
    public static Entitas.IMatcher<AIEntity> Trigger {
        get {
            if (_matcherTrigger == null) {
                var matcher = (Entitas.Matcher<AIEntity>)Entitas.Matcher<AIEntity>.AllOf(AIComponentsLookup.Trigger);
                matcher.componentNames = AIComponentsLookup.componentNames;
                _matcherTrigger = matcher;
            }

            return _matcherTrigger;
        }
    }

    /// <summary>
    /// Builds a new matcher on every call, without caching and without the name table; an entity
    /// matches only when it has every listed index, so AllOf(AIComponentsLookup.AIState,
    /// AIComponentsLookup.Cooldown) needs both components.
    /// </summary>
    public static Entitas.IAllOfMatcher<AIEntity> AllOf(params int[] indices) {
        return Entitas.Matcher<AIEntity>.AllOf(indices);
    }

    /// <summary>
    /// Combines the component indices of the given matchers, so AllOf(AIMatcher.AIState,
    /// AIMatcher.Cooldown) requires both components, the same as the index form.
    /// </summary>
    public static Entitas.IAllOfMatcher<AIEntity> AllOf(params Entitas.IMatcher<AIEntity>[] matchers) {
        return Entitas.Matcher<AIEntity>.AllOf(matchers);
    }

    /// <summary>
    /// An entity matches when it has at least one of the listed indices; like AllOf, a fresh
    /// matcher is returned on each call.
    /// </summary>
    public static Entitas.IAnyOfMatcher<AIEntity> AnyOf(params int[] indices) {
        return Entitas.Matcher<AIEntity>.AnyOf(indices);
    }

    /// <summary>
    /// Matcher form of AnyOf: an entity with either AIState or Cooldown satisfies
    /// AnyOf(AIMatcher.AIState, AIMatcher.Cooldown).
    /// </summary>
    public static Entitas.IAnyOfMatcher<AIEntity> AnyOf(params Entitas.IMatcher<AIEntity>[] matchers) {
        return Entitas.Matcher<AIEntity>.AnyOf(matchers);
    }
}

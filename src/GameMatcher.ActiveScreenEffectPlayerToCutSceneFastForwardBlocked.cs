public sealed partial class GameMatcher {

    /// <summary>
    /// Lazily builds and caches a matcher for entities that hold component slot 0. The first read
    /// constructs it, and every later read returns the stored instance.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> ActiveScreenEffectPlayer {
        get {
            // A null cache field means no matcher has been stored yet, so construction runs only
            // until the assignment below has happened.
            if (_matcherActiveScreenEffectPlayer == null) {
                // AllOf(0) yields a matcher requiring slot 0. Casting it to the concrete Entitas
                // Matcher type gives access to the componentNames member set on the next line.
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.ActiveScreenEffectPlayer);
                // Attaching the shared name table lets the matcher describe itself with component
                // names rather than bare indices.
                matcher.componentNames = GameComponentsLookup.componentNames;
                // The matcher is stored only after its names are set, so the cached instance
                // already carries them when any later read returns it.
                _matcherActiveScreenEffectPlayer = matcher;
            }

            // Both the first call and every later call end here, returning whatever the cache
            // field holds.
            return _matcherActiveScreenEffectPlayer;
        }
    }

    /// <summary>
    /// Same lazy pattern with slot 1. AllOf lists only that index, so the matcher selects entities
    /// holding ActiveWeaponChangedEvent whatever else they carry.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> ActiveWeaponChangedEvent {
        get {
            if (_matcherActiveWeaponChangedEvent == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.ActiveWeaponChangedEvent);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherActiveWeaponChangedEvent = matcher;
            }

            return _matcherActiveWeaponChangedEvent;
        }
    }

    /// <summary>
    /// Resolves to AllOf(2). Because only one index is listed, an entity matches as soon as slot 2
    /// is present.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> AddPlayerEvent {
        get {
            if (_matcherAddPlayerEvent == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.AddPlayerEvent);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherAddPlayerEvent = matcher;
            }

            return _matcherAddPlayerEvent;
        }
    }

    /// <summary>
    /// The slot comes from the AdvancedStatModifiers constant, 3, so renumbering that constant
    /// changes what this matcher selects.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> AdvancedStatModifiers {
        get {
            if (_matcherAdvancedStatModifiers == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.AdvancedStatModifiers);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherAdvancedStatModifiers = matcher;
            }

            return _matcherAdvancedStatModifiers;
        }
    }

    /// <summary>
    /// Returns the cached matcher for slot 4, the AgentDestination component.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> AgentDestination {
        get {
            // This null check guards construction. After the first read, the cached AllOf(4)
            // matcher is reused without another allocation.
            if (_matcherAgentDestination == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.AgentDestination);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherAgentDestination = matcher;
            }

            return _matcherAgentDestination;
        }
    }

    /// <summary>
    /// AgentPreviousDestination uses slot 5, distinct from AgentDestination's slot 4. The two
    /// matchers therefore select entities by different components even though their names overlap.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> AgentPreviousDestination {
        get {
            if (_matcherAgentPreviousDestination == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.AgentPreviousDestination);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherAgentPreviousDestination = matcher;
            }

            return _matcherAgentPreviousDestination;
        }
    }

    /// <summary>
    /// Lazily creates the matcher for slot 6, the AnchorPosOffset component.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> AnchorPosOffset {
        get {
            if (_matcherAnchorPosOffset == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.AnchorPosOffset);
                // Names are attached before the matcher is cached, so the slot 6 matcher is never
                // stored without them.
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherAnchorPosOffset = matcher;
            }

            return _matcherAnchorPosOffset;
        }
    }

    /// <summary>
    /// Worked trace: the first read finds the field null, builds AllOf(7), sets the names and
    /// stores the matcher. A second read skips straight to the return.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> AngleOffset {
        get {
            if (_matcherAngleOffset == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.AngleOffset);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherAngleOffset = matcher;
            }

            return _matcherAngleOffset;
        }
    }

    /// <summary>
    /// Cached matcher for slot 8, the Animation component. The separate AnimationDone,
    /// AnimationFlags and AnimationProgress matchers use slots 9, 10 and 11.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Animation {
        get {
            if (_matcherAnimation == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Animation);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherAnimation = matcher;
            }

            return _matcherAnimation;
        }
    }

    public static Entitas.IMatcher<GameEntity> AnimationDone {
        get {
            if (_matcherAnimationDone == null) {
                // The cast from the AllOf result to Matcher<GameEntity> is what reaches
                // componentNames; here it wraps the matcher for slot 9.
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.AnimationDone);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherAnimationDone = matcher;
            }

            return _matcherAnimationDone;
        }
    }

    /// <summary>
    /// The cached instance for slot 10 is handed to every caller, so any mutation of it would be
    /// seen by all of them.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> AnimationFlags {
        get {
            if (_matcherAnimationFlags == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.AnimationFlags);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherAnimationFlags = matcher;
            }

            return _matcherAnimationFlags;
        }
    }

    /// <summary>
    /// Built once from AllOf(11). The property has only a getter, so callers cannot replace the
    /// cached matcher through it.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> AnimationProgress {
        get {
            if (_matcherAnimationProgress == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.AnimationProgress);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherAnimationProgress = matcher;
            }

            return _matcherAnimationProgress;
        }
    }

    /// <summary>
    /// Matcher for slot 12. As with each getter in this class, a matcher is allocated here only
    /// when this property is first read.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Animator {
        get {
            if (_matcherAnimator == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Animator);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherAnimator = matcher;
            }

            return _matcherAnimator;
        }
    }

    /// <summary>
    /// Selects entities holding slot 13, the listener component. This is a separate index from slot
    /// 1, which ActiveWeaponChangedEvent itself uses.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> AnyActiveWeaponChangedEventListener {
        get {
            if (_matcherAnyActiveWeaponChangedEventListener == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.AnyActiveWeaponChangedEventListener);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherAnyActiveWeaponChangedEventListener = matcher;
            }

            return _matcherAnyActiveWeaponChangedEventListener;
        }
    }

    /// <summary>
    /// AllOf(14) matches entities carrying this listener. The companion removed-listener at slot 15
    /// has its own matcher below.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> AnyShipEnterBlockedListener {
        get {
            if (_matcherAnyShipEnterBlockedListener == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.AnyShipEnterBlockedListener);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherAnyShipEnterBlockedListener = matcher;
            }

            return _matcherAnyShipEnterBlockedListener;
        }
    }

    public static Entitas.IMatcher<GameEntity> AnyShipEnterBlockedRemovedListener {
        get {
            if (_matcherAnyShipEnterBlockedRemovedListener == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.AnyShipEnterBlockedRemovedListener);
                // Names are set before the slot 15 matcher is stored, keeping the same order the
                // other getters follow.
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherAnyShipEnterBlockedRemovedListener = matcher;
            }

            return _matcherAnyShipEnterBlockedRemovedListener;
        }
    }

    /// <summary>
    /// First of a run of Aoe matchers at slots 16 through 21. Each one requires exactly its own
    /// single component.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> AoeCastingHit {
        get {
            if (_matcherAoeCastingHit == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.AoeCastingHit);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherAoeCastingHit = matcher;
            }

            return _matcherAoeCastingHit;
        }
    }

    public static Entitas.IMatcher<GameEntity> AoeColliderType {
        get {
            // While the cache is empty, a matcher for slot 17 is built. Once it is stored, this
            // branch is skipped on every later read.
            if (_matcherAoeColliderType == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.AoeColliderType);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherAoeColliderType = matcher;
            }

            return _matcherAoeColliderType;
        }
    }

    /// <summary>
    /// Resolves to AllOf(18), matching entities that carry AoeCollision regardless of their other
    /// components.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> AoeCollision {
        get {
            if (_matcherAoeCollision == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.AoeCollision);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherAoeCollision = matcher;
            }

            return _matcherAoeCollision;
        }
    }

    public static Entitas.IMatcher<GameEntity> AoeInfo {
        get {
            if (_matcherAoeInfo == null) {
                // Casting the AllOf(19) result to the concrete Matcher type gives access to
                // componentNames.
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.AoeInfo);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherAoeInfo = matcher;
            }

            return _matcherAoeInfo;
        }
    }

    /// <summary>
    /// Matcher for slot 20. AoeTick and AoeTickingHit use separate slots, 20 and 21, so each has
    /// its own cached instance.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> AoeTick {
        get {
            if (_matcherAoeTick == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.AoeTick);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherAoeTick = matcher;
            }

            return _matcherAoeTick;
        }
    }

    public static Entitas.IMatcher<GameEntity> AoeTickingHit {
        get {
            if (_matcherAoeTickingHit == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.AoeTickingHit);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherAoeTickingHit = matcher;
            }

            // Returns the single shared matcher for slot 21, the last of the Aoe slots.
            return _matcherAoeTickingHit;
        }
    }

    /// <summary>
    /// Lazily creates the slot 22 matcher and keeps it for every later read.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> ArtPrefabReference {
        get {
            if (_matcherArtPrefabReference == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.ArtPrefabReference);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherArtPrefabReference = matcher;
            }

            return _matcherArtPrefabReference;
        }
    }

    public static Entitas.IMatcher<GameEntity> AttachableFloat {
        get {
            if (_matcherAttachableFloat == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.AttachableFloat);
                // The shared componentNames table goes onto the slot 23 matcher before the matcher
                // is placed in the cache field.
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherAttachableFloat = matcher;
            }

            return _matcherAttachableFloat;
        }
    }

    /// <summary>
    /// AllOf(24) matches any entity that has the AttachedProjectile component.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> AttachedProjectile {
        get {
            if (_matcherAttachedProjectile == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.AttachedProjectile);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherAttachedProjectile = matcher;
            }

            return _matcherAttachedProjectile;
        }
    }

    public static Entitas.IMatcher<GameEntity> AttachedVfxTracker {
        get {
            // A null field means the matcher has not been built yet, so the first call creates the
            // AllOf(25) matcher.
            if (_matcherAttachedVfxTracker == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.AttachedVfxTracker);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherAttachedVfxTracker = matcher;
            }

            return _matcherAttachedVfxTracker;
        }
    }

    /// <summary>
    /// Starts the Attack matchers at slot 26. AttackCommand through AttackTint follow at 27 to 33,
    /// in the same order as their constants.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> AttackAnimation {
        get {
            if (_matcherAttackAnimation == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.AttackAnimation);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherAttackAnimation = matcher;
            }

            return _matcherAttackAnimation;
        }
    }

    public static Entitas.IMatcher<GameEntity> AttackCommand {
        get {
            if (_matcherAttackCommand == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.AttackCommand);
                matcher.componentNames = GameComponentsLookup.componentNames;
                // Caching the slot 27 matcher means repeated reads of AttackCommand return the
                // identical object.
                _matcherAttackCommand = matcher;
            }

            return _matcherAttackCommand;
        }
    }

    /// <summary>
    /// Requires slot 28 only, so an entity lacking AttackDoHit does not satisfy this matcher.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> AttackDoHit {
        get {
            if (_matcherAttackDoHit == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.AttackDoHit);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherAttackDoHit = matcher;
            }

            return _matcherAttackDoHit;
        }
    }

    public static Entitas.IMatcher<GameEntity> AttackEventInfo {
        get {
            if (_matcherAttackEventInfo == null) {
                // The cast wraps AllOf(29) so that componentNames can be assigned on the next
                // line.
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.AttackEventInfo);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherAttackEventInfo = matcher;
            }

            return _matcherAttackEventInfo;
        }
    }

    /// <summary>
    /// Attacking at slot 30 differs from ChargeAttacking at 45 and ChargingAttack at 47, and each
    /// has its own matcher.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Attacking {
        get {
            if (_matcherAttacking == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Attacking);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherAttacking = matcher;
            }

            return _matcherAttacking;
        }
    }

    public static Entitas.IMatcher<GameEntity> AttackReference {
        get {
            if (_matcherAttackReference == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.AttackReference);
                matcher.componentNames = GameComponentsLookup.componentNames;
                // Stores the finished slot 31 matcher so that later reads skip construction.
                _matcherAttackReference = matcher;
            }

            return _matcherAttackReference;
        }
    }

    /// <summary>
    /// Lazily built matcher requiring slot 32.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> AttackTellView {
        get {
            if (_matcherAttackTellView == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.AttackTellView);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherAttackTellView = matcher;
            }

            return _matcherAttackTellView;
        }
    }

    public static Entitas.IMatcher<GameEntity> AttackTint {
        get {
            if (_matcherAttackTint == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.AttackTint);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherAttackTint = matcher;
            }

            // Returns the cached slot 33 matcher, which is the same object on every call after the
            // first.
            return _matcherAttackTint;
        }
    }

    /// <summary>
    /// AllOf(34) selects entities carrying AwardedQuestItems. It is built on the first read and
    /// then cached.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> AwardedQuestItems {
        get {
            if (_matcherAwardedQuestItems == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.AwardedQuestItems);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherAwardedQuestItems = matcher;
            }

            return _matcherAwardedQuestItems;
        }
    }

    public static Entitas.IMatcher<GameEntity> BaseEnemyBehaviour {
        get {
            if (_matcherBaseEnemyBehaviour == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.BaseEnemyBehaviour);
                // Assigns the component name table to the slot 35 matcher before it is cached.
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherBaseEnemyBehaviour = matcher;
            }

            return _matcherBaseEnemyBehaviour;
        }
    }

    /// <summary>
    /// Matcher for slot 36. Within this class, only this getter assigns its cache field.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> BehaviourTree {
        get {
            if (_matcherBehaviourTree == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.BehaviourTree);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherBehaviourTree = matcher;
            }

            return _matcherBehaviourTree;
        }
    }

    public static Entitas.IMatcher<GameEntity> BlockEffectCooldown {
        get {
            // Construction of the slot 37 matcher runs only while the cache field is still null.
            if (_matcherBlockEffectCooldown == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.BlockEffectCooldown);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherBlockEffectCooldown = matcher;
            }

            return _matcherBlockEffectCooldown;
        }
    }

    /// <summary>
    /// Selects entities with slot 38. BlockEffectCooldown at 37 is a separate component with its
    /// own matcher.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> BlockFreezeDuration {
        get {
            if (_matcherBlockFreezeDuration == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.BlockFreezeDuration);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherBlockFreezeDuration = matcher;
            }

            return _matcherBlockFreezeDuration;
        }
    }

    public static Entitas.IMatcher<GameEntity> BossTrait {
        get {
            if (_matcherBossTrait == null) {
                // The AllOf(39) result is cast so that the concrete matcher's componentNames can
                // be filled in.
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.BossTrait);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherBossTrait = matcher;
            }

            return _matcherBossTrait;
        }
    }

    /// <summary>
    /// Lazily creates and caches the slot 40 matcher.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> BurnCounter {
        get {
            if (_matcherBurnCounter == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.BurnCounter);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherBurnCounter = matcher;
            }

            return _matcherBurnCounter;
        }
    }

    public static Entitas.IMatcher<GameEntity> CannonCooldown {
        get {
            if (_matcherCannonCooldown == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.CannonCooldown);
                matcher.componentNames = GameComponentsLookup.componentNames;
                // Caches the slot 41 matcher for all later reads.
                _matcherCannonCooldown = matcher;
            }

            return _matcherCannonCooldown;
        }
    }

    /// <summary>
    /// Matcher for slot 42. It is returned as IMatcher&lt;GameEntity&gt;, so callers see only the
    /// interface.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Capsule {
        get {
            if (_matcherCapsule == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Capsule);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherCapsule = matcher;
            }

            return _matcherCapsule;
        }
    }

    public static Entitas.IMatcher<GameEntity> CharacterController {
        get {
            if (_matcherCharacterController == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.CharacterController);
                // Names go onto the slot 43 matcher before it is stored.
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherCharacterController = matcher;
            }

            return _matcherCharacterController;
        }
    }
    /// <summary>
    /// AllOf(44) matcher, built on first access.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> CharacterGender {
        get {
            if (_matcherCharacterGender == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.CharacterGender);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherCharacterGender = matcher;
            }

            return _matcherCharacterGender;
        }
    }

    public static Entitas.IMatcher<GameEntity> ChargeAttacking {
        get {
            // The first access builds the slot 45 matcher. Later accesses find the field set and
            // skip ahead.
            if (_matcherChargeAttacking == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.ChargeAttacking);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherChargeAttacking = matcher;
            }

            return _matcherChargeAttacking;
        }
    }

    /// <summary>
    /// Matcher for slot 46, the ChargeConfig component.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> ChargeConfig {
        get {
            if (_matcherChargeConfig == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.ChargeConfig);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherChargeConfig = matcher;
            }

            return _matcherChargeConfig;
        }
    }

    public static Entitas.IMatcher<GameEntity> ChargingAttack {
        get {
            if (_matcherChargingAttack == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.ChargingAttack);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherChargingAttack = matcher;
            }

            // Returns the cached slot 47 matcher.
            return _matcherChargingAttack;
        }
    }

    /// <summary>
    /// Matches entities with slot 48. ChestInteractor at 49 is a separate component and has its own
    /// matcher.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Chest {
        get {
            if (_matcherChest == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Chest);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherChest = matcher;
            }

            return _matcherChest;
        }
    }

    public static Entitas.IMatcher<GameEntity> ChestInteractor {
        get {
            if (_matcherChestInteractor == null) {
                // The cast wraps AllOf(49) so the matcher's componentNames can be set.
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.ChestInteractor);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherChestInteractor = matcher;
            }

            return _matcherChestInteractor;
        }
    }

    /// <summary>
    /// Matcher for slot 50. Its index is separate from the Aoe run at 16 through 21 despite the
    /// shared word in its name.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> CollatedAoeAttacks {
        get {
            if (_matcherCollatedAoeAttacks == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.CollatedAoeAttacks);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherCollatedAoeAttacks = matcher;
            }

            return _matcherCollatedAoeAttacks;
        }
    }

    /// <summary>
    /// Lazy matcher for slot 51. CollectibleMagnetEvent and CollectibleReference follow at 52 and
    /// 53.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> CollectibleCollectedEvent {
        get {
            if (_matcherCollectibleCollectedEvent == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.CollectibleCollectedEvent);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherCollectibleCollectedEvent = matcher;
            }

            return _matcherCollectibleCollectedEvent;
        }
    }

    public static Entitas.IMatcher<GameEntity> CollectibleMagnetEvent {
        get {
            if (_matcherCollectibleMagnetEvent == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.CollectibleMagnetEvent);
                matcher.componentNames = GameComponentsLookup.componentNames;
                // Stores the slot 52 matcher after its names are set.
                _matcherCollectibleMagnetEvent = matcher;
            }

            return _matcherCollectibleMagnetEvent;
        }
    }

    public static Entitas.IMatcher<GameEntity> CollectibleReference {
        get {
            // Builds the slot 53 matcher only while nothing is cached.
            if (_matcherCollectibleReference == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.CollectibleReference);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherCollectibleReference = matcher;
            }

            return _matcherCollectibleReference;
        }
    }

    /// <summary>
    /// AllOf(54) matcher for the Collider component.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Collider {
        get {
            if (_matcherCollider == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Collider);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherCollider = matcher;
            }

            return _matcherCollider;
        }
    }

    /// <summary>
    /// Matcher for slot 55. The CombatAgent-prefixed components from 56 to 61 each use their own
    /// slot, so this matcher does not require any of them.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> CombatAgent {
        get {
            if (_matcherCombatAgent == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.CombatAgent);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherCombatAgent = matcher;
            }

            return _matcherCombatAgent;
        }
    }

    public static Entitas.IMatcher<GameEntity> CombatAgentHealthUpdatedEvent {
        get {
            if (_matcherCombatAgentHealthUpdatedEvent == null) {
                // The slot 56 matcher is cast to the concrete type so it can be given names.
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.CombatAgentHealthUpdatedEvent);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherCombatAgentHealthUpdatedEvent = matcher;
            }

            return _matcherCombatAgentHealthUpdatedEvent;
        }
    }

    /// <summary>
    /// Lazily built matcher requiring slot 57.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> CombatAgentList {
        get {
            if (_matcherCombatAgentList == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.CombatAgentList);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherCombatAgentList = matcher;
            }

            return _matcherCombatAgentList;
        }
    }

    public static Entitas.IMatcher<GameEntity> CombatAggroDuration {
        get {
            if (_matcherCombatAggroDuration == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.CombatAggroDuration);
                matcher.componentNames = GameComponentsLookup.componentNames;
                // Caches the named slot 58 matcher.
                _matcherCombatAggroDuration = matcher;
            }

            return _matcherCombatAggroDuration;
        }
    }

    /// <summary>
    /// AllOf(59) matcher, created on first read.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> CombatChecked {
        get {
            if (_matcherCombatChecked == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.CombatChecked);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherCombatChecked = matcher;
            }

            return _matcherCombatChecked;
        }
    }

    public static Entitas.IMatcher<GameEntity> CombatLog {
        get {
            if (_matcherCombatLog == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.CombatLog);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherCombatLog = matcher;
            }

            // Returns the cached slot 60 matcher.
            return _matcherCombatLog;
        }
    }

    /// <summary>
    /// CombatProxyAgent is slot 61, separate from CombatAgent at 55. An entity matches here only if
    /// it holds this component.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> CombatProxyAgent {
        get {
            if (_matcherCombatProxyAgent == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.CombatProxyAgent);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherCombatProxyAgent = matcher;
            }

            return _matcherCombatProxyAgent;
        }
    }

    /// <summary>
    /// Matcher for slot 62. CulledVisuals at 63 is a distinct slot, so an entity holding only
    /// CulledVisuals does not satisfy this matcher.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Culled {
        get {
            if (_matcherCulled == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Culled);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherCulled = matcher;
            }

            return _matcherCulled;
        }
    }

    public static Entitas.IMatcher<GameEntity> CulledVisuals {
        get {
            if (_matcherCulledVisuals == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.CulledVisuals);
                matcher.componentNames = GameComponentsLookup.componentNames;
                // Names are set before the slot 63 matcher is stored.
                _matcherCulledVisuals = matcher;
            }

            return _matcherCulledVisuals;
        }
    }

    /// <summary>
    /// AllOf(64) matcher for the CurrentChargerAttackEntities component.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> CurrentChargerAttackEntities {
        get {
            if (_matcherCurrentChargerAttackEntities == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.CurrentChargerAttackEntities);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherCurrentChargerAttackEntities = matcher;
            }

            return _matcherCurrentChargerAttackEntities;
        }
    }

    public static Entitas.IMatcher<GameEntity> CurrentProjectileHitEntities {
        get {
            if (_matcherCurrentProjectileHitEntities == null) {
                // The cast gives access to componentNames on the slot 65 matcher.
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.CurrentProjectileHitEntities);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherCurrentProjectileHitEntities = matcher;
            }

            return _matcherCurrentProjectileHitEntities;
        }
    }

    /// <summary>
    /// Lazily built matcher for slot 66.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> CurrentSensorRadius {
        get {
            if (_matcherCurrentSensorRadius == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.CurrentSensorRadius);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherCurrentSensorRadius = matcher;
            }

            return _matcherCurrentSensorRadius;
        }
    }

    /// <summary>
    /// Slot 67 is the highest index in GameComponentsLookup. Its matcher follows the same lazy
    /// pattern: built on first read, then returned from the cache.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> CutSceneFastForwardBlocked {
        get {
            if (_matcherCutSceneFastForwardBlocked == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.CutSceneFastForwardBlocked);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherCutSceneFastForwardBlocked = matcher;
            }

            return _matcherCutSceneFastForwardBlocked;
        }
    }
}

public sealed partial class GameMatcher {

    /// <summary>
    /// Each property lazily builds a matcher for one component index and caches it, so every caller
    /// after the first gets the same instance back.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> HomingAroundSource {
        get {
            if (_matcherHomingAroundSource == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.HomingAroundSource);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherHomingAroundSource = matcher;
            }

            return _matcherHomingAroundSource;
        }
    }

    /// <summary>
    /// Reads the Id index from GameComponentsLookup. The first read builds and stores one matcher,
    /// and the second and third reads return that same stored object, so three reads create only
    /// one matcher.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Id {
        // The getter takes no lock around the null check and the store. Calls from more than one
        // thread are not coordinated here.
        get {
            // Because the field is static, the cache lives as long as the type itself. Nothing in
            // this class clears it, so once built the matcher is reused until the program ends.
            if (_matcherId == null) {
                // If AllOf throws here, the exception leaves before the field is assigned. The
                // cache stays null and the next read tries to build the matcher again.
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Id);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherId = matcher;
            }

            // Returns a matcher that accepts an entity only when the entity has the Id component.
            // Any other components on the entity do not change the result.
            return _matcherId;
        }
    }

    /// <summary>
    /// Built from the IFrame index alone. The object returned is shared by every caller, so
    /// changing it, for example its componentNames, changes it for all of them.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> IFrame {
        get {
            if (_matcherIFrame == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.IFrame);
                // Assigning the array stores a reference to the lookup's name array, not a copy,
                // because arrays are reference types. Every matcher built in this class points at
                // that same name table.
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherIFrame = matcher;
            }

            return _matcherIFrame;
        }
    }

    /// <summary>
    /// Reads GameComponentsLookup.Inactive. InActiveTrap below reads a different constant, so the
    /// two yield separate matchers that select different components despite the similar names.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Inactive {
        get {
            if (_matcherInactive == null) {
                // The single argument makes this an all-of test over one index. The matcher has no
                // any-of or none-of part, so no component can exclude an entity from it.
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Inactive);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherInactive = matcher;
            }

            return _matcherInactive;
        }
    }

    /// <summary>
    /// Builds from the InActiveTrap index. The name differs from Inactive only in capitalisation
    /// and the suffix, but the two properties and the two caches are independent.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> InActiveTrap {
        get {
            if (_matcherInActiveTrap == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.InActiveTrap);
                matcher.componentNames = GameComponentsLookup.componentNames;
                // The field is assigned only after componentNames has been set. On a single
                // thread, no caller ever gets a matcher whose text form lacks component names.
                _matcherInActiveTrap = matcher;
            }

            return _matcherInActiveTrap;
        }
    }

    /// <summary>
    /// Matches entities holding the InCombatMode component. After the first read, the getter costs
    /// one null comparison and a field load.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> InCombatMode {
        get {
            if (_matcherInCombatMode == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.InCombatMode);
                matcher.componentNames = GameComponentsLookup.componentNames;
                // Storing into the static field is what makes the `== null` test above false on
                // later reads. Without this store, every read would allocate a new matcher.
                _matcherInCombatMode = matcher;
            }

            return _matcherInCombatMode;
        }
    }

    /// <summary>
    /// Keyed on the InCutscene index. The index value is read only once, when the matcher is first
    /// built, and the stored matcher keeps that value afterwards.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> InCutscene {
        get {
            if (_matcherInCutscene == null) {
                // AllOf is declared to return an interface. The cast to the concrete
                // Matcher<GameEntity> is what exposes the componentNames field set on the next
                // line. If AllOf produced another implementation, this cast would throw
                // InvalidCastException.
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.InCutscene);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherInCutscene = matcher;
            }

            return _matcherInCutscene;
        }
    }

    /// <summary>
    /// Returns the cached matcher for the Infinity index. It is distinct from InfinityTowerTimer,
    /// which has its own constant and its own cache.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Infinity {
        get {
            if (_matcherInfinity == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Infinity);
                // Without the name table, the matcher's text form can only show the numeric index.
                // With it, logs and debugger views show the component's name.
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherInfinity = matcher;
            }

            return _matcherInfinity;
        }
    }

    /// <summary>
    /// Lazily built from InfinityTowerTimer. The check, build, store and return sequence here is
    /// the same as in every other getter in this class.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> InfinityTowerTimer {
        get {
            if (_matcherInfinityTowerTimer == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.InfinityTowerTimer);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherInfinityTowerTimer = matcher;
            }

            // After the branch above has run once, this value is never null, because the branch
            // always stores a matcher before control reaches the return.
            return _matcherInfinityTowerTimer;
        }
    }

    /// <summary>
    /// Matches entities with the InHealRegion component. It is separate from InPotentialHealRegion
    /// further down, which reads a different lookup constant.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> InHealRegion {
        get {
            if (_matcherInHealRegion == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.InHealRegion);
                // Setting names here and not after the store keeps the configuring steps ahead of
                // publication. Moving the store above this line would let a caller see the matcher
                // before it has names.
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherInHealRegion = matcher;
            }

            return _matcherInHealRegion;
        }
    }

    /// <summary>
    /// Built from the InitialDirection index alone. An entity with both InitialDirection and
    /// InitialPosition matches both this matcher and the next one.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> InitialDirection {
        get {
            if (_matcherInitialDirection == null) {
                // The local variable holds the concrete type while the matcher is configured. The
                // field is only written once configuration is done.
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.InitialDirection);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherInitialDirection = matcher;
            }

            return _matcherInitialDirection;
        }
    }

    /// <summary>
    /// Cached matcher for InitialPosition. Repeated reads compare equal by reference, since they
    /// return the very same object.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> InitialPosition {
        get {
            if (_matcherInitialPosition == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.InitialPosition);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherInitialPosition = matcher;
            }

            // Hands back the stored instance. Callers must not assume they get a fresh object they
            // can change without affecting anyone else.
            return _matcherInitialPosition;
        }
    }

    /// <summary>
    /// Keyed on InPotentialHealRegion. It shares no state with the InHealRegion matcher apart from
    /// the common name array.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> InPotentialHealRegion {
        get {
            if (_matcherInPotentialHealRegion == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.InPotentialHealRegion);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherInPotentialHealRegion = matcher;
            }

            return _matcherInPotentialHealRegion;
        }
    }

    /// <summary>
    /// Matches entities carrying InputStateCommand. As with every getter here, no other component
    /// is required or excluded.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> InputStateCommand {
        get {
            if (_matcherInputStateCommand == null) {
                // The index comes from a static lookup member. If the lookup's numbering changes
                // and the code is rebuilt, this line picks up the new value with no edit here.
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.InputStateCommand);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherInputStateCommand = matcher;
            }

            return _matcherInputStateCommand;
        }
    }

    /// <summary>
    /// Returns the matcher for the InShip index, building it on first use.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> InShip {
        get {
            if (_matcherInShip == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.InShip);
                matcher.componentNames = GameComponentsLookup.componentNames;
                // Until this assignment runs, the field still reads null. An exception on an
                // earlier line therefore leaves the cache unset for the next read.
                _matcherInShip = matcher;
            }

            return _matcherInShip;
        }
    }

    /// <summary>
    /// Lazily constructed from InstancePortal. The matcher tests only whether the component is
    /// present, not any value stored inside it.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> InstancePortal {
        get {
            if (_matcherInstancePortal == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.InstancePortal);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherInstancePortal = matcher;
            }

            return _matcherInstancePortal;
        }
    }

    /// <summary>
    /// Selects entities with IntCounter. Whatever the counter holds, even zero, the entity still
    /// matches, because only presence is tested.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> IntCounter {
        get {
            if (_matcherIntCounter == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.IntCounter);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherIntCounter = matcher;
            }

            return _matcherIntCounter;
        }
    }

    /// <summary>
    /// Built from the Interactable index. The several Interactable-prefixed properties below each
    /// read their own constant, so each returns its own matcher.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Interactable {
        get {
            if (_matcherInteractable == null) {
                // Note that AllOf is given one index. An entity holding Interactable plus any of
                // the longer Interactable-named components still matches here.
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Interactable);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherInteractable = matcher;
            }

            return _matcherInteractable;
        }
    }

    /// <summary>
    /// Matcher for InteractableFailInteractableEvent, independent of InteractableFailValidateEvent
    /// despite the shared prefix.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> InteractableFailInteractableEvent {
        get {
            if (_matcherInteractableFailInteractableEvent == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.InteractableFailInteractableEvent);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherInteractableFailInteractableEvent = matcher;
            }

            return _matcherInteractableFailInteractableEvent;
        }
    }

    /// <summary>
    /// Keyed on InteractableFailValidateEvent. Reading this property never builds or touches the
    /// other Interactable matchers.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> InteractableFailValidateEvent {
        get {
            if (_matcherInteractableFailValidateEvent == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.InteractableFailValidateEvent);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherInteractableFailValidateEvent = matcher;
            }

            return _matcherInteractableFailValidateEvent;
        }
    }

    /// <summary>
    /// Returns the cached InteractableStatus matcher. Presence of the component is enough to match,
    /// whatever status value it holds.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> InteractableStatus {
        get {
            if (_matcherInteractableStatus == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.InteractableStatus);
                matcher.componentNames = GameComponentsLookup.componentNames;
                // The write publishes the finished matcher. From here on, every read of
                // InteractableStatus returns this object.
                _matcherInteractableStatus = matcher;
            }

            return _matcherInteractableStatus;
        }
    }

    /// <summary>
    /// Lazily built from InteractableStatusUpdatedEvent. The text form of the matcher will show
    /// this component's name because of the assignment inside the branch.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> InteractableStatusUpdatedEvent {
        get {
            if (_matcherInteractableStatusUpdatedEvent == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.InteractableStatusUpdatedEvent);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherInteractableStatusUpdatedEvent = matcher;
            }

            return _matcherInteractableStatusUpdatedEvent;
        }
    }

    /// <summary>
    /// Matcher for InteractableTriggeredTargetEntitiesUpdatedEvent. The length of the name has no
    /// effect, since only the lookup constant is used to build it.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> InteractableTriggeredTargetEntitiesUpdatedEvent {
        get {
            if (_matcherInteractableTriggeredTargetEntitiesUpdatedEvent == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.InteractableTriggeredTargetEntitiesUpdatedEvent);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherInteractableTriggeredTargetEntitiesUpdatedEvent = matcher;
            }

            return _matcherInteractableTriggeredTargetEntitiesUpdatedEvent;
        }
    }

    /// <summary>
    /// Selects entities holding InteractBlocked. It is separate from InteractCommand and
    /// InteractCommandUpdate, which follow with their own indices.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> InteractBlocked {
        get {
            if (_matcherInteractBlocked == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.InteractBlocked);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherInteractBlocked = matcher;
            }

            return _matcherInteractBlocked;
        }
    }

    /// <summary>
    /// Built from the InteractCommand index. An entity with InteractCommandUpdate alone does not
    /// match this one.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> InteractCommand {
        get {
            if (_matcherInteractCommand == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.InteractCommand);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherInteractCommand = matcher;
            }

            return _matcherInteractCommand;
        }
    }

    /// <summary>
    /// Keyed on InteractCommandUpdate. It is cached in its own field, so reading InteractCommand
    /// first does not build this matcher.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> InteractCommandUpdate {
        get {
            if (_matcherInteractCommandUpdate == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.InteractCommandUpdate);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherInteractCommandUpdate = matcher;
            }

            return _matcherInteractCommandUpdate;
        }
    }

    /// <summary>
    /// Returns the matcher for InteractLookAt, creating it on the first read only.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> InteractLookAt {
        get {
            if (_matcherInteractLookAt == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.InteractLookAt);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherInteractLookAt = matcher;
            }

            return _matcherInteractLookAt;
        }
    }

    /// <summary>
    /// Matcher for the InventoryCommand index. It has the same structure as the other getters, with
    /// nothing specific to inventory in the code.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> InventoryCommand {
        get {
            if (_matcherInventoryCommand == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.InventoryCommand);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherInventoryCommand = matcher;
            }

            return _matcherInventoryCommand;
        }
    }

    /// <summary>
    /// Built from InventoryLevel. Only presence is tested, so entities match whatever level value
    /// their component holds.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> InventoryLevel {
        get {
            if (_matcherInventoryLevel == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.InventoryLevel);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherInventoryLevel = matcher;
            }

            return _matcherInventoryLevel;
        }
    }

    /// <summary>
    /// Lazily built for InventorySpellInfo. The getter has no side effects beyond filling its own
    /// cache on the first read.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> InventorySpellInfo {
        get {
            if (_matcherInventorySpellInfo == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.InventorySpellInfo);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherInventorySpellInfo = matcher;
            }

            return _matcherInventorySpellInfo;
        }
    }

    /// <summary>
    /// Reads the Invincible constant. The similarly named Invulnerable below is a separate index
    /// with a separate matcher.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Invincible {
        get {
            if (_matcherInvincible == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Invincible);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherInvincible = matcher;
            }

            return _matcherInvincible;
        }
    }

    /// <summary>
    /// Selects entities with InvisibleWall. It is unrelated in code to inWall, which reads its own
    /// lowercase lookup member.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> InvisibleWall {
        get {
            if (_matcherInvisibleWall == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.InvisibleWall);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherInvisibleWall = matcher;
            }

            return _matcherInvisibleWall;
        }
    }

    /// <summary>
    /// Keyed on Invulnerable, not Invincible. Choosing the wrong one of the two properties silently
    /// selects a different set of entities.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Invulnerable {
        get {
            if (_matcherInvulnerable == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Invulnerable);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherInvulnerable = matcher;
            }

            return _matcherInvulnerable;
        }
    }

    /// <summary>
    /// The lowercase name mirrors the lookup member GameComponentsLookup.inWall. Renaming one
    /// without the other breaks the build rather than the matching.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> inWall {
        get {
            if (_matcherinWall == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.inWall);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherinWall = matcher;
            }

            return _matcherinWall;
        }
    }

    /// <summary>
    /// Same lazy pattern for the lookup member inWater, whose name is lowercase as it stands.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> inWater {
        get {
            if (_matcherinWater == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.inWater);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherinWater = matcher;
            }

            return _matcherinWater;
        }
    }

    /// <summary>
    /// Matches entities holding JustSpawned, regardless of any other components on them.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> JustSpawned {
        get {
            if (_matcherJustSpawned == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.JustSpawned);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherJustSpawned = matcher;
            }

            return _matcherJustSpawned;
        }
    }

    /// <summary>
    /// Built from the Killed index. It is a separate matcher from KilledListener, which follows.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Killed {
        get {
            if (_matcherKilled == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Killed);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherKilled = matcher;
            }

            return _matcherKilled;
        }
    }

    /// <summary>
    /// Keyed on KilledListener. An entity with only Killed does not match this one, and an entity
    /// with only KilledListener does not match Killed.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> KilledListener {
        get {
            if (_matcherKilledListener == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.KilledListener);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherKilledListener = matcher;
            }

            return _matcherKilledListener;
        }
    }

    /// <summary>
    /// Returns the KnockbackMultiplier matcher. A stored multiplier of zero still matches, since
    /// the value is not inspected.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> KnockbackMultiplier {
        get {
            if (_matcherKnockbackMultiplier == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.KnockbackMultiplier);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherKnockbackMultiplier = matcher;
            }

            return _matcherKnockbackMultiplier;
        }
    }

    /// <summary>
    /// Lazily built from LastBoss. Like every property here, it returns an IMatcher, and callers
    /// see only the interface.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> LastBoss {
        get {
            if (_matcherLastBoss == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.LastBoss);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherLastBoss = matcher;
            }

            return _matcherLastBoss;
        }
    }

    /// <summary>
    /// Matcher for LastSeenDuration, built once and then reused.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> LastSeenDuration {
        get {
            if (_matcherLastSeenDuration == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.LastSeenDuration);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherLastSeenDuration = matcher;
            }

            return _matcherLastSeenDuration;
        }
    }

    /// <summary>
    /// Keyed on LatestInfinityTowerClearedWave. It is unrelated to the Infinity and
    /// InfinityTowerTimer caches above.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> LatestInfinityTowerClearedWave {
        get {
            if (_matcherLatestInfinityTowerClearedWave == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.LatestInfinityTowerClearedWave);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherLatestInfinityTowerClearedWave = matcher;
            }

            return _matcherLatestInfinityTowerClearedWave;
        }
    }

    /// <summary>
    /// Selects entities with Lifetime. LifetimeTarget below is a different index, so an entity may
    /// match one, both or neither.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Lifetime {
        get {
            if (_matcherLifetime == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Lifetime);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherLifetime = matcher;
            }

            return _matcherLifetime;
        }
    }

    /// <summary>
    /// Built from LifetimeTarget. Its first read is independent of whether Lifetime has been read
    /// before.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> LifetimeTarget {
        get {
            if (_matcherLifetimeTarget == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.LifetimeTarget);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherLifetimeTarget = matcher;
            }

            return _matcherLifetimeTarget;
        }
    }

    /// <summary>
    /// Returns the cached matcher for LocationData.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> LocationData {
        get {
            if (_matcherLocationData == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.LocationData);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherLocationData = matcher;
            }

            return _matcherLocationData;
        }
    }

    /// <summary>
    /// Matcher for the LootDropEvent index. The several Loot-prefixed properties that follow each
    /// have their own constant and cache.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> LootDropEvent {
        get {
            if (_matcherLootDropEvent == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.LootDropEvent);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherLootDropEvent = matcher;
            }

            return _matcherLootDropEvent;
        }
    }

    /// <summary>
    /// Keyed on LootDropLevel. Only presence is tested, not the level value inside the component.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> LootDropLevel {
        get {
            if (_matcherLootDropLevel == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.LootDropLevel);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherLootDropLevel = matcher;
            }

            return _matcherLootDropLevel;
        }
    }

    /// <summary>
    /// Lazily built for LootMagnet.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> LootMagnet {
        get {
            if (_matcherLootMagnet == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.LootMagnet);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherLootMagnet = matcher;
            }

            return _matcherLootMagnet;
        }
    }

    /// <summary>
    /// Selects entities holding LootMultiplier, whatever multiplier the component stores.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> LootMultiplier {
        get {
            if (_matcherLootMultiplier == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.LootMultiplier);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherLootMultiplier = matcher;
            }

            return _matcherLootMultiplier;
        }
    }

    /// <summary>
    /// Matcher for LootTable, created on its first read and shared afterwards.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> LootTable {
        get {
            if (_matcherLootTable == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.LootTable);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherLootTable = matcher;
            }

            return _matcherLootTable;
        }
    }

    /// <summary>
    /// Built from the LootTimer index. It is cached separately from the other Loot-prefixed
    /// matchers.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> LootTimer {
        get {
            if (_matcherLootTimer == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.LootTimer);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherLootTimer = matcher;
            }

            return _matcherLootTimer;
        }
    }

    /// <summary>
    /// Keyed on MagicMirrorEquippedItems. The component's contents, even an empty collection if it
    /// holds one, do not affect matching.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> MagicMirrorEquippedItems {
        get {
            if (_matcherMagicMirrorEquippedItems == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.MagicMirrorEquippedItems);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherMagicMirrorEquippedItems = matcher;
            }

            return _matcherMagicMirrorEquippedItems;
        }
    }

    /// <summary>
    /// Returns the matcher for MagicStat.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> MagicStat {
        get {
            if (_matcherMagicStat == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.MagicStat);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherMagicStat = matcher;
            }

            return _matcherMagicStat;
        }
    }

    /// <summary>
    /// Lazily built from MainSprite.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> MainSprite {
        get {
            if (_matcherMainSprite == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.MainSprite);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherMainSprite = matcher;
            }

            return _matcherMainSprite;
        }
    }

    /// <summary>
    /// Matcher for ManaBar. It is distinct from Mana below, so an entity with only Mana does not
    /// match here.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> ManaBar {
        get {
            if (_matcherManaBar == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.ManaBar);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherManaBar = matcher;
            }

            return _matcherManaBar;
        }
    }

    /// <summary>
    /// Keyed on Mana, not ManaBar. Each has its own cache field and lookup constant.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Mana {
        get {
            if (_matcherMana == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Mana);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherMana = matcher;
            }

            return _matcherMana;
        }
    }

    /// <summary>
    /// Selects entities with MapIconDisplayLink.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> MapIconDisplayLink {
        get {
            if (_matcherMapIconDisplayLink == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.MapIconDisplayLink);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherMapIconDisplayLink = matcher;
            }

            return _matcherMapIconDisplayLink;
        }
    }

    /// <summary>
    /// Built from MapMarkerWorld. MapMarkerWorldIndex, which follows, is a separate index and
    /// matcher.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> MapMarkerWorld {
        get {
            if (_matcherMapMarkerWorld == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.MapMarkerWorld);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherMapMarkerWorld = matcher;
            }

            return _matcherMapMarkerWorld;
        }
    }

    /// <summary>
    /// Keyed on MapMarkerWorldIndex. Only the component's presence matters, not the index value it
    /// carries.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> MapMarkerWorldIndex {
        get {
            if (_matcherMapMarkerWorldIndex == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.MapMarkerWorldIndex);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherMapMarkerWorldIndex = matcher;
            }

            return _matcherMapMarkerWorldIndex;
        }
    }

    /// <summary>
    /// Returns the MaxMoveSpeed matcher, which matches even when the stored speed is zero.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> MaxMoveSpeed {
        get {
            if (_matcherMaxMoveSpeed == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.MaxMoveSpeed);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherMaxMoveSpeed = matcher;
            }

            return _matcherMaxMoveSpeed;
        }
    }

    /// <summary>
    /// Lazily built from MeleeAttackCommand.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> MeleeAttackCommand {
        get {
            if (_matcherMeleeAttackCommand == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.MeleeAttackCommand);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherMeleeAttackCommand = matcher;
            }

            return _matcherMeleeAttackCommand;
        }
    }

    /// <summary>
    /// Matcher for MonsterBehaviour. The Monster-prefixed properties from here to the end each read
    /// a different lookup constant.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> MonsterBehaviour {
        get {
            if (_matcherMonsterBehaviour == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.MonsterBehaviour);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherMonsterBehaviour = matcher;
            }

            return _matcherMonsterBehaviour;
        }
    }

    /// <summary>
    /// Keyed on MonsterCaptured. It does not require the Monster component as well, since AllOf
    /// receives only this one index.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> MonsterCaptured {
        get {
            if (_matcherMonsterCaptured == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.MonsterCaptured);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherMonsterCaptured = matcher;
            }

            return _matcherMonsterCaptured;
        }
    }

    /// <summary>
    /// Selects entities holding Monster. Entities with only MonsterTrait or only MonsterBehaviour
    /// are not matched.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Monster {
        get {
            if (_matcherMonster == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Monster);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherMonster = matcher;
            }

            return _matcherMonster;
        }
    }

    /// <summary>
    /// Built from MonsterDetector. The Info, Requestor and ResultInfo matchers below are
    /// independent of it and of each other.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> MonsterDetector {
        get {
            if (_matcherMonsterDetector == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.MonsterDetector);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherMonsterDetector = matcher;
            }

            return _matcherMonsterDetector;
        }
    }

    /// <summary>
    /// Matcher for MonsterDetectorInfo, created on its first read.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> MonsterDetectorInfo {
        get {
            if (_matcherMonsterDetectorInfo == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.MonsterDetectorInfo);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherMonsterDetectorInfo = matcher;
            }

            return _matcherMonsterDetectorInfo;
        }
    }

    /// <summary>
    /// Keyed on MonsterDetectorRequestor.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> MonsterDetectorRequestor {
        get {
            if (_matcherMonsterDetectorRequestor == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.MonsterDetectorRequestor);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherMonsterDetectorRequestor = matcher;
            }

            return _matcherMonsterDetectorRequestor;
        }
    }

    /// <summary>
    /// Returns the cached MonsterDetectorResultInfo matcher, whose text form names the component
    /// because of the assignment inside the branch.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> MonsterDetectorResultInfo {
        get {
            if (_matcherMonsterDetectorResultInfo == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.MonsterDetectorResultInfo);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherMonsterDetectorResultInfo = matcher;
            }

            return _matcherMonsterDetectorResultInfo;
        }
    }

    /// <summary>
    /// Built from MonsterTrait. It is a single-index all-of matcher like every other property in
    /// this class, so presence of that one component is the whole test.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> MonsterTrait {
        get {
            if (_matcherMonsterTrait == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.MonsterTrait);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherMonsterTrait = matcher;
            }

            return _matcherMonsterTrait;
        }
    }
}

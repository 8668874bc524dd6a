public sealed partial class GameMatcher {

    /// <summary>
    /// Lazily built matcher for entities that hold the PuzzlePieceInteractedCount component. The
    /// first read creates it, and every later read returns that same cached instance, so callers
    /// never allocate a new matcher for each query.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> PuzzlePieceInteractedCount {
        get {
            // The static field starts out null, so this branch runs only on the first read. After
            // that the null test fails and the getter just returns the stored matcher.
            if (_matcherPuzzlePieceInteractedCount == null) {
                // AllOf with a single index matches any entity that owns that component, whatever
                // other components it has. The cast is needed because AllOf returns the
                // IAllOfMatcher interface, which does not expose the componentNames field set on
                // the next line.
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.PuzzlePieceInteractedCount);
                // Giving the matcher the names table lets its ToString print the component name
                // instead of the bare index when matchers or groups are inspected or logged.
                // Matching itself works on indices only.
                matcher.componentNames = GameComponentsLookup.componentNames;
                // The field is written only after componentNames is set, so later reads pick up a
                // matcher that already carries the names.
                _matcherPuzzlePieceInteractedCount = matcher;
            }

            // Returns the cached instance, so a context asked for a group with this matcher
            // receives the same matcher object on every call.
            return _matcherPuzzlePieceInteractedCount;
        }
    }

    /// <summary>
    /// Cached single-component matcher for PuzzlePieceInteractedEvent. Because it holds exactly one
    /// index, it can be passed into the AllOf, AnyOf or NoneOf overloads that merge other matchers,
    /// and those overloads accept only one-index matchers.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> PuzzlePieceInteractedEvent {
        get {
            if (_matcherPuzzlePieceInteractedEvent == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.PuzzlePieceInteractedEvent);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherPuzzlePieceInteractedEvent = matcher;
            }

            return _matcherPuzzlePieceInteractedEvent;
        }
    }

    /// <summary>
    /// Matches entities that own QuestAutoSaveBlocked, regardless of their other components. A
    /// group built on it gains an entity when that component is added and loses it when the
    /// component is removed.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> QuestAutoSaveBlocked {
        get {
            if (_matcherQuestAutoSaveBlocked == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.QuestAutoSaveBlocked);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherQuestAutoSaveBlocked = matcher;
            }

            return _matcherQuestAutoSaveBlocked;
        }
    }

    /// <summary>
    /// Returns the shared QuestFsm matcher and builds it on the first read. Every later read costs
    /// one null comparison and no allocation.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> QuestFsm {
        get {
            if (_matcherQuestFsm == null) {
                // The lookup value passed here is the QuestFsm component's slot on each entity,
                // and the same number indexes its entry in componentNames.
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.QuestFsm);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherQuestFsm = matcher;
            }

            return _matcherQuestFsm;
        }
    }

    /// <summary>
    /// An entity qualifies as soon as it owns QuestFsmUpdateEveryFrame. No NoneOf part is added, so
    /// nothing here excludes entities.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> QuestFsmUpdateEveryFrame {
        get {
            if (_matcherQuestFsmUpdateEveryFrame == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.QuestFsmUpdateEveryFrame);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherQuestFsmUpdateEveryFrame = matcher;
            }

            return _matcherQuestFsmUpdateEveryFrame;
        }
    }

    /// <summary>
    /// Uses the same lazy scheme as its neighbours, keyed on the QuestFsmUpdateNextFrame index. Its
    /// cache field is separate, so creating this matcher does not create any other.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> QuestFsmUpdateNextFrame {
        get {
            if (_matcherQuestFsmUpdateNextFrame == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.QuestFsmUpdateNextFrame);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherQuestFsmUpdateNextFrame = matcher;
            }

            return _matcherQuestFsmUpdateNextFrame;
        }
    }

    /// <summary>
    /// Matcher for QuestFsmUpdateThisFrame. Passing it together with QuestFsm to
    /// Matcher&lt;GameEntity&gt;.AllOf produces a matcher that requires both indices on the same
    /// entity.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> QuestFsmUpdateThisFrame {
        get {
            if (_matcherQuestFsmUpdateThisFrame == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.QuestFsmUpdateThisFrame);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherQuestFsmUpdateThisFrame = matcher;
            }

            return _matcherQuestFsmUpdateThisFrame;
        }
    }

    /// <summary>
    /// Matcher for Recovery. The static cache lives for the whole process, so the first read
    /// anywhere fixes the instance that every later caller shares.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Recovery {
        get {
            if (_matcherRecovery == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Recovery);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherRecovery = matcher;
            }

            return _matcherRecovery;
        }
    }

    /// <summary>
    /// Matcher for RemovePlayerEvent. Matching tests only whether the index is present on the
    /// entity, never any value stored in the component.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> RemovePlayerEvent {
        get {
            if (_matcherRemovePlayerEvent == null) {
                // AllOf receives the RemovePlayerEvent index alone, so the resulting matcher's
                // index list has length one.
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.RemovePlayerEvent);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherRemovePlayerEvent = matcher;
            }

            return _matcherRemovePlayerEvent;
        }
    }

    /// <summary>
    /// Matcher for RendererTinter. Once the field is non-null it is never reassigned, so reads
    /// before and after any system starts return the identical object.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> RendererTinter {
        get {
            if (_matcherRendererTinter == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.RendererTinter);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherRendererTinter = matcher;
            }

            return _matcherRendererTinter;
        }
    }

    /// <summary>
    /// Shared matcher for RenderTransform. It is built from a single lookup index through AllOf and
    /// carries the names table, so it describes itself by component name.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> RenderTransform {
        get {
            if (_matcherRenderTransform == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.RenderTransform);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherRenderTransform = matcher;
            }

            return _matcherRenderTransform;
        }
    }

    /// <summary>
    /// Matcher for RespawnPlayersEvent. Because it holds one index, an entity that has this
    /// component plus any number of others still matches.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> RespawnPlayersEvent {
        get {
            if (_matcherRespawnPlayersEvent == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.RespawnPlayersEvent);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherRespawnPlayersEvent = matcher;
            }

            return _matcherRespawnPlayersEvent;
        }
    }

    /// <summary>
    /// Matcher for RestTriggeredEvent, built on demand and cached in its own static field.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> RestTriggeredEvent {
        get {
            // This check is the only gate on construction. If it were removed, every read would
            // allocate a fresh matcher, and the returned object would differ from call to call.
            if (_matcherRestTriggeredEvent == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.RestTriggeredEvent);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherRestTriggeredEvent = matcher;
            }

            return _matcherRestTriggeredEvent;
        }
    }

    /// <summary>
    /// Matcher for Revivable. An entity matches only while Revivable is attached, so removing the
    /// component drops the entity from any group made with this matcher.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Revivable {
        get {
            if (_matcherRevivable == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Revivable);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherRevivable = matcher;
            }

            return _matcherRevivable;
        }
    }

    /// <summary>
    /// Matcher for ReviveBeacon. Its index differs from ReviveBeaconReference's, so an entity that
    /// has only one of the two components matches only that component's matcher.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> ReviveBeacon {
        get {
            if (_matcherReviveBeacon == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.ReviveBeacon);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherReviveBeacon = matcher;
            }

            return _matcherReviveBeacon;
        }
    }

    /// <summary>
    /// Matcher for ReviveBeaconReference. It is lazily built and kept in a cache field apart from
    /// the ReviveBeacon matcher.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> ReviveBeaconReference {
        get {
            if (_matcherReviveBeaconReference == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.ReviveBeaconReference);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherReviveBeaconReference = matcher;
            }

            return _matcherReviveBeaconReference;
        }
    }

    /// <summary>
    /// Matcher for ReviveEvent. To require this component together with another, combine
    /// single-index matchers through AllOf rather than changing this property.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> ReviveEvent {
        get {
            if (_matcherReviveEvent == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.ReviveEvent);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherReviveEvent = matcher;
            }

            return _matcherReviveEvent;
        }
    }

    /// <summary>
    /// Matcher for Rigidbody. The Rigidbody index alone decides membership, so the shape of the
    /// component's data plays no part.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Rigidbody {
        get {
            if (_matcherRigidbody == null) {
                // The cast to Matcher<GameEntity> is what makes the concrete type's public
                // componentNames field reachable on the following line.
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Rigidbody);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherRigidbody = matcher;
            }

            return _matcherRigidbody;
        }
    }

    /// <summary>
    /// Matcher for RollBlocked. Used in a NoneOf clause of a combined matcher, its single index
    /// excludes entities that carry RollBlocked.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> RollBlocked {
        get {
            if (_matcherRollBlocked == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.RollBlocked);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherRollBlocked = matcher;
            }

            return _matcherRollBlocked;
        }
    }

    /// <summary>
    /// Matcher for RollCommand. Entities lacking RollCommand are never matched, whatever else they
    /// hold.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> RollCommand {
        get {
            if (_matcherRollCommand == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.RollCommand);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherRollCommand = matcher;
            }

            return _matcherRollCommand;
        }
    }

    /// <summary>
    /// Matcher for RollCooldown. It is built once, and the names table assigned to it is shared by
    /// reference with every other matcher in this class.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> RollCooldown {
        get {
            if (_matcherRollCooldown == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.RollCooldown);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherRollCooldown = matcher;
            }

            return _matcherRollCooldown;
        }
    }

    /// <summary>
    /// Matcher for RollCount. The getter has no parameters and no side effects apart from filling
    /// the cache on the first read.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> RollCount {
        get {
            if (_matcherRollCount == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.RollCount);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherRollCount = matcher;
            }

            return _matcherRollCount;
        }
    }

    /// <summary>
    /// Matcher for Rolling. Two reads return the same reference, so comparing them with == yields
    /// true.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Rolling {
        get {
            if (_matcherRolling == null) {
                // The Rolling index is the only argument, so the matcher requires exactly this
                // component and nothing else.
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Rolling);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherRolling = matcher;
            }

            return _matcherRolling;
        }
    }

    /// <summary>
    /// Matcher for RotationTween, built on demand and kept for reuse.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> RotationTween {
        get {
            if (_matcherRotationTween == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.RotationTween);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherRotationTween = matcher;
            }

            return _matcherRotationTween;
        }
    }

    /// <summary>
    /// Matcher for SaveParrotDestructibleCollider. An entity qualifies by owning that component
    /// alone, with no further condition attached here.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> SaveParrotDestructibleCollider {
        get {
            if (_matcherSaveParrotDestructibleCollider == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.SaveParrotDestructibleCollider);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherSaveParrotDestructibleCollider = matcher;
            }

            return _matcherSaveParrotDestructibleCollider;
        }
    }

    /// <summary>
    /// Matcher for SaveStone. It uses a different index from SaveStoneInRange and
    /// SaveStoneUpdateEvent, so each of the three matchers selects by its own component only.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> SaveStone {
        get {
            if (_matcherSaveStone == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.SaveStone);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherSaveStone = matcher;
            }

            return _matcherSaveStone;
        }
    }

    /// <summary>
    /// Matcher for SaveStoneInRange. Owning SaveStone without this component does not satisfy it.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> SaveStoneInRange {
        get {
            if (_matcherSaveStoneInRange == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.SaveStoneInRange);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherSaveStoneInRange = matcher;
            }

            return _matcherSaveStoneInRange;
        }
    }

    /// <summary>
    /// Matcher for SaveStoneUpdateEvent, kept in its own static cache and created the first time it
    /// is read.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> SaveStoneUpdateEvent {
        get {
            if (_matcherSaveStoneUpdateEvent == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.SaveStoneUpdateEvent);
                // Setting the names is for description only. Leaving it out would not change which
                // entities match, but the matcher would then print indices instead of names.
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherSaveStoneUpdateEvent = matcher;
            }

            return _matcherSaveStoneUpdateEvent;
        }
    }

    /// <summary>
    /// Matcher for ScreenEffect. Its index set does not include ScreenEffectPlayer's, so
    /// ScreenEffect entities match whether or not they also carry ScreenEffectPlayer.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> ScreenEffect {
        get {
            if (_matcherScreenEffect == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.ScreenEffect);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherScreenEffect = matcher;
            }

            return _matcherScreenEffect;
        }
    }

    /// <summary>
    /// Matcher for ScreenEffectPlayer. An entity needs only this component to match.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> ScreenEffectPlayer {
        get {
            if (_matcherScreenEffectPlayer == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.ScreenEffectPlayer);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherScreenEffectPlayer = matcher;
            }

            return _matcherScreenEffectPlayer;
        }
    }

    /// <summary>
    /// Matcher for SecondPlayer. Membership follows the presence of the SecondPlayer component and
    /// nothing more.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> SecondPlayer {
        get {
            if (_matcherSecondPlayer == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.SecondPlayer);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherSecondPlayer = matcher;
            }

            return _matcherSecondPlayer;
        }
    }

    /// <summary>
    /// Matcher for SelectedTavernTalesData, lazily built and then returned from the cache.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> SelectedTavernTalesData {
        get {
            if (_matcherSelectedTavernTalesData == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.SelectedTavernTalesData);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherSelectedTavernTalesData = matcher;
            }

            return _matcherSelectedTavernTalesData;
        }
    }

    /// <summary>
    /// Matcher for SelfHealing. An entity matches while SelfHealing is present and stops matching
    /// once it is removed.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> SelfHealing {
        get {
            if (_matcherSelfHealing == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.SelfHealing);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherSelfHealing = matcher;
            }

            return _matcherSelfHealing;
        }
    }

    /// <summary>
    /// Matcher for Shadow. It holds a single index, so it is valid input for the merging AllOf,
    /// AnyOf and NoneOf overloads.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Shadow {
        get {
            if (_matcherShadow == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Shadow);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherShadow = matcher;
            }

            return _matcherShadow;
        }
    }

    /// <summary>
    /// Matcher for ShieldBlocking. Its index differs from ShieldReflective's, so the two can be
    /// combined with AnyOf to select entities that have either component.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> ShieldBlocking {
        get {
            if (_matcherShieldBlocking == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.ShieldBlocking);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherShieldBlocking = matcher;
            }

            return _matcherShieldBlocking;
        }
    }

    /// <summary>
    /// Matcher for ShieldReflective. An entity matches on this component alone, independent of
    /// ShieldBlocking.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> ShieldReflective {
        get {
            if (_matcherShieldReflective == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.ShieldReflective);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherShieldReflective = matcher;
            }

            return _matcherShieldReflective;
        }
    }

    /// <summary>
    /// Matcher for ShipBlueprintEffects, created on first access and cached afterwards.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> ShipBlueprintEffects {
        get {
            if (_matcherShipBlueprintEffects == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.ShipBlueprintEffects);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherShipBlueprintEffects = matcher;
            }

            return _matcherShipBlueprintEffects;
        }
    }

    /// <summary>
    /// Matcher for ShipBlueprintItemData. The stored data inside the component is never inspected;
    /// only the presence of the index counts.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> ShipBlueprintItemData {
        get {
            if (_matcherShipBlueprintItemData == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.ShipBlueprintItemData);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherShipBlueprintItemData = matcher;
            }

            return _matcherShipBlueprintItemData;
        }
    }

    /// <summary>
    /// Matcher for ShipBlueprintsRefreshedEvent, following the same create-once, return-cached
    /// pattern.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> ShipBlueprintsRefreshedEvent {
        get {
            if (_matcherShipBlueprintsRefreshedEvent == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.ShipBlueprintsRefreshedEvent);
                // After this assignment, the matcher's description uses the
                // ShipBlueprintsRefreshedEvent name from the shared table at this component's
                // index.
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherShipBlueprintsRefreshedEvent = matcher;
            }

            return _matcherShipBlueprintsRefreshedEvent;
        }
    }

    /// <summary>
    /// Matcher for ShipBoost. An entity matches while it holds ShipBoost, whatever ship-related
    /// components it has besides.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> ShipBoost {
        get {
            if (_matcherShipBoost == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.ShipBoost);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherShipBoost = matcher;
            }

            return _matcherShipBoost;
        }
    }

    /// <summary>
    /// Matcher for ShipCannonAttackConfig. It needs this component only; ShipCannon is not
    /// required.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> ShipCannonAttackConfig {
        get {
            if (_matcherShipCannonAttackConfig == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.ShipCannonAttackConfig);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherShipCannonAttackConfig = matcher;
            }

            return _matcherShipCannonAttackConfig;
        }
    }

    /// <summary>
    /// Matcher for ShipCannon. Pairing it with ShipCannonRotationDelta through AllOf would narrow
    /// the selection to entities that have both components.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> ShipCannon {
        get {
            if (_matcherShipCannon == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.ShipCannon);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherShipCannon = matcher;
            }

            return _matcherShipCannon;
        }
    }

    /// <summary>
    /// Matcher for ShipCannonRotationDelta, lazily built from its single lookup index.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> ShipCannonRotationDelta {
        get {
            if (_matcherShipCannonRotationDelta == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.ShipCannonRotationDelta);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherShipCannonRotationDelta = matcher;
            }

            return _matcherShipCannonRotationDelta;
        }
    }

    /// <summary>
    /// Matcher for Ship. Entities with ShipReference or ShipConfig but no Ship component are not
    /// selected.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Ship {
        get {
            if (_matcherShip == null) {
                // AllOf is given the Ship index only, so this matcher does not require any of the
                // other ship components listed here.
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Ship);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherShip = matcher;
            }

            return _matcherShip;
        }
    }

    /// <summary>
    /// Matcher for ShipConfig, created on first read and reused after that.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> ShipConfig {
        get {
            if (_matcherShipConfig == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.ShipConfig);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherShipConfig = matcher;
            }

            return _matcherShipConfig;
        }
    }

    /// <summary>
    /// Matcher for ShipDock. Presence of the ShipDock index is the whole test.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> ShipDock {
        get {
            if (_matcherShipDock == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.ShipDock);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherShipDock = matcher;
            }

            return _matcherShipDock;
        }
    }

    /// <summary>
    /// Matcher for ShipEnterBlocked. Placed in NoneOf within a combined matcher, its index rules
    /// out entities that carry this component.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> ShipEnterBlocked {
        get {
            if (_matcherShipEnterBlocked == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.ShipEnterBlocked);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherShipEnterBlocked = matcher;
            }

            return _matcherShipEnterBlocked;
        }
    }

    /// <summary>
    /// Matcher for ShipEnterCamFocusRuntimeScreenEffect, built once and cached under its own field.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> ShipEnterCamFocusRuntimeScreenEffect {
        get {
            if (_matcherShipEnterCamFocusRuntimeScreenEffect == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.ShipEnterCamFocusRuntimeScreenEffect);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherShipEnterCamFocusRuntimeScreenEffect = matcher;
            }

            return _matcherShipEnterCamFocusRuntimeScreenEffect;
        }
    }

    /// <summary>
    /// Matcher for ShipEnterEvent. It is separate from ShipExitEvent, so each selects entities by
    /// its own component only.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> ShipEnterEvent {
        get {
            if (_matcherShipEnterEvent == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.ShipEnterEvent);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherShipEnterEvent = matcher;
            }

            return _matcherShipEnterEvent;
        }
    }

    /// <summary>
    /// Matcher for ShipExitEvent. An entity holding both the enter and exit components matches both
    /// matchers.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> ShipExitEvent {
        get {
            if (_matcherShipExitEvent == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.ShipExitEvent);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherShipExitEvent = matcher;
            }

            return _matcherShipExitEvent;
        }
    }

    /// <summary>
    /// Matcher for ShipExitSensorRange. Its single index makes it usable as a part inside merged
    /// matchers.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> ShipExitSensorRange {
        get {
            if (_matcherShipExitSensorRange == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.ShipExitSensorRange);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherShipExitSensorRange = matcher;
            }

            return _matcherShipExitSensorRange;
        }
    }

    /// <summary>
    /// Matcher for ShipFeedbackState, following the lazy, cached pattern with one null check per
    /// read.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> ShipFeedbackState {
        get {
            if (_matcherShipFeedbackState == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.ShipFeedbackState);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherShipFeedbackState = matcher;
            }

            return _matcherShipFeedbackState;
        }
    }

    /// <summary>
    /// Matcher for ShipInteriorEnterEvent. Only the presence of this component matters for
    /// membership.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> ShipInteriorEnterEvent {
        get {
            if (_matcherShipInteriorEnterEvent == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.ShipInteriorEnterEvent);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherShipInteriorEnterEvent = matcher;
            }

            return _matcherShipInteriorEnterEvent;
        }
    }

    /// <summary>
    /// Matcher for ShipMovementPoint, built from one lookup index and returned from the cache.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> ShipMovementPoint {
        get {
            if (_matcherShipMovementPoint == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.ShipMovementPoint);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherShipMovementPoint = matcher;
            }

            return _matcherShipMovementPoint;
        }
    }

    /// <summary>
    /// Matcher for ShipPassengerUpdatedEvent. An entity joins groups built from it when the
    /// component is added and leaves them when it is removed.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> ShipPassengerUpdatedEvent {
        get {
            if (_matcherShipPassengerUpdatedEvent == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.ShipPassengerUpdatedEvent);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherShipPassengerUpdatedEvent = matcher;
            }

            return _matcherShipPassengerUpdatedEvent;
        }
    }

    /// <summary>
    /// Matcher for ShipPathAgent, created on first use and shared after that.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> ShipPathAgent {
        get {
            if (_matcherShipPathAgent == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.ShipPathAgent);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherShipPathAgent = matcher;
            }

            return _matcherShipPathAgent;
        }
    }

    /// <summary>
    /// Matcher for ShipReference. It is independent of the Ship matcher, so an entity needs only
    /// ShipReference to match here.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> ShipReference {
        get {
            if (_matcherShipReference == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.ShipReference);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherShipReference = matcher;
            }

            return _matcherShipReference;
        }
    }

    /// <summary>
    /// Matcher for ShipSailInfo. The component's index alone defines the match.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> ShipSailInfo {
        get {
            if (_matcherShipSailInfo == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.ShipSailInfo);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherShipSailInfo = matcher;
            }

            return _matcherShipSailInfo;
        }
    }

    /// <summary>
    /// Matcher for ShipSpecialAmmoCapacityUpdatedEvent, kept in its own static field after the
    /// first build.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> ShipSpecialAmmoCapacityUpdatedEvent {
        get {
            if (_matcherShipSpecialAmmoCapacityUpdatedEvent == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.ShipSpecialAmmoCapacityUpdatedEvent);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherShipSpecialAmmoCapacityUpdatedEvent = matcher;
            }

            return _matcherShipSpecialAmmoCapacityUpdatedEvent;
        }
    }

    /// <summary>
    /// Matcher for ShipSpecialAttackConfig. It does not require ShipCannonAttackConfig, and the two
    /// can be combined through AnyOf.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> ShipSpecialAttackConfig {
        get {
            if (_matcherShipSpecialAttackConfig == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.ShipSpecialAttackConfig);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherShipSpecialAttackConfig = matcher;
            }

            return _matcherShipSpecialAttackConfig;
        }
    }

    /// <summary>
    /// Matcher for ShopInteractable. An entity matches while this single component is attached.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> ShopInteractable {
        get {
            if (_matcherShopInteractable == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.ShopInteractable);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherShopInteractable = matcher;
            }

            return _matcherShopInteractable;
        }
    }

    /// <summary>
    /// Matcher for SideScrollingMode, lazily created and then returned unchanged.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> SideScrollingMode {
        get {
            if (_matcherSideScrollingMode == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.SideScrollingMode);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherSideScrollingMode = matcher;
            }

            return _matcherSideScrollingMode;
        }
    }

    /// <summary>
    /// Matcher for SoundStatesReference. Membership depends only on whether that component is
    /// present.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> SoundStatesReference {
        get {
            if (_matcherSoundStatesReference == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.SoundStatesReference);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherSoundStatesReference = matcher;
            }

            return _matcherSoundStatesReference;
        }
    }

    /// <summary>
    /// Matcher for Source. It differs from SourceTransform's matcher, so an entity owning only one
    /// of the two matches only that component's matcher.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Source {
        get {
            if (_matcherSource == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Source);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherSource = matcher;
            }

            return _matcherSource;
        }
    }

    /// <summary>
    /// Matcher for SourceTransform, built on first read from its own index.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> SourceTransform {
        get {
            if (_matcherSourceTransform == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.SourceTransform);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherSourceTransform = matcher;
            }

            return _matcherSourceTransform;
        }
    }

    /// <summary>
    /// Matcher for SpawnerOverrideDuration. It holds one index and no exclusions.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> SpawnerOverrideDuration {
        get {
            if (_matcherSpawnerOverrideDuration == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.SpawnerOverrideDuration);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherSpawnerOverrideDuration = matcher;
            }

            return _matcherSpawnerOverrideDuration;
        }
    }

    /// <summary>
    /// Matcher for SpawnTableItem, following the same create-once pattern as every other property
    /// in this class.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> SpawnTableItem {
        get {
            if (_matcherSpawnTableItem == null) {
                // The SpawnTableItem index is the sole requirement, so entities with any
                // additional components still match.
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.SpawnTableItem);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherSpawnTableItem = matcher;
            }

            // Every read after the first returns this stored reference, with no further
            // construction.
            return _matcherSpawnTableItem;
        }
    }
}

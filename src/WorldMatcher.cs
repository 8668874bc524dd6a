/// <summary>
/// Supplies ready-made Entitas matchers for world entities, one per world component, each selecting
/// entities that carry that single component. Each property pairs with a private static field. The
/// first read finds the field null, builds an all-of matcher over the component's index from
/// WorldComponentsLookup, attaches the lookup's name table and stores it, so later reads return
/// that same object without allocating. The AllOf and AnyOf methods at the end combine indices or
/// existing matchers into new compound matchers and do not cache their results. No call order is
/// needed, and any property may be read first.
/// </summary>
public sealed class WorldMatcher {

    /// <summary>
    /// These are the caches behind the properties below, one per component. Each stays null until
    /// its property is first read, then keeps that matcher for the life of the process, since
    /// nothing in this class clears it. Having no access modifier, they are private, so the
    /// properties are the only way to reach them.
    /// </summary>
    static Entitas.IMatcher<WorldEntity> _matcherActivateSpawner;
    static Entitas.IMatcher<WorldEntity> _matcherBlockSceneZoneDetection;
    static Entitas.IMatcher<WorldEntity> _matcherCanRespawn;
    static Entitas.IMatcher<WorldEntity> _matcherChangeSceneZoneVisualCommand;
    static Entitas.IMatcher<WorldEntity> _matcherCreateOverworldCommand;
    static Entitas.IMatcher<WorldEntity> _matcherCurrentAdjustTrigger;
    static Entitas.IMatcher<WorldEntity> _matcherCurrentSceneZoneVisual;
    static Entitas.IMatcher<WorldEntity> _matcherCurrentUnitVisualDataOverrideOwner;
    static Entitas.IMatcher<WorldEntity> _matcherCurrentZone;
    static Entitas.IMatcher<WorldEntity> _matcherDespawnSceneCommand;
    static Entitas.IMatcher<WorldEntity> _matcherDespawnSceneCompletedEvent;
    static Entitas.IMatcher<WorldEntity> _matcherDestroyed;
    static Entitas.IMatcher<WorldEntity> _matcherDestroyOverworldCommand;
    static Entitas.IMatcher<WorldEntity> _matcherFirstInit;
    static Entitas.IMatcher<WorldEntity> _matcherFogMultiplier;
    static Entitas.IMatcher<WorldEntity> _matcherGenericSpawner;
    static Entitas.IMatcher<WorldEntity> _matcherGenericSpawnerEventHolder;
    static Entitas.IMatcher<WorldEntity> _matcherGrid;
    static Entitas.IMatcher<WorldEntity> _matcherInactive;
    static Entitas.IMatcher<WorldEntity> _matcherInfinitySpawner;
    static Entitas.IMatcher<WorldEntity> _matcherMainOverworld;
    static Entitas.IMatcher<WorldEntity> _matcherMapIconWorldExploredTable;
    static Entitas.IMatcher<WorldEntity> _matcherMapUIWorldSceneController;
    static Entitas.IMatcher<WorldEntity> _matcherOverrideSceneZoneVisualBlendDuration;
    static Entitas.IMatcher<WorldEntity> _matcherQuestSpawner;
    static Entitas.IMatcher<WorldEntity> _matcherRespawnInternalPortal;
    static Entitas.IMatcher<WorldEntity> _matcherRespawnList;
    static Entitas.IMatcher<WorldEntity> _matcherRespawnSceneCommand;
    static Entitas.IMatcher<WorldEntity> _matcherSceneController;
    static Entitas.IMatcher<WorldEntity> _matcherSceneZoneVisualReplacementData;
    static Entitas.IMatcher<WorldEntity> _matcherSpawned;
    static Entitas.IMatcher<WorldEntity> _matcherSpawnedEnemies;
    static Entitas.IMatcher<WorldEntity> _matcherSpawnerCallback;
    static Entitas.IMatcher<WorldEntity> _matcherSpawnerCurrentCount;
    static Entitas.IMatcher<WorldEntity> _matcherSpawnerOverrideDuration;
    static Entitas.IMatcher<WorldEntity> _matcherSpawnLocation;
    static Entitas.IMatcher<WorldEntity> _matcherSpawnTableItem;
    static Entitas.IMatcher<WorldEntity> _matcherSpawnType;
    static Entitas.IMatcher<WorldEntity> _matcherTilemapGrid;
    static Entitas.IMatcher<WorldEntity> _matcherTimerCallback;
    static Entitas.IMatcher<WorldEntity> _matcherTimer;
    static Entitas.IMatcher<WorldEntity> _matcherToDeactivate;
    static Entitas.IMatcher<WorldEntity> _matcherUnitSpawner;
    static Entitas.IMatcher<WorldEntity> _matcherWaveClearGiveKey;
    static Entitas.IMatcher<WorldEntity> _matcherWaypoint;
    static Entitas.IMatcher<WorldEntity> _matcherWorldDestroyedListener;

    /// <summary>
    /// Matches every world entity that holds the ActivateSpawner component, whatever other
    /// components it also has, because AllOf with one index tests only that index.
    /// </summary>
    public static Entitas.IMatcher<WorldEntity> ActivateSpawner {
        get {
            // Null means the matcher is not yet built, and after the first read this branch is
            // skipped. For example, the first read of ActivateSpawner builds and stores the
            // matcher, and the second goes straight to the return and yields the same reference.
            if (_matcherActivateSpawner == null) {
                // AllOf returns the interface type, and the cast to the concrete Matcher exposes
                // the componentNames field set on the next line. The index is read from
                // WorldComponentsLookup at this moment and kept inside the matcher, so the cached
                // matcher uses the value seen at first access.
                var matcher = (Entitas.Matcher<WorldEntity>)Entitas.Matcher<WorldEntity>.AllOf(WorldComponentsLookup.ActivateSpawner);
                // Attaches the shared name table so that the matcher's text form can show
                // component names instead of bare indices. Matching itself compares indices only.
                matcher.componentNames = WorldComponentsLookup.componentNames;
                // Stored only after the names are attached. If the cast or the lookup threw, the
                // field would stay null and the next read would start the build again.
                _matcherActivateSpawner = matcher;
            }

            // Callers get the cached instance, so any code that compares or keys on matcher
            // references sees one object per component.
            return _matcherActivateSpawner;
        }
    }

    /// <summary>
    /// Same lazy build as ActivateSpawner, keyed on the BlockSceneZoneDetection index. The steps
    /// inside follow the same sequence: build, attach names, store, return.
    /// </summary>
    public static Entitas.IMatcher<WorldEntity> BlockSceneZoneDetection {
        get {
            if (_matcherBlockSceneZoneDetection == null) {
                var matcher = (Entitas.Matcher<WorldEntity>)Entitas.Matcher<WorldEntity>.AllOf(WorldComponentsLookup.BlockSceneZoneDetection);
                matcher.componentNames = WorldComponentsLookup.componentNames;
                _matcherBlockSceneZoneDetection = matcher;
            }

            return _matcherBlockSceneZoneDetection;
        }
    }

    /// <summary>
    /// Matches entities with CanRespawn. An entity that also carries RespawnList or
    /// RespawnSceneCommand still matches here, because only this one index is required.
    /// </summary>
    public static Entitas.IMatcher<WorldEntity> CanRespawn {
        get {
            if (_matcherCanRespawn == null) {
                var matcher = (Entitas.Matcher<WorldEntity>)Entitas.Matcher<WorldEntity>.AllOf(WorldComponentsLookup.CanRespawn);
                matcher.componentNames = WorldComponentsLookup.componentNames;
                _matcherCanRespawn = matcher;
            }

            return _matcherCanRespawn;
        }
    }

    /// <summary>
    /// Selects by the ChangeSceneZoneVisualCommand index alone. An entity that holds
    /// CurrentSceneZoneVisual but not this component is not matched, since each component has its
    /// own separate matcher.
    /// </summary>
    public static Entitas.IMatcher<WorldEntity> ChangeSceneZoneVisualCommand {
        get {
            if (_matcherChangeSceneZoneVisualCommand == null) {
                var matcher = (Entitas.Matcher<WorldEntity>)Entitas.Matcher<WorldEntity>.AllOf(WorldComponentsLookup.ChangeSceneZoneVisualCommand);
                matcher.componentNames = WorldComponentsLookup.componentNames;
                _matcherChangeSceneZoneVisualCommand = matcher;
            }

            return _matcherChangeSceneZoneVisualCommand;
        }
    }

    /// <summary>
    /// Built independently of DestroyOverworldCommand: reading one of these properties never fills
    /// the other's cache field.
    /// </summary>
    public static Entitas.IMatcher<WorldEntity> CreateOverworldCommand {
        get {
            if (_matcherCreateOverworldCommand == null) {
                var matcher = (Entitas.Matcher<WorldEntity>)Entitas.Matcher<WorldEntity>.AllOf(WorldComponentsLookup.CreateOverworldCommand);
                matcher.componentNames = WorldComponentsLookup.componentNames;
                _matcherCreateOverworldCommand = matcher;
            }

            return _matcherCreateOverworldCommand;
        }
    }

    /// <summary>
    /// Each property fills only its own field, so reading CurrentAdjustTrigger leaves the other
    /// forty-five caches as they were.
    /// </summary>
    public static Entitas.IMatcher<WorldEntity> CurrentAdjustTrigger {
        get {
            if (_matcherCurrentAdjustTrigger == null) {
                var matcher = (Entitas.Matcher<WorldEntity>)Entitas.Matcher<WorldEntity>.AllOf(WorldComponentsLookup.CurrentAdjustTrigger);
                matcher.componentNames = WorldComponentsLookup.componentNames;
                _matcherCurrentAdjustTrigger = matcher;
            }

            return _matcherCurrentAdjustTrigger;
        }
    }

    /// <summary>
    /// Matches on CurrentSceneZoneVisual only. Combining it with another component, such as
    /// OverrideSceneZoneVisualBlendDuration, needs the AllOf overload at the end of the class.
    /// </summary>
    public static Entitas.IMatcher<WorldEntity> CurrentSceneZoneVisual {
        get {
            if (_matcherCurrentSceneZoneVisual == null) {
                var matcher = (Entitas.Matcher<WorldEntity>)Entitas.Matcher<WorldEntity>.AllOf(WorldComponentsLookup.CurrentSceneZoneVisual);
                matcher.componentNames = WorldComponentsLookup.componentNames;
                _matcherCurrentSceneZoneVisual = matcher;
            }

            return _matcherCurrentSceneZoneVisual;
        }
    }

    /// <summary>
    /// Single-index matcher for CurrentUnitVisualDataOverrideOwner, built and cached the same way
    /// as the others.
    /// </summary>
    public static Entitas.IMatcher<WorldEntity> CurrentUnitVisualDataOverrideOwner {
        get {
            if (_matcherCurrentUnitVisualDataOverrideOwner == null) {
                var matcher = (Entitas.Matcher<WorldEntity>)Entitas.Matcher<WorldEntity>.AllOf(WorldComponentsLookup.CurrentUnitVisualDataOverrideOwner);
                matcher.componentNames = WorldComponentsLookup.componentNames;
                _matcherCurrentUnitVisualDataOverrideOwner = matcher;
            }

            return _matcherCurrentUnitVisualDataOverrideOwner;
        }
    }

    /// <summary>
    /// If two entities both carry CurrentZone, both are matched. The matcher does nothing to keep
    /// the component on a single entity.
    /// </summary>
    public static Entitas.IMatcher<WorldEntity> CurrentZone {
        get {
            if (_matcherCurrentZone == null) {
                var matcher = (Entitas.Matcher<WorldEntity>)Entitas.Matcher<WorldEntity>.AllOf(WorldComponentsLookup.CurrentZone);
                matcher.componentNames = WorldComponentsLookup.componentNames;
                _matcherCurrentZone = matcher;
            }

            return _matcherCurrentZone;
        }
    }

    /// <summary>
    /// DespawnSceneCommand and DespawnSceneCompletedEvent have separate indices, so each matcher
    /// selects only entities holding its own component.
    /// </summary>
    public static Entitas.IMatcher<WorldEntity> DespawnSceneCommand {
        get {
            if (_matcherDespawnSceneCommand == null) {
                var matcher = (Entitas.Matcher<WorldEntity>)Entitas.Matcher<WorldEntity>.AllOf(WorldComponentsLookup.DespawnSceneCommand);
                matcher.componentNames = WorldComponentsLookup.componentNames;
                _matcherDespawnSceneCommand = matcher;
            }

            return _matcherDespawnSceneCommand;
        }
    }

    public static Entitas.IMatcher<WorldEntity> DespawnSceneCompletedEvent {
        get {
            if (_matcherDespawnSceneCompletedEvent == null) {
                var matcher = (Entitas.Matcher<WorldEntity>)Entitas.Matcher<WorldEntity>.AllOf(WorldComponentsLookup.DespawnSceneCompletedEvent);
                matcher.componentNames = WorldComponentsLookup.componentNames;
                _matcherDespawnSceneCompletedEvent = matcher;
            }

            return _matcherDespawnSceneCompletedEvent;
        }
    }

    /// <summary>
    /// Matches on the Destroyed index, which differs from DestroyOverworldCommand and
    /// WorldDestroyedListener. An entity holding only one of those is not matched here.
    /// </summary>
    public static Entitas.IMatcher<WorldEntity> Destroyed {
        get {
            if (_matcherDestroyed == null) {
                var matcher = (Entitas.Matcher<WorldEntity>)Entitas.Matcher<WorldEntity>.AllOf(WorldComponentsLookup.Destroyed);
                matcher.componentNames = WorldComponentsLookup.componentNames;
                _matcherDestroyed = matcher;
            }

            return _matcherDestroyed;
        }
    }

    public static Entitas.IMatcher<WorldEntity> DestroyOverworldCommand {
        get {
            if (_matcherDestroyOverworldCommand == null) {
                var matcher = (Entitas.Matcher<WorldEntity>)Entitas.Matcher<WorldEntity>.AllOf(WorldComponentsLookup.DestroyOverworldCommand);
                matcher.componentNames = WorldComponentsLookup.componentNames;
                _matcherDestroyOverworldCommand = matcher;
            }

            return _matcherDestroyOverworldCommand;
        }
    }

    /// <summary>
    /// Cached matcher for FirstInit. Because the field is static, the cache is shared by every
    /// context that uses WorldEntity, not built once per context.
    /// </summary>
    public static Entitas.IMatcher<WorldEntity> FirstInit {
        get {
            if (_matcherFirstInit == null) {
                var matcher = (Entitas.Matcher<WorldEntity>)Entitas.Matcher<WorldEntity>.AllOf(WorldComponentsLookup.FirstInit);
                matcher.componentNames = WorldComponentsLookup.componentNames;
                _matcherFirstInit = matcher;
            }

            return _matcherFirstInit;
        }
    }

    public static Entitas.IMatcher<WorldEntity> FogMultiplier {
        get {
            if (_matcherFogMultiplier == null) {
                var matcher = (Entitas.Matcher<WorldEntity>)Entitas.Matcher<WorldEntity>.AllOf(WorldComponentsLookup.FogMultiplier);
                matcher.componentNames = WorldComponentsLookup.componentNames;
                _matcherFogMultiplier = matcher;
            }

            return _matcherFogMultiplier;
        }
    }

    /// <summary>
    /// GenericSpawner and GenericSpawnerEventHolder are matched separately. To require both on one
    /// entity, pass the two matchers to AllOf(params IMatcher[]).
    /// </summary>
    public static Entitas.IMatcher<WorldEntity> GenericSpawner {
        get {
            if (_matcherGenericSpawner == null) {
                var matcher = (Entitas.Matcher<WorldEntity>)Entitas.Matcher<WorldEntity>.AllOf(WorldComponentsLookup.GenericSpawner);
                matcher.componentNames = WorldComponentsLookup.componentNames;
                _matcherGenericSpawner = matcher;
            }

            return _matcherGenericSpawner;
        }
    }

    public static Entitas.IMatcher<WorldEntity> GenericSpawnerEventHolder {
        get {
            if (_matcherGenericSpawnerEventHolder == null) {
                var matcher = (Entitas.Matcher<WorldEntity>)Entitas.Matcher<WorldEntity>.AllOf(WorldComponentsLookup.GenericSpawnerEventHolder);
                matcher.componentNames = WorldComponentsLookup.componentNames;
                _matcherGenericSpawnerEventHolder = matcher;
            }

            return _matcherGenericSpawnerEventHolder;
        }
    }

    /// <summary>
    /// Grid and TilemapGrid use different indices from WorldComponentsLookup, so an entity with
    /// only TilemapGrid does not match this matcher.
    /// </summary>
    public static Entitas.IMatcher<WorldEntity> Grid {
        get {
            if (_matcherGrid == null) {
                var matcher = (Entitas.Matcher<WorldEntity>)Entitas.Matcher<WorldEntity>.AllOf(WorldComponentsLookup.Grid);
                matcher.componentNames = WorldComponentsLookup.componentNames;
                _matcherGrid = matcher;
            }

            return _matcherGrid;
        }
    }

    /// <summary>
    /// Matches Inactive alone. An entity carrying ToDeactivate but not yet Inactive falls outside
    /// this matcher.
    /// </summary>
    public static Entitas.IMatcher<WorldEntity> Inactive {
        get {
            if (_matcherInactive == null) {
                var matcher = (Entitas.Matcher<WorldEntity>)Entitas.Matcher<WorldEntity>.AllOf(WorldComponentsLookup.Inactive);
                matcher.componentNames = WorldComponentsLookup.componentNames;
                _matcherInactive = matcher;
            }

            return _matcherInactive;
        }
    }

    /// <summary>
    /// Cached matcher for the InfinitySpawner index. As with every property here, it can only
    /// require the component to be present, never absent.
    /// </summary>
    public static Entitas.IMatcher<WorldEntity> InfinitySpawner {
        get {
            if (_matcherInfinitySpawner == null) {
                var matcher = (Entitas.Matcher<WorldEntity>)Entitas.Matcher<WorldEntity>.AllOf(WorldComponentsLookup.InfinitySpawner);
                matcher.componentNames = WorldComponentsLookup.componentNames;
                _matcherInfinitySpawner = matcher;
            }

            return _matcherInfinitySpawner;
        }
    }

    /// <summary>
    /// Cached single-component matcher for MainOverworld.
    /// </summary>
    public static Entitas.IMatcher<WorldEntity> MainOverworld {
        get {
            if (_matcherMainOverworld == null) {
                var matcher = (Entitas.Matcher<WorldEntity>)Entitas.Matcher<WorldEntity>.AllOf(WorldComponentsLookup.MainOverworld);
                matcher.componentNames = WorldComponentsLookup.componentNames;
                _matcherMainOverworld = matcher;
            }

            return _matcherMainOverworld;
        }
    }

    public static Entitas.IMatcher<WorldEntity> MapIconWorldExploredTable {
        get {
            if (_matcherMapIconWorldExploredTable == null) {
                var matcher = (Entitas.Matcher<WorldEntity>)Entitas.Matcher<WorldEntity>.AllOf(WorldComponentsLookup.MapIconWorldExploredTable);
                matcher.componentNames = WorldComponentsLookup.componentNames;
                _matcherMapIconWorldExploredTable = matcher;
            }

            return _matcherMapIconWorldExploredTable;
        }
    }

    public static Entitas.IMatcher<WorldEntity> MapUIWorldSceneController {
        get {
            if (_matcherMapUIWorldSceneController == null) {
                var matcher = (Entitas.Matcher<WorldEntity>)Entitas.Matcher<WorldEntity>.AllOf(WorldComponentsLookup.MapUIWorldSceneController);
                matcher.componentNames = WorldComponentsLookup.componentNames;
                _matcherMapUIWorldSceneController = matcher;
            }

            return _matcherMapUIWorldSceneController;
        }
    }

    public static Entitas.IMatcher<WorldEntity> OverrideSceneZoneVisualBlendDuration {
        get {
            if (_matcherOverrideSceneZoneVisualBlendDuration == null) {
                var matcher = (Entitas.Matcher<WorldEntity>)Entitas.Matcher<WorldEntity>.AllOf(WorldComponentsLookup.OverrideSceneZoneVisualBlendDuration);
                matcher.componentNames = WorldComponentsLookup.componentNames;
                _matcherOverrideSceneZoneVisualBlendDuration = matcher;
            }

            return _matcherOverrideSceneZoneVisualBlendDuration;
        }
    }

    /// <summary>
    /// QuestSpawner, UnitSpawner, InfinitySpawner and GenericSpawner each get their own matcher.
    /// AnyOf over them would select an entity holding any one of them.
    /// </summary>
    public static Entitas.IMatcher<WorldEntity> QuestSpawner {
        get {
            if (_matcherQuestSpawner == null) {
                var matcher = (Entitas.Matcher<WorldEntity>)Entitas.Matcher<WorldEntity>.AllOf(WorldComponentsLookup.QuestSpawner);
                matcher.componentNames = WorldComponentsLookup.componentNames;
                _matcherQuestSpawner = matcher;
            }

            return _matcherQuestSpawner;
        }
    }

    public static Entitas.IMatcher<WorldEntity> RespawnInternalPortal {
        get {
            if (_matcherRespawnInternalPortal == null) {
                var matcher = (Entitas.Matcher<WorldEntity>)Entitas.Matcher<WorldEntity>.AllOf(WorldComponentsLookup.RespawnInternalPortal);
                matcher.componentNames = WorldComponentsLookup.componentNames;
                _matcherRespawnInternalPortal = matcher;
            }

            return _matcherRespawnInternalPortal;
        }
    }

    /// <summary>
    /// Cached matcher for RespawnList, separate from the RespawnSceneCommand and
    /// RespawnInternalPortal matchers.
    /// </summary>
    public static Entitas.IMatcher<WorldEntity> RespawnList {
        get {
            if (_matcherRespawnList == null) {
                var matcher = (Entitas.Matcher<WorldEntity>)Entitas.Matcher<WorldEntity>.AllOf(WorldComponentsLookup.RespawnList);
                matcher.componentNames = WorldComponentsLookup.componentNames;
                _matcherRespawnList = matcher;
            }

            return _matcherRespawnList;
        }
    }

    public static Entitas.IMatcher<WorldEntity> RespawnSceneCommand {
        get {
            if (_matcherRespawnSceneCommand == null) {
                var matcher = (Entitas.Matcher<WorldEntity>)Entitas.Matcher<WorldEntity>.AllOf(WorldComponentsLookup.RespawnSceneCommand);
                matcher.componentNames = WorldComponentsLookup.componentNames;
                _matcherRespawnSceneCommand = matcher;
            }

            return _matcherRespawnSceneCommand;
        }
    }

    /// <summary>
    /// SceneController and MapUIWorldSceneController are distinct components with distinct cached
    /// matchers.
    /// </summary>
    public static Entitas.IMatcher<WorldEntity> SceneController {
        get {
            if (_matcherSceneController == null) {
                var matcher = (Entitas.Matcher<WorldEntity>)Entitas.Matcher<WorldEntity>.AllOf(WorldComponentsLookup.SceneController);
                matcher.componentNames = WorldComponentsLookup.componentNames;
                _matcherSceneController = matcher;
            }

            return _matcherSceneController;
        }
    }

    public static Entitas.IMatcher<WorldEntity> SceneZoneVisualReplacementData {
        get {
            if (_matcherSceneZoneVisualReplacementData == null) {
                var matcher = (Entitas.Matcher<WorldEntity>)Entitas.Matcher<WorldEntity>.AllOf(WorldComponentsLookup.SceneZoneVisualReplacementData);
                matcher.componentNames = WorldComponentsLookup.componentNames;
                _matcherSceneZoneVisualReplacementData = matcher;
            }

            return _matcherSceneZoneVisualReplacementData;
        }
    }

    /// <summary>
    /// Spawned, SpawnedEnemies, SpawnType and SpawnLocation are four separate indices. This matcher
    /// requires only Spawned.
    /// </summary>
    public static Entitas.IMatcher<WorldEntity> Spawned {
        get {
            if (_matcherSpawned == null) {
                var matcher = (Entitas.Matcher<WorldEntity>)Entitas.Matcher<WorldEntity>.AllOf(WorldComponentsLookup.Spawned);
                matcher.componentNames = WorldComponentsLookup.componentNames;
                _matcherSpawned = matcher;
            }

            return _matcherSpawned;
        }
    }

    public static Entitas.IMatcher<WorldEntity> SpawnedEnemies {
        get {
            if (_matcherSpawnedEnemies == null) {
                var matcher = (Entitas.Matcher<WorldEntity>)Entitas.Matcher<WorldEntity>.AllOf(WorldComponentsLookup.SpawnedEnemies);
                matcher.componentNames = WorldComponentsLookup.componentNames;
                _matcherSpawnedEnemies = matcher;
            }

            return _matcherSpawnedEnemies;
        }
    }

    public static Entitas.IMatcher<WorldEntity> SpawnerCallback {
        get {
            if (_matcherSpawnerCallback == null) {
                var matcher = (Entitas.Matcher<WorldEntity>)Entitas.Matcher<WorldEntity>.AllOf(WorldComponentsLookup.SpawnerCallback);
                matcher.componentNames = WorldComponentsLookup.componentNames;
                _matcherSpawnerCallback = matcher;
            }

            return _matcherSpawnerCallback;
        }
    }

    /// <summary>
    /// Cached matcher for SpawnerCurrentCount. It tests only that the component is present, not the
    /// value it holds.
    /// </summary>
    public static Entitas.IMatcher<WorldEntity> SpawnerCurrentCount {
        get {
            if (_matcherSpawnerCurrentCount == null) {
                var matcher = (Entitas.Matcher<WorldEntity>)Entitas.Matcher<WorldEntity>.AllOf(WorldComponentsLookup.SpawnerCurrentCount);
                matcher.componentNames = WorldComponentsLookup.componentNames;
                _matcherSpawnerCurrentCount = matcher;
            }

            return _matcherSpawnerCurrentCount;
        }
    }

    /// <summary>
    /// Requires the SpawnerOverrideDuration component. Entities without it are not selected,
    /// whatever other spawner components they carry.
    /// </summary>
    public static Entitas.IMatcher<WorldEntity> SpawnerOverrideDuration {
        get {
            if (_matcherSpawnerOverrideDuration == null) {
                var matcher = (Entitas.Matcher<WorldEntity>)Entitas.Matcher<WorldEntity>.AllOf(WorldComponentsLookup.SpawnerOverrideDuration);
                matcher.componentNames = WorldComponentsLookup.componentNames;
                _matcherSpawnerOverrideDuration = matcher;
            }

            return _matcherSpawnerOverrideDuration;
        }
    }

    public static Entitas.IMatcher<WorldEntity> SpawnLocation {
        get {
            if (_matcherSpawnLocation == null) {
                var matcher = (Entitas.Matcher<WorldEntity>)Entitas.Matcher<WorldEntity>.AllOf(WorldComponentsLookup.SpawnLocation);
                matcher.componentNames = WorldComponentsLookup.componentNames;
                _matcherSpawnLocation = matcher;
            }

            return _matcherSpawnLocation;
        }
    }

    public static Entitas.IMatcher<WorldEntity> SpawnTableItem {
        get {
            if (_matcherSpawnTableItem == null) {
                var matcher = (Entitas.Matcher<WorldEntity>)Entitas.Matcher<WorldEntity>.AllOf(WorldComponentsLookup.SpawnTableItem);
                matcher.componentNames = WorldComponentsLookup.componentNames;
                _matcherSpawnTableItem = matcher;
            }

            return _matcherSpawnTableItem;
        }
    }

    public static Entitas.IMatcher<WorldEntity> SpawnType {
        get {
            if (_matcherSpawnType == null) {
                var matcher = (Entitas.Matcher<WorldEntity>)Entitas.Matcher<WorldEntity>.AllOf(WorldComponentsLookup.SpawnType);
                matcher.componentNames = WorldComponentsLookup.componentNames;
                _matcherSpawnType = matcher;
            }

            return _matcherSpawnType;
        }
    }

    public static Entitas.IMatcher<WorldEntity> TilemapGrid {
        get {
            if (_matcherTilemapGrid == null) {
                var matcher = (Entitas.Matcher<WorldEntity>)Entitas.Matcher<WorldEntity>.AllOf(WorldComponentsLookup.TilemapGrid);
                matcher.componentNames = WorldComponentsLookup.componentNames;
                _matcherTilemapGrid = matcher;
            }

            return _matcherTilemapGrid;
        }
    }

    /// <summary>
    /// TimerCallback is listed before Timer in both the fields and the properties. That order has
    /// no effect on matching.
    /// </summary>
    public static Entitas.IMatcher<WorldEntity> TimerCallback {
        get {
            if (_matcherTimerCallback == null) {
                var matcher = (Entitas.Matcher<WorldEntity>)Entitas.Matcher<WorldEntity>.AllOf(WorldComponentsLookup.TimerCallback);
                matcher.componentNames = WorldComponentsLookup.componentNames;
                _matcherTimerCallback = matcher;
            }

            return _matcherTimerCallback;
        }
    }

    /// <summary>
    /// Requires only the Timer index. An entity with Timer but no TimerCallback still matches.
    /// </summary>
    public static Entitas.IMatcher<WorldEntity> Timer {
        get {
            if (_matcherTimer == null) {
                var matcher = (Entitas.Matcher<WorldEntity>)Entitas.Matcher<WorldEntity>.AllOf(WorldComponentsLookup.Timer);
                matcher.componentNames = WorldComponentsLookup.componentNames;
                _matcherTimer = matcher;
            }

            return _matcherTimer;
        }
    }

    /// <summary>
    /// Cached matcher for ToDeactivate, separate from the Inactive matcher above.
    /// </summary>
    public static Entitas.IMatcher<WorldEntity> ToDeactivate {
        get {
            if (_matcherToDeactivate == null) {
                var matcher = (Entitas.Matcher<WorldEntity>)Entitas.Matcher<WorldEntity>.AllOf(WorldComponentsLookup.ToDeactivate);
                matcher.componentNames = WorldComponentsLookup.componentNames;
                _matcherToDeactivate = matcher;
            }

            return _matcherToDeactivate;
        }
    }

    public static Entitas.IMatcher<WorldEntity> UnitSpawner {
        get {
            if (_matcherUnitSpawner == null) {
                var matcher = (Entitas.Matcher<WorldEntity>)Entitas.Matcher<WorldEntity>.AllOf(WorldComponentsLookup.UnitSpawner);
                matcher.componentNames = WorldComponentsLookup.componentNames;
                _matcherUnitSpawner = matcher;
            }

            return _matcherUnitSpawner;
        }
    }

    /// <summary>
    /// Cached single-component matcher for WaveClearGiveKey.
    /// </summary>
    public static Entitas.IMatcher<WorldEntity> WaveClearGiveKey {
        get {
            if (_matcherWaveClearGiveKey == null) {
                var matcher = (Entitas.Matcher<WorldEntity>)Entitas.Matcher<WorldEntity>.AllOf(WorldComponentsLookup.WaveClearGiveKey);
                matcher.componentNames = WorldComponentsLookup.componentNames;
                _matcherWaveClearGiveKey = matcher;
            }

            return _matcherWaveClearGiveKey;
        }
    }

    public static Entitas.IMatcher<WorldEntity> Waypoint {
        get {
            if (_matcherWaypoint == null) {
                var matcher = (Entitas.Matcher<WorldEntity>)Entitas.Matcher<WorldEntity>.AllOf(WorldComponentsLookup.Waypoint);
                matcher.componentNames = WorldComponentsLookup.componentNames;
                _matcherWaypoint = matcher;
            }

            return _matcherWaypoint;
        }
    }

    /// <summary>
    /// The last cached matcher in the class, for WorldDestroyedListener. It follows the same
    /// build-once sequence as the others.
    /// </summary>
    public static Entitas.IMatcher<WorldEntity> WorldDestroyedListener {
        get {
            if (_matcherWorldDestroyedListener == null) {
                var matcher = (Entitas.Matcher<WorldEntity>)Entitas.Matcher<WorldEntity>.AllOf(WorldComponentsLookup.WorldDestroyedListener);
                matcher.componentNames = WorldComponentsLookup.componentNames;
                _matcherWorldDestroyedListener = matcher;
            }

            return _matcherWorldDestroyedListener;
        }
    }

    /// <summary>
    /// Returns a new matcher on every call, with no cache and no name table attached here. It
    /// requires an entity to carry every listed index. Example: AllOf(WorldComponentsLookup.Timer,
    /// WorldComponentsLookup.TimerCallback) matches an entity holding both, but not one holding
    /// Timer alone.
    /// </summary>
    public static Entitas.IAllOfMatcher<WorldEntity> AllOf(params int[] indices) {
        return Entitas.Matcher<WorldEntity>.AllOf(indices);
    }

    /// <summary>
    /// Combines existing matchers, such as AllOf(WorldMatcher.Spawned, WorldMatcher.SpawnType),
    /// into a new matcher that needs the indices of all of them. The result is a separate object,
    /// not one of the cached ones.
    /// </summary>
    public static Entitas.IAllOfMatcher<WorldEntity> AllOf(params Entitas.IMatcher<WorldEntity>[] matchers) {
        return Entitas.Matcher<WorldEntity>.AllOf(matchers);
    }

    /// <summary>
    /// Matches an entity carrying at least one listed index. For example,
    /// AnyOf(WorldComponentsLookup.QuestSpawner, WorldComponentsLookup.UnitSpawner) matches an
    /// entity with only UnitSpawner.
    /// </summary>
    public static Entitas.IAnyOfMatcher<WorldEntity> AnyOf(params int[] indices) {
        return Entitas.Matcher<WorldEntity>.AnyOf(indices);
    }

    /// <summary>
    /// Matcher-based form of AnyOf. Unlike the properties above, each call allocates a new
    /// IAnyOfMatcher, so two calls with the same arguments return different objects.
    /// </summary>
    public static Entitas.IAnyOfMatcher<WorldEntity> AnyOf(params Entitas.IMatcher<WorldEntity>[] matchers) {
        return Entitas.Matcher<WorldEntity>.AnyOf(matchers);
    }
}

/// <summary>
/// Component indices for the World context. The constants, componentNames and componentTypes are
/// parallel: index i names and types the same component in all three.
/// </summary>
public static class WorldComponentsLookup {
    /// <summary>
    /// Indices run from 0 to 45 with no gaps. Adding a component means renumbering every later
    /// constant and inserting at the same position in both arrays.
    /// </summary>
    public const int ActivateSpawner = 0;
    public const int BlockSceneZoneDetection = 1;
    public const int CanRespawn = 2;
    public const int ChangeSceneZoneVisualCommand = 3;
    public const int CreateOverworldCommand = 4;
    public const int CurrentAdjustTrigger = 5;
    public const int CurrentSceneZoneVisual = 6;
    public const int CurrentUnitVisualDataOverrideOwner = 7;
    public const int CurrentZone = 8;
    public const int DespawnSceneCommand = 9;
    public const int DespawnSceneCompletedEvent = 10;
    public const int Destroyed = 11;
    public const int DestroyOverworldCommand = 12;
    public const int FirstInit = 13;
    public const int FogMultiplier = 14;
    public const int GenericSpawner = 15;
    public const int GenericSpawnerEventHolder = 16;
    public const int Grid = 17;
    public const int Inactive = 18;
    public const int InfinitySpawner = 19;
    public const int MainOverworld = 20;
    public const int MapIconWorldExploredTable = 21;
    public const int MapUIWorldSceneController = 22;
    public const int OverrideSceneZoneVisualBlendDuration = 23;
    public const int QuestSpawner = 24;
    public const int RespawnInternalPortal = 25;
    public const int RespawnList = 26;
    public const int RespawnSceneCommand = 27;
    public const int SceneController = 28;
    public const int SceneZoneVisualReplacementData = 29;
    public const int Spawned = 30;
    public const int SpawnedEnemies = 31;
    public const int SpawnerCallback = 32;
    public const int SpawnerCurrentCount = 33;
    public const int SpawnerOverrideDuration = 34;
    public const int SpawnLocation = 35;
    public const int SpawnTableItem = 36;
    public const int SpawnType = 37;
    public const int TilemapGrid = 38;
    public const int TimerCallback = 39;
    /// <summary>
    /// TimerCallback sits before Timer here and in both arrays. Position decides the index, not the
    /// name.
    /// </summary>
    public const int Timer = 40;
    public const int ToDeactivate = 41;
    public const int UnitSpawner = 42;
    public const int WaveClearGiveKey = 43;
    public const int Waypoint = 44;
    public const int WorldDestroyedListener = 45;

    /// <summary>
    /// Must equal the number of indices, 46, and the length of both arrays. Entities size their
    /// component storage from this count, so an index at or above it is out of range.
    /// </summary>
    public const int TotalComponents = 46;

    /// <summary>
    /// Entry i is the name for index i.
    /// </summary>
    public static readonly string[] componentNames = {
        "ActivateSpawner",
        "BlockSceneZoneDetection",
        "CanRespawn",
        "ChangeSceneZoneVisualCommand",
        "CreateOverworldCommand",
        "CurrentAdjustTrigger",
        "CurrentSceneZoneVisual",
        "CurrentUnitVisualDataOverrideOwner",
        "CurrentZone",
        "DespawnSceneCommand",
        "DespawnSceneCompletedEvent",
        "Destroyed",
        "DestroyOverworldCommand",
        "FirstInit",
        "FogMultiplier",
        "GenericSpawner",
        "GenericSpawnerEventHolder",
        "Grid",
        "Inactive",
        "InfinitySpawner",
        "MainOverworld",
        "MapIconWorldExploredTable",
        "MapUIWorldSceneController",
        "OverrideSceneZoneVisualBlendDuration",
        "QuestSpawner",
        "RespawnInternalPortal",
        "RespawnList",
        "RespawnSceneCommand",
        "SceneController",
        "SceneZoneVisualReplacementData",
        "Spawned",
        "SpawnedEnemies",
        "SpawnerCallback",
        "SpawnerCurrentCount",
        "SpawnerOverrideDuration",
        "SpawnLocation",
        "SpawnTableItem",
        "SpawnType",
        "TilemapGrid",
        "TimerCallback",
        "Timer",
        "ToDeactivate",
        "UnitSpawner",
        "WaveClearGiveKey",
        "Waypoint",
        "WorldDestroyedListener"
    };

    /// <summary>
    /// Entry i is the type stored at index i. CanRespawn, InfinitySpawner, QuestSpawner,
    /// RespawnList, Spawned and WaveClearGiveKey have no Component suffix, and Destroyed is
    /// ProjectStar.DestroyedComponent. The casts in WorldEntity use exactly these types.
    /// </summary>
    public static readonly System.Type[] componentTypes = {
        typeof(ActivateSpawnerComponent),
        typeof(BlockSceneZoneDetectionComponent),
        typeof(CanRespawn),
        typeof(ChangeSceneZoneVisualCommandComponent),
        typeof(CreateOverworldCommandComponent),
        typeof(CurrentAdjustTriggerComponent),
        typeof(CurrentSceneZoneVisualComponent),
        typeof(CurrentUnitVisualDataOverrideOwnerComponent),
        typeof(CurrentZoneComponent),
        typeof(DespawnSceneCommandComponent),
        typeof(DespawnSceneCompletedEventComponent),
        typeof(ProjectStar.DestroyedComponent),
        typeof(DestroyOverworldCommandComponent),
        typeof(FirstInitComponent),
        typeof(FogMultiplierComponent),
        typeof(GenericSpawnerComponent),
        typeof(GenericSpawnerEventHolderComponent),
        typeof(GridComponent),
        typeof(InactiveComponent),
        typeof(InfinitySpawner),
        typeof(MainOverworldComponent),
        typeof(MapIconWorldExploredTableComponent),
        typeof(MapUIWorldSceneControllerComponent),
        typeof(OverrideSceneZoneVisualBlendDurationComponent),
        typeof(QuestSpawner),
        typeof(RespawnInternalPortalComponent),
        typeof(RespawnList),
        typeof(RespawnSceneCommandComponent),
        typeof(SceneControllerComponent),
        typeof(SceneZoneVisualReplacementDataComponent),
        typeof(Spawned),
        typeof(SpawnedEnemiesComponent),
        typeof(SpawnerCallbackComponent),
        typeof(SpawnerCurrentCountComponent),
        typeof(SpawnerOverrideDurationComponent),
        typeof(SpawnLocationComponent),
        typeof(SpawnTableItemComponent),
        typeof(SpawnTypeComponent),
        typeof(TilemapGridComponent),
        typeof(TimerCallbackComponent),
        typeof(TimerComponent),
        typeof(ToDeactivateComponent),
        typeof(UnitSpawnerComponent),
        typeof(WaveClearGiveKey),
        typeof(WaypointComponent),
        typeof(WorldDestroyedListenerComponent)
    };
}

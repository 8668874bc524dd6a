/// <summary>
/// Keeps the World context's single-instance state, each kept on an entity of its own and found by
/// a cached matcher group plus GetSingleEntity, so a lookup returns null when no entity holds the
/// component and throws when more than one does. Flag members create or destroy a flag-only entity.
/// Data members pair a getter and a has check with Set, which refuses a second holder, Replace,
/// which creates or updates, and Remove, which destroys the holding entity.
/// DestroyDestroyedWorldSystem destroys entities marked Destroyed during cleanup, and
/// WorldCleanupSystems bundles it so it runs with the other systems.
/// </summary>
public sealed class WorldContext : Entitas.Context<WorldEntity> {

    /// <summary>
    /// Entitas's Context constructor takes, in order, the number of component slots each entity
    /// gets, the starting creation index, the context info built from the lookup's name and type
    /// arrays, a factory for each entity's reference counter, and a factory for a fresh WorldEntity
    /// used when no pooled one can be reused; SafeAERC keeps track of the owners that retain an
    /// entity.
    /// </summary>
    public WorldContext()
        : base(
            46,
            0,
            new Entitas.ContextInfo("World", WorldComponentsLookup.componentNames, WorldComponentsLookup.componentTypes),
            entity => new Entitas.SafeAERC(entity),
            () => new WorldEntity()) {
    }

    /// <summary>
    /// GetGroup hands back the same cached group for the same matcher, so this lookup is cheap to
    /// repeat; GetSingleEntity yields null for an empty group and throws when two or more entities
    /// hold the flag.
    /// </summary>
    public WorldEntity blockSceneZoneDetectionEntity { get { return GetGroup(WorldMatcher.BlockSceneZoneDetection).GetSingleEntity(); } }
    /// <summary>
    /// The flag lives on its own entity, so true means such an entity exists and false means none
    /// does; the getter never throws for an empty group.
    /// </summary>
    public bool isBlockSceneZoneDetection {
        get { return blockSceneZoneDetectionEntity != null; }
        set {
            var entity = blockSceneZoneDetectionEntity;
            // Acts only when the requested state differs from the current one: setting true with
            // no holder gives true != false, so an entity is created; setting true again gives
            // true != true, so nothing happens, and no duplicate appears.
            if (value != (entity != null)) {
                if (value) {
                    // The new entity carries only this flag, apart from anything another system
                    // adds to it later.
                    CreateEntity().isBlockSceneZoneDetection = true;
                } else {
                    // Clearing the flag destroys the whole entity rather than just unsetting the
                    // flag, so any other component on that entity is lost as well.
                    entity.Destroy();
                }
            }
        }
    }

    public WorldEntity changeSceneZoneVisualCommandEntity { get { return GetGroup(WorldMatcher.ChangeSceneZoneVisualCommand).GetSingleEntity(); } }
    /// <summary>
    /// Dereferences the holder directly, so reading this with no holder throws a
    /// NullReferenceException; check hasChangeSceneZoneVisualCommand first.
    /// </summary>
    public ChangeSceneZoneVisualCommandComponent changeSceneZoneVisualCommand { get { return changeSceneZoneVisualCommandEntity.changeSceneZoneVisualCommand; } }
    public bool hasChangeSceneZoneVisualCommand { get { return changeSceneZoneVisualCommandEntity != null; } }

    /// <summary>
    /// Precondition: no entity may already hold the component, otherwise an EntitasException is
    /// thrown whose hint points to the Replace method; on success the new holder is returned to the
    /// caller.
    /// </summary>
    public WorldEntity SetChangeSceneZoneVisualCommand(SceneZoneVisualsData newReplacement, float newBlendDuration) {
        if (hasChangeSceneZoneVisualCommand) {
            throw new Entitas.EntitasException("Could not set ChangeSceneZoneVisualCommand!\n" + this + " already has an entity with ChangeSceneZoneVisualCommandComponent!",
                "You should check if the context already has a changeSceneZoneVisualCommandEntity before setting it or use context.ReplaceChangeSceneZoneVisualCommand().");
        }
        // A new entity is created per Set call, so this component never shares an entity with the
        // other singletons in this context.
        var entity = CreateEntity();
        entity.AddChangeSceneZoneVisualCommand(newReplacement, newBlendDuration);
        return entity;
    }

    /// <summary>
    /// Safe whether or not a holder exists: with none it goes through Set and creates one,
    /// otherwise it replaces the values on the existing holder, so callers need no has check.
    /// </summary>
    public void ReplaceChangeSceneZoneVisualCommand(SceneZoneVisualsData newReplacement, float newBlendDuration) {
        var entity = changeSceneZoneVisualCommandEntity;
        if (entity == null) {
            entity = SetChangeSceneZoneVisualCommand(newReplacement, newBlendDuration);
        } else {
            // Replacing in place keeps the same entity, so groups that track this component see an
            // update rather than a removal followed by an add.
            entity.ReplaceChangeSceneZoneVisualCommand(newReplacement, newBlendDuration);
        }
    }

    /// <summary>
    /// Destroys the holding entity, not just the component; with no holder the call throws a
    /// NullReferenceException, so call it only when hasChangeSceneZoneVisualCommand is true.
    /// </summary>
    public void RemoveChangeSceneZoneVisualCommand() {
        changeSceneZoneVisualCommandEntity.Destroy();
    }

    /// <summary>
    /// Same flag pattern as isBlockSceneZoneDetection: setting true adds a flag-only entity once,
    /// setting false destroys it.
    /// </summary>
    public WorldEntity createOverworldCommandEntity { get { return GetGroup(WorldMatcher.CreateOverworldCommand).GetSingleEntity(); } }
    public bool isCreateOverworldCommand {
        get { return createOverworldCommandEntity != null; }
        set {
            var entity = createOverworldCommandEntity;
            if (value != (entity != null)) {
                if (value) {
                    // Only reached when no holder exists, because the comparison above filters out
                    // a repeated true.
                    CreateEntity().isCreateOverworldCommand = true;
                } else {
                    entity.Destroy();
                }
            }
        }
    }

    /// <summary>
    /// Holds one AdjustTrigger value; the lookup returns null when nothing has been set yet.
    /// </summary>
    public WorldEntity currentAdjustTriggerEntity { get { return GetGroup(WorldMatcher.CurrentAdjustTrigger).GetSingleEntity(); } }
    public CurrentAdjustTriggerComponent currentAdjustTrigger { get { return currentAdjustTriggerEntity.currentAdjustTrigger; } }
    public bool hasCurrentAdjustTrigger { get { return currentAdjustTriggerEntity != null; } }

    /// <summary>
    /// Throws if a holder already exists; use ReplaceCurrentAdjustTrigger to overwrite an existing
    /// value.
    /// </summary>
    public WorldEntity SetCurrentAdjustTrigger(AdjustTrigger newValue) {
        if (hasCurrentAdjustTrigger) {
            throw new Entitas.EntitasException("Could not set CurrentAdjustTrigger!\n" + this + " already has an entity with CurrentAdjustTriggerComponent!",
                "You should check if the context already has a currentAdjustTriggerEntity before setting it or use context.ReplaceCurrentAdjustTrigger().");
        }
        var entity = CreateEntity();
        entity.AddCurrentAdjustTrigger(newValue);
        return entity;
    }

    /// <summary>
    /// Creates the holder on first use and updates it afterwards, so repeated calls always leave
    /// exactly one holder.
    /// </summary>
    public void ReplaceCurrentAdjustTrigger(AdjustTrigger newValue) {
        var entity = currentAdjustTriggerEntity;
        if (entity == null) {
            entity = SetCurrentAdjustTrigger(newValue);
        } else {
            entity.ReplaceCurrentAdjustTrigger(newValue);
        }
    }

    /// <summary>
    /// Throws a NullReferenceException when no holder exists, because the lookup returns null and
    /// Destroy is called on it.
    /// </summary>
    public void RemoveCurrentAdjustTrigger() {
        currentAdjustTriggerEntity.Destroy();
    }

    /// <summary>
    /// The lookup returns null when no entity holds CurrentSceneZoneVisual, and the component
    /// getter below throws in that case.
    /// </summary>
    public WorldEntity currentSceneZoneVisualEntity { get { return GetGroup(WorldMatcher.CurrentSceneZoneVisual).GetSingleEntity(); } }
    public CurrentSceneZoneVisualComponent currentSceneZoneVisual { get { return currentSceneZoneVisualEntity.currentSceneZoneVisual; } }
    public bool hasCurrentSceneZoneVisual { get { return currentSceneZoneVisualEntity != null; } }

    /// <summary>
    /// Stores the given SceneZoneVisualsData on a fresh entity and fails with an EntitasException
    /// if one is already stored.
    /// </summary>
    public WorldEntity SetCurrentSceneZoneVisual(SceneZoneVisualsData newData) {
        if (hasCurrentSceneZoneVisual) {
            throw new Entitas.EntitasException("Could not set CurrentSceneZoneVisual!\n" + this + " already has an entity with CurrentSceneZoneVisualComponent!",
                "You should check if the context already has a currentSceneZoneVisualEntity before setting it or use context.ReplaceCurrentSceneZoneVisual().");
        }
        var entity = CreateEntity();
        entity.AddCurrentSceneZoneVisual(newData);
        return entity;
    }

    /// <summary>
    /// Goes through Set when absent and updates in place when present, so the entity identity stays
    /// stable after the first call.
    /// </summary>
    public void ReplaceCurrentSceneZoneVisual(SceneZoneVisualsData newData) {
        var entity = currentSceneZoneVisualEntity;
        if (entity == null) {
            entity = SetCurrentSceneZoneVisual(newData);
        } else {
            entity.ReplaceCurrentSceneZoneVisual(newData);
        }
    }

    public void RemoveCurrentSceneZoneVisual() {
        currentSceneZoneVisualEntity.Destroy();
    }

    /// <summary>
    /// The stored value is a GameEntity, an entity of another context, held as a reference inside
    /// this World component.
    /// </summary>
    public WorldEntity currentUnitVisualDataOverrideOwnerEntity { get { return GetGroup(WorldMatcher.CurrentUnitVisualDataOverrideOwner).GetSingleEntity(); } }
    public CurrentUnitVisualDataOverrideOwnerComponent currentUnitVisualDataOverrideOwner { get { return currentUnitVisualDataOverrideOwnerEntity.currentUnitVisualDataOverrideOwner; } }
    public bool hasCurrentUnitVisualDataOverrideOwner { get { return currentUnitVisualDataOverrideOwnerEntity != null; } }

    /// <summary>
    /// Rejects a second holder with an EntitasException; the returned entity is the new holder.
    /// </summary>
    public WorldEntity SetCurrentUnitVisualDataOverrideOwner(GameEntity newValue) {
        if (hasCurrentUnitVisualDataOverrideOwner) {
            throw new Entitas.EntitasException("Could not set CurrentUnitVisualDataOverrideOwner!\n" + this + " already has an entity with CurrentUnitVisualDataOverrideOwnerComponent!",
                "You should check if the context already has a currentUnitVisualDataOverrideOwnerEntity before setting it or use context.ReplaceCurrentUnitVisualDataOverrideOwner().");
        }
        var entity = CreateEntity();
        entity.AddCurrentUnitVisualDataOverrideOwner(newValue);
        return entity;
    }

    /// <summary>
    /// Either path ends with exactly one holder carrying the new GameEntity reference.
    /// </summary>
    public void ReplaceCurrentUnitVisualDataOverrideOwner(GameEntity newValue) {
        var entity = currentUnitVisualDataOverrideOwnerEntity;
        if (entity == null) {
            entity = SetCurrentUnitVisualDataOverrideOwner(newValue);
        } else {
            entity.ReplaceCurrentUnitVisualDataOverrideOwner(newValue);
        }
    }

    /// <summary>
    /// Destroys the holder entity; callers must check hasCurrentUnitVisualDataOverrideOwner first
    /// to avoid a NullReferenceException.
    /// </summary>
    public void RemoveCurrentUnitVisualDataOverrideOwner() {
        currentUnitVisualDataOverrideOwnerEntity.Destroy();
    }

    /// <summary>
    /// The lookup returns null when no zone has been set, and the currentZone getter then throws,
    /// so check hasCurrentZone first.
    /// </summary>
    public WorldEntity currentZoneEntity { get { return GetGroup(WorldMatcher.CurrentZone).GetSingleEntity(); } }
    public CurrentZoneComponent currentZone { get { return currentZoneEntity.currentZone; } }
    public bool hasCurrentZone { get { return currentZoneEntity != null; } }

    /// <summary>
    /// Fails when a zone is already stored; ReplaceCurrentZone is the call that tolerates an
    /// existing value.
    /// </summary>
    public WorldEntity SetCurrentZone(ZoneType newZone) {
        if (hasCurrentZone) {
            throw new Entitas.EntitasException("Could not set CurrentZone!\n" + this + " already has an entity with CurrentZoneComponent!",
                "You should check if the context already has a currentZoneEntity before setting it or use context.ReplaceCurrentZone().");
        }
        var entity = CreateEntity();
        entity.AddCurrentZone(newZone);
        return entity;
    }

    /// <summary>
    /// Example: the first call with some zone creates the holder through Set; a second call with
    /// another zone updates that same entity instead of creating another.
    /// </summary>
    public void ReplaceCurrentZone(ZoneType newZone) {
        var entity = currentZoneEntity;
        if (entity == null) {
            entity = SetCurrentZone(newZone);
        } else {
            entity.ReplaceCurrentZone(newZone);
        }
    }

    /// <summary>
    /// Destroying the holder makes hasCurrentZone false again, and a later Set can then succeed.
    /// </summary>
    public void RemoveCurrentZone() {
        currentZoneEntity.Destroy();
    }

    /// <summary>
    /// Each command flag sits on its own entity, so setting isDespawnSceneCommand and
    /// isRespawnSceneCommand both true yields two separate entities.
    /// </summary>
    public WorldEntity despawnSceneCommandEntity { get { return GetGroup(WorldMatcher.DespawnSceneCommand).GetSingleEntity(); } }
    public bool isDespawnSceneCommand {
        get { return despawnSceneCommandEntity != null; }
        set {
            var entity = despawnSceneCommandEntity;
            // Repeated true writes create nothing new and repeated false writes destroy nothing,
            // because both are filtered out by this comparison.
            if (value != (entity != null)) {
                if (value) {
                    CreateEntity().isDespawnSceneCommand = true;
                } else {
                    entity.Destroy();
                }
            }
        }
    }

    /// <summary>
    /// Follows the same flag pattern; the lookup throws if two entities ever carry the flag.
    /// </summary>
    public WorldEntity despawnSceneCompletedEventEntity { get { return GetGroup(WorldMatcher.DespawnSceneCompletedEvent).GetSingleEntity(); } }
    public bool isDespawnSceneCompletedEvent {
        get { return despawnSceneCompletedEventEntity != null; }
        set {
            var entity = despawnSceneCompletedEventEntity;
            if (value != (entity != null)) {
                if (value) {
                    CreateEntity().isDespawnSceneCompletedEvent = true;
                } else {
                    // Destroying is the only way the flag is cleared here, so other components on
                    // the same entity go with it.
                    entity.Destroy();
                }
            }
        }
    }

    /// <summary>
    /// Setting true with no holder creates one flag-only entity; setting false destroys it.
    /// </summary>
    public WorldEntity destroyOverworldCommandEntity { get { return GetGroup(WorldMatcher.DestroyOverworldCommand).GetSingleEntity(); } }
    public bool isDestroyOverworldCommand {
        get { return destroyOverworldCommandEntity != null; }
        set {
            var entity = destroyOverworldCommandEntity;
            if (value != (entity != null)) {
                if (value) {
                    CreateEntity().isDestroyOverworldCommand = true;
                } else {
                    entity.Destroy();
                }
            }
        }
    }

    /// <summary>
    /// A single float lives on its own entity; the lookup returns null when none has been set.
    /// </summary>
    public WorldEntity fogMultiplierEntity { get { return GetGroup(WorldMatcher.FogMultiplier).GetSingleEntity(); } }
    public FogMultiplierComponent fogMultiplier { get { return fogMultiplierEntity.fogMultiplier; } }
    public bool hasFogMultiplier { get { return fogMultiplierEntity != null; } }

    /// <summary>
    /// Throws when a fog multiplier is already stored, whatever its value, since only the presence
    /// of the holder is checked.
    /// </summary>
    public WorldEntity SetFogMultiplier(float newValue) {
        if (hasFogMultiplier) {
            throw new Entitas.EntitasException("Could not set FogMultiplier!\n" + this + " already has an entity with FogMultiplierComponent!",
                "You should check if the context already has a fogMultiplierEntity before setting it or use context.ReplaceFogMultiplier().");
        }
        var entity = CreateEntity();
        entity.AddFogMultiplier(newValue);
        return entity;
    }

    /// <summary>
    /// First call creates the holder through Set; later calls replace the float on the same entity.
    /// </summary>
    public void ReplaceFogMultiplier(float newValue) {
        var entity = fogMultiplierEntity;
        if (entity == null) {
            entity = SetFogMultiplier(newValue);
        } else {
            entity.ReplaceFogMultiplier(newValue);
        }
    }

    /// <summary>
    /// Throws a NullReferenceException when no multiplier is stored, since Destroy is then called
    /// on a null lookup result.
    /// </summary>
    public void RemoveFogMultiplier() {
        fogMultiplierEntity.Destroy();
    }

    /// <summary>
    /// Holds a GenericSpawnerRelay object reference on its own singleton entity.
    /// </summary>
    public WorldEntity genericSpawnerEventHolderEntity { get { return GetGroup(WorldMatcher.GenericSpawnerEventHolder).GetSingleEntity(); } }
    public GenericSpawnerEventHolderComponent genericSpawnerEventHolder { get { return genericSpawnerEventHolderEntity.genericSpawnerEventHolder; } }
    public bool hasGenericSpawnerEventHolder { get { return genericSpawnerEventHolderEntity != null; } }

    /// <summary>
    /// Throws an EntitasException if a relay holder already exists.
    /// </summary>
    public WorldEntity SetGenericSpawnerEventHolder(GenericSpawnerRelay newRelayObj) {
        if (hasGenericSpawnerEventHolder) {
            throw new Entitas.EntitasException("Could not set GenericSpawnerEventHolder!\n" + this + " already has an entity with GenericSpawnerEventHolderComponent!",
                "You should check if the context already has a genericSpawnerEventHolderEntity before setting it or use context.ReplaceGenericSpawnerEventHolder().");
        }
        var entity = CreateEntity();
        entity.AddGenericSpawnerEventHolder(newRelayObj);
        return entity;
    }

    /// <summary>
    /// Creates or updates, so it can be called without first checking hasGenericSpawnerEventHolder.
    /// </summary>
    public void ReplaceGenericSpawnerEventHolder(GenericSpawnerRelay newRelayObj) {
        var entity = genericSpawnerEventHolderEntity;
        if (entity == null) {
            entity = SetGenericSpawnerEventHolder(newRelayObj);
        } else {
            entity.ReplaceGenericSpawnerEventHolder(newRelayObj);
        }
    }

    public void RemoveGenericSpawnerEventHolder() {
        genericSpawnerEventHolderEntity.Destroy();
    }

    /// <summary>
    /// Grid holds a WorldGrid and is separate from TilemapGrid, which holds a UnityEngine.Grid;
    /// each has its own entity and group.
    /// </summary>
    public WorldEntity gridEntity { get { return GetGroup(WorldMatcher.Grid).GetSingleEntity(); } }
    public GridComponent grid { get { return gridEntity.grid; } }
    public bool hasGrid { get { return gridEntity != null; } }

    /// <summary>
    /// Fails on a second call; use ReplaceGrid to swap in a different WorldGrid.
    /// </summary>
    public WorldEntity SetGrid(WorldGrid newValue) {
        if (hasGrid) {
            throw new Entitas.EntitasException("Could not set Grid!\n" + this + " already has an entity with GridComponent!",
                "You should check if the context already has a gridEntity before setting it or use context.ReplaceGrid().");
        }
        var entity = CreateEntity();
        entity.AddGrid(newValue);
        return entity;
    }

    /// <summary>
    /// Ends with exactly one Grid holder whether or not one existed before.
    /// </summary>
    public void ReplaceGrid(WorldGrid newValue) {
        var entity = gridEntity;
        if (entity == null) {
            entity = SetGrid(newValue);
        } else {
            entity.ReplaceGrid(newValue);
        }
    }

    /// <summary>
    /// Destroys the holder entity and so ends the whole singleton, not just its value.
    /// </summary>
    public void RemoveGrid() {
        gridEntity.Destroy();
    }

    /// <summary>
    /// MainOverworld and SceneController both store a SceneController, but in separate components
    /// and groups, so they are looked up and replaced independently.
    /// </summary>
    public WorldEntity mainOverworldEntity { get { return GetGroup(WorldMatcher.MainOverworld).GetSingleEntity(); } }
    public MainOverworldComponent mainOverworld { get { return mainOverworldEntity.mainOverworld; } }
    public bool hasMainOverworld { get { return mainOverworldEntity != null; } }

    /// <summary>
    /// Rejects a second MainOverworld holder with an EntitasException.
    /// </summary>
    public WorldEntity SetMainOverworld(SceneController newValue) {
        if (hasMainOverworld) {
            throw new Entitas.EntitasException("Could not set MainOverworld!\n" + this + " already has an entity with MainOverworldComponent!",
                "You should check if the context already has a mainOverworldEntity before setting it or use context.ReplaceMainOverworld().");
        }
        var entity = CreateEntity();
        entity.AddMainOverworld(newValue);
        return entity;
    }

    /// <summary>
    /// Creates the holder if absent, otherwise replaces its SceneController value.
    /// </summary>
    public void ReplaceMainOverworld(SceneController newValue) {
        var entity = mainOverworldEntity;
        if (entity == null) {
            entity = SetMainOverworld(newValue);
        } else {
            entity.ReplaceMainOverworld(newValue);
        }
    }

    public void RemoveMainOverworld() {
        mainOverworldEntity.Destroy();
    }

    /// <summary>
    /// Holds a HashSet of Vector3 positions; the set itself is passed in by the caller.
    /// </summary>
    public WorldEntity mapIconWorldExploredTableEntity { get { return GetGroup(WorldMatcher.MapIconWorldExploredTable).GetSingleEntity(); } }
    public MapIconWorldExploredTableComponent mapIconWorldExploredTable { get { return mapIconWorldExploredTableEntity.mapIconWorldExploredTable; } }
    public bool hasMapIconWorldExploredTable { get { return mapIconWorldExploredTableEntity != null; } }

    /// <summary>
    /// Throws if a holder already exists, even when the new set is empty.
    /// </summary>
    public WorldEntity SetMapIconWorldExploredTable(System.Collections.Generic.HashSet<UnityEngine.Vector3> newValue) {
        if (hasMapIconWorldExploredTable) {
            throw new Entitas.EntitasException("Could not set MapIconWorldExploredTable!\n" + this + " already has an entity with MapIconWorldExploredTableComponent!",
                "You should check if the context already has a mapIconWorldExploredTableEntity before setting it or use context.ReplaceMapIconWorldExploredTable().");
        }
        var entity = CreateEntity();
        entity.AddMapIconWorldExploredTable(newValue);
        return entity;
    }

    /// <summary>
    /// Replacing swaps which set the component refers to; changing a set's contents in place does
    /// not go through this call.
    /// </summary>
    public void ReplaceMapIconWorldExploredTable(System.Collections.Generic.HashSet<UnityEngine.Vector3> newValue) {
        var entity = mapIconWorldExploredTableEntity;
        if (entity == null) {
            entity = SetMapIconWorldExploredTable(newValue);
        } else {
            entity.ReplaceMapIconWorldExploredTable(newValue);
        }
    }

    public void RemoveMapIconWorldExploredTable() {
        mapIconWorldExploredTableEntity.Destroy();
    }

    /// <summary>
    /// Holds the MapUIWorldSceneController reference; the lookup returns null when none has been
    /// set.
    /// </summary>
    public WorldEntity mapUIWorldSceneControllerEntity { get { return GetGroup(WorldMatcher.MapUIWorldSceneController).GetSingleEntity(); } }
    public MapUIWorldSceneControllerComponent mapUIWorldSceneController { get { return mapUIWorldSceneControllerEntity.mapUIWorldSceneController; } }
    public bool hasMapUIWorldSceneController { get { return mapUIWorldSceneControllerEntity != null; } }

    public WorldEntity SetMapUIWorldSceneController(MapUIWorldSceneController newValue) {
        if (hasMapUIWorldSceneController) {
            throw new Entitas.EntitasException("Could not set MapUIWorldSceneController!\n" + this + " already has an entity with MapUIWorldSceneControllerComponent!",
                "You should check if the context already has a mapUIWorldSceneControllerEntity before setting it or use context.ReplaceMapUIWorldSceneController().");
        }
        var entity = CreateEntity();
        entity.AddMapUIWorldSceneController(newValue);
        return entity;
    }

    /// <summary>
    /// Creates or updates, keeping at most one holder in the group.
    /// </summary>
    public void ReplaceMapUIWorldSceneController(MapUIWorldSceneController newValue) {
        var entity = mapUIWorldSceneControllerEntity;
        if (entity == null) {
            entity = SetMapUIWorldSceneController(newValue);
        } else {
            entity.ReplaceMapUIWorldSceneController(newValue);
        }
    }

    public void RemoveMapUIWorldSceneController() {
        mapUIWorldSceneControllerEntity.Destroy();
    }

    /// <summary>
    /// Holds one float duration on its own entity, separate from the blend duration carried by
    /// ChangeSceneZoneVisualCommand.
    /// </summary>
    public WorldEntity overrideSceneZoneVisualBlendDurationEntity { get { return GetGroup(WorldMatcher.OverrideSceneZoneVisualBlendDuration).GetSingleEntity(); } }
    public OverrideSceneZoneVisualBlendDurationComponent overrideSceneZoneVisualBlendDuration { get { return overrideSceneZoneVisualBlendDurationEntity.overrideSceneZoneVisualBlendDuration; } }
    public bool hasOverrideSceneZoneVisualBlendDuration { get { return overrideSceneZoneVisualBlendDurationEntity != null; } }

    /// <summary>
    /// Throws when a duration is already stored; ReplaceOverrideSceneZoneVisualBlendDuration
    /// overwrites instead.
    /// </summary>
    public WorldEntity SetOverrideSceneZoneVisualBlendDuration(float newDuration) {
        if (hasOverrideSceneZoneVisualBlendDuration) {
            throw new Entitas.EntitasException("Could not set OverrideSceneZoneVisualBlendDuration!\n" + this + " already has an entity with OverrideSceneZoneVisualBlendDurationComponent!",
                "You should check if the context already has a overrideSceneZoneVisualBlendDurationEntity before setting it or use context.ReplaceOverrideSceneZoneVisualBlendDuration().");
        }
        var entity = CreateEntity();
        entity.AddOverrideSceneZoneVisualBlendDuration(newDuration);
        return entity;
    }

    /// <summary>
    /// Creates the holder on the first call and updates it on every later call.
    /// </summary>
    public void ReplaceOverrideSceneZoneVisualBlendDuration(float newDuration) {
        var entity = overrideSceneZoneVisualBlendDurationEntity;
        if (entity == null) {
            entity = SetOverrideSceneZoneVisualBlendDuration(newDuration);
        } else {
            entity.ReplaceOverrideSceneZoneVisualBlendDuration(newDuration);
        }
    }

    /// <summary>
    /// Destroys the holder, after which hasOverrideSceneZoneVisualBlendDuration reads false.
    /// </summary>
    public void RemoveOverrideSceneZoneVisualBlendDuration() {
        overrideSceneZoneVisualBlendDurationEntity.Destroy();
    }

    /// <summary>
    /// Same flag pattern: true creates one flag-only entity, false destroys it, and repeated writes
    /// of the same value do nothing.
    /// </summary>
    public WorldEntity respawnSceneCommandEntity { get { return GetGroup(WorldMatcher.RespawnSceneCommand).GetSingleEntity(); } }
    public bool isRespawnSceneCommand {
        get { return respawnSceneCommandEntity != null; }
        set {
            var entity = respawnSceneCommandEntity;
            if (value != (entity != null)) {
                if (value) {
                    CreateEntity().isRespawnSceneCommand = true;
                } else {
                    entity.Destroy();
                }
            }
        }
    }

    /// <summary>
    /// The lookup returns null when no SceneController is stored, and the getter below then throws.
    /// </summary>
    public WorldEntity sceneControllerEntity { get { return GetGroup(WorldMatcher.SceneController).GetSingleEntity(); } }
    public SceneControllerComponent sceneController { get { return sceneControllerEntity.sceneController; } }
    public bool hasSceneController { get { return sceneControllerEntity != null; } }

    /// <summary>
    /// Fails with an EntitasException if a SceneController holder already exists.
    /// </summary>
    public WorldEntity SetSceneController(SceneController newValue) {
        if (hasSceneController) {
            throw new Entitas.EntitasException("Could not set SceneController!\n" + this + " already has an entity with SceneControllerComponent!",
                "You should check if the context already has a sceneControllerEntity before setting it or use context.ReplaceSceneController().");
        }
        var entity = CreateEntity();
        entity.AddSceneController(newValue);
        return entity;
    }

    /// <summary>
    /// Creates through Set when absent and replaces in place when present.
    /// </summary>
    public void ReplaceSceneController(SceneController newValue) {
        var entity = sceneControllerEntity;
        if (entity == null) {
            entity = SetSceneController(newValue);
        } else {
            entity.ReplaceSceneController(newValue);
        }
    }

    public void RemoveSceneController() {
        sceneControllerEntity.Destroy();
    }

    /// <summary>
    /// Holds a SceneZoneVisualsData on its own entity, separate from CurrentSceneZoneVisual even
    /// though both store the same data type.
    /// </summary>
    public WorldEntity sceneZoneVisualReplacementDataEntity { get { return GetGroup(WorldMatcher.SceneZoneVisualReplacementData).GetSingleEntity(); } }
    public SceneZoneVisualReplacementDataComponent sceneZoneVisualReplacementData { get { return sceneZoneVisualReplacementDataEntity.sceneZoneVisualReplacementData; } }
    public bool hasSceneZoneVisualReplacementData { get { return sceneZoneVisualReplacementDataEntity != null; } }

    /// <summary>
    /// Throws if replacement data is already stored.
    /// </summary>
    public WorldEntity SetSceneZoneVisualReplacementData(SceneZoneVisualsData newValue) {
        if (hasSceneZoneVisualReplacementData) {
            throw new Entitas.EntitasException("Could not set SceneZoneVisualReplacementData!\n" + this + " already has an entity with SceneZoneVisualReplacementDataComponent!",
                "You should check if the context already has a sceneZoneVisualReplacementDataEntity before setting it or use context.ReplaceSceneZoneVisualReplacementData().");
        }
        var entity = CreateEntity();
        entity.AddSceneZoneVisualReplacementData(newValue);
        return entity;
    }

    /// <summary>
    /// Either creates the holder or updates it, leaving exactly one holder.
    /// </summary>
    public void ReplaceSceneZoneVisualReplacementData(SceneZoneVisualsData newValue) {
        var entity = sceneZoneVisualReplacementDataEntity;
        if (entity == null) {
            entity = SetSceneZoneVisualReplacementData(newValue);
        } else {
            entity.ReplaceSceneZoneVisualReplacementData(newValue);
        }
    }

    public void RemoveSceneZoneVisualReplacementData() {
        sceneZoneVisualReplacementDataEntity.Destroy();
    }

    /// <summary>
    /// Holds a UnityEngine.Grid reference, distinct from the WorldGrid kept by the Grid component.
    /// </summary>
    public WorldEntity tilemapGridEntity { get { return GetGroup(WorldMatcher.TilemapGrid).GetSingleEntity(); } }
    public TilemapGridComponent tilemapGrid { get { return tilemapGridEntity.tilemapGrid; } }
    public bool hasTilemapGrid { get { return tilemapGridEntity != null; } }

    /// <summary>
    /// Throws when a tilemap grid is already stored.
    /// </summary>
    public WorldEntity SetTilemapGrid(UnityEngine.Grid newValue) {
        if (hasTilemapGrid) {
            throw new Entitas.EntitasException("Could not set TilemapGrid!\n" + this + " already has an entity with TilemapGridComponent!",
                "You should check if the context already has a tilemapGridEntity before setting it or use context.ReplaceTilemapGrid().");
        }
        var entity = CreateEntity();
        entity.AddTilemapGrid(newValue);
        return entity;
    }

    /// <summary>
    /// Ends with exactly one TilemapGrid holder whether or not one existed before.
    /// </summary>
    public void ReplaceTilemapGrid(UnityEngine.Grid newValue) {
        var entity = tilemapGridEntity;
        if (entity == null) {
            entity = SetTilemapGrid(newValue);
        } else {
            entity.ReplaceTilemapGrid(newValue);
        }
    }

    /// <summary>
    /// Throws a NullReferenceException when no holder exists; otherwise destroys that entity.
    /// </summary>
    public void RemoveTilemapGrid() {
        tilemapGridEntity.Destroy();
    }
}

/// <summary>
/// Cleanup system that destroys every World entity marked Destroyed, so marking rather than
/// destroying lets other systems finish with those entities in the same cycle.
/// </summary>
public sealed class DestroyDestroyedWorldSystem : Entitas.ICleanupSystem {

    /// <summary>
    /// Reused on each Cleanup call to hold a copy of the group's entities, which avoids a fresh
    /// allocation every cycle.
    /// </summary>
    readonly System.Collections.Generic.List<WorldEntity> _buffer = new System.Collections.Generic.List<WorldEntity>();
    readonly Entitas.IGroup<WorldEntity> _group;

    public DestroyDestroyedWorldSystem(Contexts contexts) {
        // The group is fetched once here and then kept up to date by the context as entities gain
        // or lose Destroyed.
        _group = contexts.world.GetGroup(WorldMatcher.Destroyed);
    }

    public void Cleanup() {
        // Iterates the copied buffer rather than the group itself, because each Destroy removes an
        // entity from the group, and changing the live group during iteration would break the
        // loop.
        foreach (var entity in _group.GetEntities(_buffer)) {
            entity.Destroy();
        }
    }
}

/// <summary>
/// Entitas context attribute that names the World context.
/// </summary>
public sealed class WorldAttribute : Entitas.CodeGeneration.Attributes.ContextAttribute { public WorldAttribute() : base("World") { } }

/// <summary>
/// Feature that bundles World's cleanup systems, so running the feature's cleanup runs each added
/// system.
/// </summary>
public sealed class WorldCleanupSystems : Feature {

    public WorldCleanupSystems(Contexts contexts) {
        // Only the Destroyed cleanup is registered, so World entities marked Destroyed are removed
        // when this feature's cleanup runs.
        Add(new DestroyDestroyedWorldSystem(contexts));
    }
}

using ProjectStar;
using Sigtrap.Relays;
using System;
using System.Collections.Generic;
using UnityEngine;

public sealed partial class WorldEntity : Entitas.Entity, IDestroyedEntity, IInactiveEntity, ISpawnerOverrideDurationEntity, ISpawnTableItemEntity, ITimerCallbackEntity, ITimerEntity {

    /// <summary>
    /// Flag components carry no values. When the pool is empty, this one static instance is
    /// attached to every entity that sets the flag, so it must never hold per-entity state.
    /// </summary>
    static readonly ActivateSpawnerComponent activateSpawnerComponent = new ActivateSpawnerComponent();

    /// <summary>
    /// Setting the value the entity already has does nothing. Without this check, Entitas would
    /// throw when adding a component the entity already has or removing one it lacks.
    /// </summary>
    public bool isActivateSpawner {
        get { return HasComponent(WorldComponentsLookup.ActivateSpawner); }
        set {
            if (value != isActivateSpawner) {
                var index = WorldComponentsLookup.ActivateSpawner;
                if (value) {
                    // Removed components are pushed back into this pool, so a pooled instance is
                    // reused before the shared one. That pooled instance can itself be the shared
                    // one.
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : activateSpawnerComponent;

                    // Adding raises the entity's component-added event, and groups that match this
                    // flag update at this point.
                    AddComponent(index, component);
                } else {
                    // Removing raises the component-removed event and returns the instance to the
                    // pool.
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Same toggle rules as isActivateSpawner. Only presence matters.
    /// </summary>
    static readonly BlockSceneZoneDetectionComponent blockSceneZoneDetectionComponent = new BlockSceneZoneDetectionComponent();

    public bool isBlockSceneZoneDetection {
        get { return HasComponent(WorldComponentsLookup.BlockSceneZoneDetection); }
        set {
            if (value != isBlockSceneZoneDetection) {
                var index = WorldComponentsLookup.BlockSceneZoneDetection;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : blockSceneZoneDetectionComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// The component type is CanRespawn, without the suffix, and must match componentTypes at index
    /// 2.
    /// </summary>
    static readonly CanRespawn canRespawnComponent = new CanRespawn();

    public bool isCanRespawn {
        get { return HasComponent(WorldComponentsLookup.CanRespawn); }
        set {
            if (value != isCanRespawn) {
                var index = WorldComponentsLookup.CanRespawn;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : canRespawnComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// GetComponent throws when the component is absent, so check hasChangeSceneZoneVisualCommand
    /// first. The returned instance is the live one attached to the entity.
    /// </summary>
    public ChangeSceneZoneVisualCommandComponent changeSceneZoneVisualCommand { get { return (ChangeSceneZoneVisualCommandComponent)GetComponent(WorldComponentsLookup.ChangeSceneZoneVisualCommand); } }

    public bool hasChangeSceneZoneVisualCommand { get { return HasComponent(WorldComponentsLookup.ChangeSceneZoneVisualCommand); } }

    /// <summary>
    /// CreateComponent hands back a pooled instance or a new one. A pooled instance may still hold
    /// another entity's values, so every field is assigned before attaching.
    /// </summary>
    public void AddChangeSceneZoneVisualCommand(SceneZoneVisualsData newReplacement, float newBlendDuration) {
        var index = WorldComponentsLookup.ChangeSceneZoneVisualCommand;
        var component = (ChangeSceneZoneVisualCommandComponent)CreateComponent(index, typeof(ChangeSceneZoneVisualCommandComponent));
        component.replacement = newReplacement;
        component.blendDuration = newBlendDuration;
        // Throws if the entity already has this component. Use Replace to overwrite it.
        AddComponent(index, component);
    }

    /// <summary>
    /// Adds the component when it is missing. Otherwise it swaps in a fresh instance and raises the
    /// replaced event, even when the values are equal.
    /// </summary>
    public void ReplaceChangeSceneZoneVisualCommand(SceneZoneVisualsData newReplacement, float newBlendDuration) {
        var index = WorldComponentsLookup.ChangeSceneZoneVisualCommand;
        var component = (ChangeSceneZoneVisualCommandComponent)CreateComponent(index, typeof(ChangeSceneZoneVisualCommandComponent));
        component.replacement = newReplacement;
        component.blendDuration = newBlendDuration;
        // After the swap the previous instance goes back to the pool. A caller still holding it
        // may later see another entity's values.
        ReplaceComponent(index, component);
    }

    /// <summary>
    /// Throws if the component is absent.
    /// </summary>
    public void RemoveChangeSceneZoneVisualCommand() {
        RemoveComponent(WorldComponentsLookup.ChangeSceneZoneVisualCommand);
    }

    /// <summary>
    /// Same toggle rules as isActivateSpawner.
    /// </summary>
    static readonly CreateOverworldCommandComponent createOverworldCommandComponent = new CreateOverworldCommandComponent();

    public bool isCreateOverworldCommand {
        get { return HasComponent(WorldComponentsLookup.CreateOverworldCommand); }
        set {
            if (value != isCreateOverworldCommand) {
                var index = WorldComponentsLookup.CreateOverworldCommand;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : createOverworldCommandComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    public CurrentAdjustTriggerComponent currentAdjustTrigger { get { return (CurrentAdjustTriggerComponent)GetComponent(WorldComponentsLookup.CurrentAdjustTrigger); } }

    public bool hasCurrentAdjustTrigger { get { return HasComponent(WorldComponentsLookup.CurrentAdjustTrigger); } }

    /// <summary>
    /// Each entity holds one trigger. A second Add without a Remove throws, so switching triggers
    /// goes through Replace.
    /// </summary>
    public void AddCurrentAdjustTrigger(AdjustTrigger newValue) {
        var index = WorldComponentsLookup.CurrentAdjustTrigger;
        var component = (CurrentAdjustTriggerComponent)CreateComponent(index, typeof(CurrentAdjustTriggerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceCurrentAdjustTrigger(AdjustTrigger newValue) {
        var index = WorldComponentsLookup.CurrentAdjustTrigger;
        var component = (CurrentAdjustTriggerComponent)CreateComponent(index, typeof(CurrentAdjustTriggerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveCurrentAdjustTrigger() {
        RemoveComponent(WorldComponentsLookup.CurrentAdjustTrigger);
    }

    public CurrentSceneZoneVisualComponent currentSceneZoneVisual { get { return (CurrentSceneZoneVisualComponent)GetComponent(WorldComponentsLookup.CurrentSceneZoneVisual); } }

    public bool hasCurrentSceneZoneVisual { get { return HasComponent(WorldComponentsLookup.CurrentSceneZoneVisual); } }

    /// <summary>
    /// This slot, ChangeSceneZoneVisualCommand and SceneZoneVisualReplacementData all hold a
    /// SceneZoneVisualsData. They are separate slots, and an entity can carry any mix of the three.
    /// </summary>
    public void AddCurrentSceneZoneVisual(SceneZoneVisualsData newData) {
        var index = WorldComponentsLookup.CurrentSceneZoneVisual;
        var component = (CurrentSceneZoneVisualComponent)CreateComponent(index, typeof(CurrentSceneZoneVisualComponent));
        component.data = newData;
        AddComponent(index, component);
    }

    public void ReplaceCurrentSceneZoneVisual(SceneZoneVisualsData newData) {
        var index = WorldComponentsLookup.CurrentSceneZoneVisual;
        var component = (CurrentSceneZoneVisualComponent)CreateComponent(index, typeof(CurrentSceneZoneVisualComponent));
        component.data = newData;
        ReplaceComponent(index, component);
    }

    public void RemoveCurrentSceneZoneVisual() {
        RemoveComponent(WorldComponentsLookup.CurrentSceneZoneVisual);
    }

    public CurrentUnitVisualDataOverrideOwnerComponent currentUnitVisualDataOverrideOwner { get { return (CurrentUnitVisualDataOverrideOwnerComponent)GetComponent(WorldComponentsLookup.CurrentUnitVisualDataOverrideOwner); } }

    public bool hasCurrentUnitVisualDataOverrideOwner { get { return HasComponent(WorldComponentsLookup.CurrentUnitVisualDataOverrideOwner); } }

    /// <summary>
    /// The owner is held by reference across contexts. Nothing here retains it or clears it when
    /// that entity is destroyed.
    /// </summary>
    public void AddCurrentUnitVisualDataOverrideOwner(GameEntity newValue) {
        var index = WorldComponentsLookup.CurrentUnitVisualDataOverrideOwner;
        var component = (CurrentUnitVisualDataOverrideOwnerComponent)CreateComponent(index, typeof(CurrentUnitVisualDataOverrideOwnerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceCurrentUnitVisualDataOverrideOwner(GameEntity newValue) {
        var index = WorldComponentsLookup.CurrentUnitVisualDataOverrideOwner;
        var component = (CurrentUnitVisualDataOverrideOwnerComponent)CreateComponent(index, typeof(CurrentUnitVisualDataOverrideOwnerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveCurrentUnitVisualDataOverrideOwner() {
        RemoveComponent(WorldComponentsLookup.CurrentUnitVisualDataOverrideOwner);
    }

    public CurrentZoneComponent currentZone { get { return (CurrentZoneComponent)GetComponent(WorldComponentsLookup.CurrentZone); } }

    public bool hasCurrentZone { get { return HasComponent(WorldComponentsLookup.CurrentZone); } }

    /// <summary>
    /// Replace with the same zone still raises the replaced event, so reactive systems run again.
    /// </summary>
    public void AddCurrentZone(ZoneType newZone) {
        var index = WorldComponentsLookup.CurrentZone;
        var component = (CurrentZoneComponent)CreateComponent(index, typeof(CurrentZoneComponent));
        component.zone = newZone;
        AddComponent(index, component);
    }

    public void ReplaceCurrentZone(ZoneType newZone) {
        var index = WorldComponentsLookup.CurrentZone;
        var component = (CurrentZoneComponent)CreateComponent(index, typeof(CurrentZoneComponent));
        component.zone = newZone;
        ReplaceComponent(index, component);
    }

    public void RemoveCurrentZone() {
        RemoveComponent(WorldComponentsLookup.CurrentZone);
    }

    /// <summary>
    /// Same toggle rules as isActivateSpawner.
    /// </summary>
    static readonly DespawnSceneCommandComponent despawnSceneCommandComponent = new DespawnSceneCommandComponent();

    public bool isDespawnSceneCommand {
        get { return HasComponent(WorldComponentsLookup.DespawnSceneCommand); }
        set {
            if (value != isDespawnSceneCommand) {
                var index = WorldComponentsLookup.DespawnSceneCommand;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : despawnSceneCommandComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Same toggle rules as isActivateSpawner.
    /// </summary>
    static readonly DespawnSceneCompletedEventComponent despawnSceneCompletedEventComponent = new DespawnSceneCompletedEventComponent();

    public bool isDespawnSceneCompletedEvent {
        get { return HasComponent(WorldComponentsLookup.DespawnSceneCompletedEvent); }
        set {
            if (value != isDespawnSceneCompletedEvent) {
                var index = WorldComponentsLookup.DespawnSceneCompletedEvent;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : despawnSceneCompletedEventComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Uses ProjectStar.DestroyedComponent, which must match componentTypes at index 11.
    /// </summary>
    static readonly ProjectStar.DestroyedComponent destroyedComponent = new ProjectStar.DestroyedComponent();

    public bool isDestroyed {
        get { return HasComponent(WorldComponentsLookup.Destroyed); }
        set {
            if (value != isDestroyed) {
                var index = WorldComponentsLookup.Destroyed;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : destroyedComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Same toggle rules as isActivateSpawner.
    /// </summary>
    static readonly DestroyOverworldCommandComponent destroyOverworldCommandComponent = new DestroyOverworldCommandComponent();

    public bool isDestroyOverworldCommand {
        get { return HasComponent(WorldComponentsLookup.DestroyOverworldCommand); }
        set {
            if (value != isDestroyOverworldCommand) {
                var index = WorldComponentsLookup.DestroyOverworldCommand;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : destroyOverworldCommandComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Same toggle rules as isActivateSpawner.
    /// </summary>
    static readonly FirstInitComponent firstInitComponent = new FirstInitComponent();

    public bool isFirstInit {
        get { return HasComponent(WorldComponentsLookup.FirstInit); }
        set {
            if (value != isFirstInit) {
                var index = WorldComponentsLookup.FirstInit;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : firstInitComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    public FogMultiplierComponent fogMultiplier { get { return (FogMultiplierComponent)GetComponent(WorldComponentsLookup.FogMultiplier); } }

    public bool hasFogMultiplier { get { return HasComponent(WorldComponentsLookup.FogMultiplier); } }

    /// <summary>
    /// The value is stored unchecked, so zero, negative and NaN pass through.
    /// </summary>
    public void AddFogMultiplier(float newValue) {
        var index = WorldComponentsLookup.FogMultiplier;
        var component = (FogMultiplierComponent)CreateComponent(index, typeof(FogMultiplierComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceFogMultiplier(float newValue) {
        var index = WorldComponentsLookup.FogMultiplier;
        var component = (FogMultiplierComponent)CreateComponent(index, typeof(FogMultiplierComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveFogMultiplier() {
        RemoveComponent(WorldComponentsLookup.FogMultiplier);
    }

    public GenericSpawnerComponent genericSpawner { get { return (GenericSpawnerComponent)GetComponent(WorldComponentsLookup.GenericSpawner); } }

    public bool hasGenericSpawner { get { return HasComponent(WorldComponentsLookup.GenericSpawner); } }

    /// <summary>
    /// The spawner is stored by reference. The component does not own it.
    /// </summary>
    public void AddGenericSpawner(GenericSpawner newSpawner) {
        var index = WorldComponentsLookup.GenericSpawner;
        var component = (GenericSpawnerComponent)CreateComponent(index, typeof(GenericSpawnerComponent));
        component.spawner = newSpawner;
        AddComponent(index, component);
    }

    public void ReplaceGenericSpawner(GenericSpawner newSpawner) {
        var index = WorldComponentsLookup.GenericSpawner;
        var component = (GenericSpawnerComponent)CreateComponent(index, typeof(GenericSpawnerComponent));
        component.spawner = newSpawner;
        ReplaceComponent(index, component);
    }

    public void RemoveGenericSpawner() {
        RemoveComponent(WorldComponentsLookup.GenericSpawner);
    }

    public GenericSpawnerEventHolderComponent genericSpawnerEventHolder { get { return (GenericSpawnerEventHolderComponent)GetComponent(WorldComponentsLookup.GenericSpawnerEventHolder); } }

    public bool hasGenericSpawnerEventHolder { get { return HasComponent(WorldComponentsLookup.GenericSpawnerEventHolder); } }

    /// <summary>
    /// The relay object is stored by reference. Listeners added to it are not tied to this
    /// component's lifetime.
    /// </summary>
    public void AddGenericSpawnerEventHolder(GenericSpawnerRelay newRelayObj) {
        var index = WorldComponentsLookup.GenericSpawnerEventHolder;
        var component = (GenericSpawnerEventHolderComponent)CreateComponent(index, typeof(GenericSpawnerEventHolderComponent));
        component.relayObj = newRelayObj;
        AddComponent(index, component);
    }

    public void ReplaceGenericSpawnerEventHolder(GenericSpawnerRelay newRelayObj) {
        var index = WorldComponentsLookup.GenericSpawnerEventHolder;
        var component = (GenericSpawnerEventHolderComponent)CreateComponent(index, typeof(GenericSpawnerEventHolderComponent));
        component.relayObj = newRelayObj;
        ReplaceComponent(index, component);
    }

    public void RemoveGenericSpawnerEventHolder() {
        RemoveComponent(WorldComponentsLookup.GenericSpawnerEventHolder);
    }

    public GridComponent grid { get { return (GridComponent)GetComponent(WorldComponentsLookup.Grid); } }

    public bool hasGrid { get { return HasComponent(WorldComponentsLookup.Grid); } }

    /// <summary>
    /// Grid holds a WorldGrid and TilemapGrid holds a Grid. They are separate slots and can both be
    /// present.
    /// </summary>
    public void AddGrid(WorldGrid newValue) {
        var index = WorldComponentsLookup.Grid;
        var component = (GridComponent)CreateComponent(index, typeof(GridComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceGrid(WorldGrid newValue) {
        var index = WorldComponentsLookup.Grid;
        var component = (GridComponent)CreateComponent(index, typeof(GridComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveGrid() {
        RemoveComponent(WorldComponentsLookup.Grid);
    }

    /// <summary>
    /// Same toggle rules as isActivateSpawner.
    /// </summary>
    static readonly InactiveComponent inactiveComponent = new InactiveComponent();

    public bool isInactive {
        get { return HasComponent(WorldComponentsLookup.Inactive); }
        set {
            if (value != isInactive) {
                var index = WorldComponentsLookup.Inactive;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : inactiveComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// The component type is InfinitySpawner, without the suffix, and must match componentTypes at
    /// index 19.
    /// </summary>
    static readonly InfinitySpawner infinitySpawnerComponent = new InfinitySpawner();

    public bool isInfinitySpawner {
        get { return HasComponent(WorldComponentsLookup.InfinitySpawner); }
        set {
            if (value != isInfinitySpawner) {
                var index = WorldComponentsLookup.InfinitySpawner;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : infinitySpawnerComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    public MainOverworldComponent mainOverworld { get { return (MainOverworldComponent)GetComponent(WorldComponentsLookup.MainOverworld); } }

    public bool hasMainOverworld { get { return HasComponent(WorldComponentsLookup.MainOverworld); } }

    /// <summary>
    /// MainOverworld and SceneController both hold a SceneController in separate slots, so one
    /// entity can carry both.
    /// </summary>
    public void AddMainOverworld(SceneController newValue) {
        var index = WorldComponentsLookup.MainOverworld;
        var component = (MainOverworldComponent)CreateComponent(index, typeof(MainOverworldComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceMainOverworld(SceneController newValue) {
        var index = WorldComponentsLookup.MainOverworld;
        var component = (MainOverworldComponent)CreateComponent(index, typeof(MainOverworldComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveMainOverworld() {
        RemoveComponent(WorldComponentsLookup.MainOverworld);
    }

    public MapIconWorldExploredTableComponent mapIconWorldExploredTable { get { return (MapIconWorldExploredTableComponent)GetComponent(WorldComponentsLookup.MapIconWorldExploredTable); } }

    public bool hasMapIconWorldExploredTable { get { return HasComponent(WorldComponentsLookup.MapIconWorldExploredTable); } }

    /// <summary>
    /// The caller's set is stored by reference, not copied. Adding to it in place raises no event;
    /// call Replace to notify. Vector3.Equals compares exactly, so lookups need bit-identical
    /// positions.
    /// </summary>
    public void AddMapIconWorldExploredTable(HashSet<Vector3> newValue) {
        var index = WorldComponentsLookup.MapIconWorldExploredTable;
        var component = (MapIconWorldExploredTableComponent)CreateComponent(index, typeof(MapIconWorldExploredTableComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceMapIconWorldExploredTable(HashSet<Vector3> newValue) {
        var index = WorldComponentsLookup.MapIconWorldExploredTable;
        var component = (MapIconWorldExploredTableComponent)CreateComponent(index, typeof(MapIconWorldExploredTableComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveMapIconWorldExploredTable() {
        RemoveComponent(WorldComponentsLookup.MapIconWorldExploredTable);
    }

    public MapUIWorldSceneControllerComponent mapUIWorldSceneController { get { return (MapUIWorldSceneControllerComponent)GetComponent(WorldComponentsLookup.MapUIWorldSceneController); } }

    public bool hasMapUIWorldSceneController { get { return HasComponent(WorldComponentsLookup.MapUIWorldSceneController); } }

    public void AddMapUIWorldSceneController(MapUIWorldSceneController newValue) {
        var index = WorldComponentsLookup.MapUIWorldSceneController;
        var component = (MapUIWorldSceneControllerComponent)CreateComponent(index, typeof(MapUIWorldSceneControllerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceMapUIWorldSceneController(MapUIWorldSceneController newValue) {
        var index = WorldComponentsLookup.MapUIWorldSceneController;
        var component = (MapUIWorldSceneControllerComponent)CreateComponent(index, typeof(MapUIWorldSceneControllerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveMapUIWorldSceneController() {
        RemoveComponent(WorldComponentsLookup.MapUIWorldSceneController);
    }

    public OverrideSceneZoneVisualBlendDurationComponent overrideSceneZoneVisualBlendDuration { get { return (OverrideSceneZoneVisualBlendDurationComponent)GetComponent(WorldComponentsLookup.OverrideSceneZoneVisualBlendDuration); } }

    public bool hasOverrideSceneZoneVisualBlendDuration { get { return HasComponent(WorldComponentsLookup.OverrideSceneZoneVisualBlendDuration); } }

    /// <summary>
    /// The duration is stored unchecked; zero and negative values pass through.
    /// </summary>
    public void AddOverrideSceneZoneVisualBlendDuration(float newDuration) {
        var index = WorldComponentsLookup.OverrideSceneZoneVisualBlendDuration;
        var component = (OverrideSceneZoneVisualBlendDurationComponent)CreateComponent(index, typeof(OverrideSceneZoneVisualBlendDurationComponent));
        component.duration = newDuration;
        AddComponent(index, component);
    }

    public void ReplaceOverrideSceneZoneVisualBlendDuration(float newDuration) {
        var index = WorldComponentsLookup.OverrideSceneZoneVisualBlendDuration;
        var component = (OverrideSceneZoneVisualBlendDurationComponent)CreateComponent(index, typeof(OverrideSceneZoneVisualBlendDurationComponent));
        component.duration = newDuration;
        ReplaceComponent(index, component);
    }

    public void RemoveOverrideSceneZoneVisualBlendDuration() {
        RemoveComponent(WorldComponentsLookup.OverrideSceneZoneVisualBlendDuration);
    }

    /// <summary>
    /// The component type is QuestSpawner, without the suffix, and must match componentTypes at
    /// index 24.
    /// </summary>
    static readonly QuestSpawner questSpawnerComponent = new QuestSpawner();

    public bool isQuestSpawner {
        get { return HasComponent(WorldComponentsLookup.QuestSpawner); }
        set {
            if (value != isQuestSpawner) {
                var index = WorldComponentsLookup.QuestSpawner;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : questSpawnerComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Same toggle rules as isActivateSpawner.
    /// </summary>
    static readonly RespawnInternalPortalComponent respawnInternalPortalComponent = new RespawnInternalPortalComponent();

    public bool isRespawnInternalPortal {
        get { return HasComponent(WorldComponentsLookup.RespawnInternalPortal); }
        set {
            if (value != isRespawnInternalPortal) {
                var index = WorldComponentsLookup.RespawnInternalPortal;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : respawnInternalPortalComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    public RespawnList respawnList { get { return (RespawnList)GetComponent(WorldComponentsLookup.RespawnList); } }

    public bool hasRespawnList { get { return HasComponent(WorldComponentsLookup.RespawnList); } }

    /// <summary>
    /// The caller's list is stored by reference. Editing it in place changes this component without
    /// raising any event.
    /// </summary>
    public void AddRespawnList(List<float> newValue) {
        var index = WorldComponentsLookup.RespawnList;
        var component = (RespawnList)CreateComponent(index, typeof(RespawnList));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceRespawnList(List<float> newValue) {
        var index = WorldComponentsLookup.RespawnList;
        var component = (RespawnList)CreateComponent(index, typeof(RespawnList));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveRespawnList() {
        RemoveComponent(WorldComponentsLookup.RespawnList);
    }

    /// <summary>
    /// Same toggle rules as isActivateSpawner.
    /// </summary>
    static readonly RespawnSceneCommandComponent respawnSceneCommandComponent = new RespawnSceneCommandComponent();

    public bool isRespawnSceneCommand {
        get { return HasComponent(WorldComponentsLookup.RespawnSceneCommand); }
        set {
            if (value != isRespawnSceneCommand) {
                var index = WorldComponentsLookup.RespawnSceneCommand;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : respawnSceneCommandComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    public SceneControllerComponent sceneController { get { return (SceneControllerComponent)GetComponent(WorldComponentsLookup.SceneController); } }

    public bool hasSceneController { get { return HasComponent(WorldComponentsLookup.SceneController); } }

    public void AddSceneController(SceneController newValue) {
        var index = WorldComponentsLookup.SceneController;
        var component = (SceneControllerComponent)CreateComponent(index, typeof(SceneControllerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceSceneController(SceneController newValue) {
        var index = WorldComponentsLookup.SceneController;
        var component = (SceneControllerComponent)CreateComponent(index, typeof(SceneControllerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveSceneController() {
        RemoveComponent(WorldComponentsLookup.SceneController);
    }

    public SceneZoneVisualReplacementDataComponent sceneZoneVisualReplacementData { get { return (SceneZoneVisualReplacementDataComponent)GetComponent(WorldComponentsLookup.SceneZoneVisualReplacementData); } }

    public bool hasSceneZoneVisualReplacementData { get { return HasComponent(WorldComponentsLookup.SceneZoneVisualReplacementData); } }

    /// <summary>
    /// The data is stored by reference. Replace raises the replaced event even when the same object
    /// is passed.
    /// </summary>
    public void AddSceneZoneVisualReplacementData(SceneZoneVisualsData newValue) {
        var index = WorldComponentsLookup.SceneZoneVisualReplacementData;
        var component = (SceneZoneVisualReplacementDataComponent)CreateComponent(index, typeof(SceneZoneVisualReplacementDataComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceSceneZoneVisualReplacementData(SceneZoneVisualsData newValue) {
        var index = WorldComponentsLookup.SceneZoneVisualReplacementData;
        var component = (SceneZoneVisualReplacementDataComponent)CreateComponent(index, typeof(SceneZoneVisualReplacementDataComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveSceneZoneVisualReplacementData() {
        RemoveComponent(WorldComponentsLookup.SceneZoneVisualReplacementData);
    }

    /// <summary>
    /// The component type is Spawned, without the suffix, and must match componentTypes at index
    /// 30.
    /// </summary>
    static readonly Spawned spawnedComponent = new Spawned();

    public bool isSpawned {
        get { return HasComponent(WorldComponentsLookup.Spawned); }
        set {
            if (value != isSpawned) {
                var index = WorldComponentsLookup.Spawned;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : spawnedComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    public SpawnedEnemiesComponent spawnedEnemies { get { return (SpawnedEnemiesComponent)GetComponent(WorldComponentsLookup.SpawnedEnemies); } }

    public bool hasSpawnedEnemies { get { return HasComponent(WorldComponentsLookup.SpawnedEnemies); } }

    /// <summary>
    /// The list is stored by reference. A destroyed GameObject stays in it and compares equal to
    /// null in Unity.
    /// </summary>
    public void AddSpawnedEnemies(List<GameObject> newValue) {
        var index = WorldComponentsLookup.SpawnedEnemies;
        var component = (SpawnedEnemiesComponent)CreateComponent(index, typeof(SpawnedEnemiesComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceSpawnedEnemies(List<GameObject> newValue) {
        var index = WorldComponentsLookup.SpawnedEnemies;
        var component = (SpawnedEnemiesComponent)CreateComponent(index, typeof(SpawnedEnemiesComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveSpawnedEnemies() {
        RemoveComponent(WorldComponentsLookup.SpawnedEnemies);
    }

    public SpawnerCallbackComponent spawnerCallback { get { return (SpawnerCallbackComponent)GetComponent(WorldComponentsLookup.SpawnerCallback); } }

    public bool hasSpawnerCallback { get { return HasComponent(WorldComponentsLookup.SpawnerCallback); } }

    /// <summary>
    /// All five relays are stored as given, and nothing here checks them for null. Replace must
    /// pass all five again, because the new instance overwrites every field.
    /// </summary>
    public void AddSpawnerCallback(Relay<List<GameObject>> newOnSpawnComplete, Relay newOnWaveClear, Relay newOnDespawnComplete, Relay newCheckAllKilled, Relay newOnAllKilled) {
        var index = WorldComponentsLookup.SpawnerCallback;
        var component = (SpawnerCallbackComponent)CreateComponent(index, typeof(SpawnerCallbackComponent));
        component.OnSpawnComplete = newOnSpawnComplete;
        component.OnWaveClear = newOnWaveClear;
        component.OnDespawnComplete = newOnDespawnComplete;
        component.CheckAllKilled = newCheckAllKilled;
        component.OnAllKilled = newOnAllKilled;
        AddComponent(index, component);
    }

    public void ReplaceSpawnerCallback(Relay<List<GameObject>> newOnSpawnComplete, Relay newOnWaveClear, Relay newOnDespawnComplete, Relay newCheckAllKilled, Relay newOnAllKilled) {
        var index = WorldComponentsLookup.SpawnerCallback;
        var component = (SpawnerCallbackComponent)CreateComponent(index, typeof(SpawnerCallbackComponent));
        component.OnSpawnComplete = newOnSpawnComplete;
        component.OnWaveClear = newOnWaveClear;
        component.OnDespawnComplete = newOnDespawnComplete;
        component.CheckAllKilled = newCheckAllKilled;
        component.OnAllKilled = newOnAllKilled;
        ReplaceComponent(index, component);
    }

    public void RemoveSpawnerCallback() {
        RemoveComponent(WorldComponentsLookup.SpawnerCallback);
    }

    public SpawnerCurrentCountComponent spawnerCurrentCount { get { return (SpawnerCurrentCountComponent)GetComponent(WorldComponentsLookup.SpawnerCurrentCount); } }

    public bool hasSpawnerCurrentCount { get { return HasComponent(WorldComponentsLookup.SpawnerCurrentCount); } }

    /// <summary>
    /// The count is stored unchecked, so negative values are accepted.
    /// </summary>
    public void AddSpawnerCurrentCount(int newValue) {
        var index = WorldComponentsLookup.SpawnerCurrentCount;
        var component = (SpawnerCurrentCountComponent)CreateComponent(index, typeof(SpawnerCurrentCountComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceSpawnerCurrentCount(int newValue) {
        var index = WorldComponentsLookup.SpawnerCurrentCount;
        var component = (SpawnerCurrentCountComponent)CreateComponent(index, typeof(SpawnerCurrentCountComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveSpawnerCurrentCount() {
        RemoveComponent(WorldComponentsLookup.SpawnerCurrentCount);
    }

    public SpawnerOverrideDurationComponent spawnerOverrideDuration { get { return (SpawnerOverrideDurationComponent)GetComponent(WorldComponentsLookup.SpawnerOverrideDuration); } }

    public bool hasSpawnerOverrideDuration { get { return HasComponent(WorldComponentsLookup.SpawnerOverrideDuration); } }

    /// <summary>
    /// Any float is accepted, including zero and negative values.
    /// </summary>
    public void AddSpawnerOverrideDuration(float newValue) {
        var index = WorldComponentsLookup.SpawnerOverrideDuration;
        var component = (SpawnerOverrideDurationComponent)CreateComponent(index, typeof(SpawnerOverrideDurationComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceSpawnerOverrideDuration(float newValue) {
        var index = WorldComponentsLookup.SpawnerOverrideDuration;
        var component = (SpawnerOverrideDurationComponent)CreateComponent(index, typeof(SpawnerOverrideDurationComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveSpawnerOverrideDuration() {
        RemoveComponent(WorldComponentsLookup.SpawnerOverrideDuration);
    }

    public SpawnLocationComponent spawnLocation { get { return (SpawnLocationComponent)GetComponent(WorldComponentsLookup.SpawnLocation); } }

    public bool hasSpawnLocation { get { return HasComponent(WorldComponentsLookup.SpawnLocation); } }

    /// <summary>
    /// The location is stored by reference.
    /// </summary>
    public void AddSpawnLocation(SpawnLocation newValue) {
        var index = WorldComponentsLookup.SpawnLocation;
        var component = (SpawnLocationComponent)CreateComponent(index, typeof(SpawnLocationComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceSpawnLocation(SpawnLocation newValue) {
        var index = WorldComponentsLookup.SpawnLocation;
        var component = (SpawnLocationComponent)CreateComponent(index, typeof(SpawnLocationComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveSpawnLocation() {
        RemoveComponent(WorldComponentsLookup.SpawnLocation);
    }

    public SpawnTableItemComponent spawnTableItem { get { return (SpawnTableItemComponent)GetComponent(WorldComponentsLookup.SpawnTableItem); } }

    public bool hasSpawnTableItem { get { return HasComponent(WorldComponentsLookup.SpawnTableItem); } }

    /// <summary>
    /// The table item is stored by reference.
    /// </summary>
    public void AddSpawnTableItem(SpawnTableItem newValue) {
        var index = WorldComponentsLookup.SpawnTableItem;
        var component = (SpawnTableItemComponent)CreateComponent(index, typeof(SpawnTableItemComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceSpawnTableItem(SpawnTableItem newValue) {
        var index = WorldComponentsLookup.SpawnTableItem;
        var component = (SpawnTableItemComponent)CreateComponent(index, typeof(SpawnTableItemComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveSpawnTableItem() {
        RemoveComponent(WorldComponentsLookup.SpawnTableItem);
    }

    public SpawnTypeComponent spawnType { get { return (SpawnTypeComponent)GetComponent(WorldComponentsLookup.SpawnType); } }

    public bool hasSpawnType { get { return HasComponent(WorldComponentsLookup.SpawnType); } }

    /// <summary>
    /// Replace with an unchanged type still raises the replaced event.
    /// </summary>
    public void AddSpawnType(SpawnType newValue) {
        var index = WorldComponentsLookup.SpawnType;
        var component = (SpawnTypeComponent)CreateComponent(index, typeof(SpawnTypeComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceSpawnType(SpawnType newValue) {
        var index = WorldComponentsLookup.SpawnType;
        var component = (SpawnTypeComponent)CreateComponent(index, typeof(SpawnTypeComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveSpawnType() {
        RemoveComponent(WorldComponentsLookup.SpawnType);
    }

    public TilemapGridComponent tilemapGrid { get { return (TilemapGridComponent)GetComponent(WorldComponentsLookup.TilemapGrid); } }

    public bool hasTilemapGrid { get { return HasComponent(WorldComponentsLookup.TilemapGrid); } }

    /// <summary>
    /// Holds a Grid, separate from the WorldGrid in the Grid slot.
    /// </summary>
    public void AddTilemapGrid(Grid newValue) {
        var index = WorldComponentsLookup.TilemapGrid;
        var component = (TilemapGridComponent)CreateComponent(index, typeof(TilemapGridComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceTilemapGrid(Grid newValue) {
        var index = WorldComponentsLookup.TilemapGrid;
        var component = (TilemapGridComponent)CreateComponent(index, typeof(TilemapGridComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveTilemapGrid() {
        RemoveComponent(WorldComponentsLookup.TilemapGrid);
    }

    public TimerCallbackComponent timerCallback { get { return (TimerCallbackComponent)GetComponent(WorldComponentsLookup.TimerCallback); } }

    public bool hasTimerCallback { get { return HasComponent(WorldComponentsLookup.TimerCallback); } }

    /// <summary>
    /// The list is stored by reference. Entries added to it later raise no event until Replace is
    /// called.
    /// </summary>
    public void AddTimerCallback(List<TimerCallbackInfo> newInfoTable) {
        var index = WorldComponentsLookup.TimerCallback;
        var component = (TimerCallbackComponent)CreateComponent(index, typeof(TimerCallbackComponent));
        component.infoTable = newInfoTable;
        AddComponent(index, component);
    }

    public void ReplaceTimerCallback(List<TimerCallbackInfo> newInfoTable) {
        var index = WorldComponentsLookup.TimerCallback;
        var component = (TimerCallbackComponent)CreateComponent(index, typeof(TimerCallbackComponent));
        component.infoTable = newInfoTable;
        ReplaceComponent(index, component);
    }

    public void RemoveTimerCallback() {
        RemoveComponent(WorldComponentsLookup.TimerCallback);
    }

    public TimerComponent timer { get { return (TimerComponent)GetComponent(WorldComponentsLookup.Timer); } }

    public bool hasTimer { get { return HasComponent(WorldComponentsLookup.Timer); } }

    /// <summary>
    /// Every ReplaceTimer call takes an instance from the pool and raises the replaced event.
    /// Updating elapsed each frame therefore cycles the pool each frame.
    /// </summary>
    public void AddTimer(float newElapsed) {
        var index = WorldComponentsLookup.Timer;
        var component = (TimerComponent)CreateComponent(index, typeof(TimerComponent));
        component.elapsed = newElapsed;
        AddComponent(index, component);
    }

    public void ReplaceTimer(float newElapsed) {
        var index = WorldComponentsLookup.Timer;
        var component = (TimerComponent)CreateComponent(index, typeof(TimerComponent));
        component.elapsed = newElapsed;
        ReplaceComponent(index, component);
    }

    public void RemoveTimer() {
        RemoveComponent(WorldComponentsLookup.Timer);
    }

    /// <summary>
    /// Same toggle rules as isActivateSpawner.
    /// </summary>
    static readonly ToDeactivateComponent toDeactivateComponent = new ToDeactivateComponent();

    public bool isToDeactivate {
        get { return HasComponent(WorldComponentsLookup.ToDeactivate); }
        set {
            if (value != isToDeactivate) {
                var index = WorldComponentsLookup.ToDeactivate;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : toDeactivateComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    public UnitSpawnerComponent unitSpawner { get { return (UnitSpawnerComponent)GetComponent(WorldComponentsLookup.UnitSpawner); } }

    public bool hasUnitSpawner { get { return HasComponent(WorldComponentsLookup.UnitSpawner); } }

    /// <summary>
    /// Replace overwrites all three fields, so changing one of them means passing the other two
    /// again.
    /// </summary>
    public void AddUnitSpawner(UnitSpawner newSpawner, int newSpawnCount, float newSpawnTimer) {
        var index = WorldComponentsLookup.UnitSpawner;
        var component = (UnitSpawnerComponent)CreateComponent(index, typeof(UnitSpawnerComponent));
        component.spawner = newSpawner;
        component.spawnCount = newSpawnCount;
        component.spawnTimer = newSpawnTimer;
        AddComponent(index, component);
    }

    public void ReplaceUnitSpawner(UnitSpawner newSpawner, int newSpawnCount, float newSpawnTimer) {
        var index = WorldComponentsLookup.UnitSpawner;
        var component = (UnitSpawnerComponent)CreateComponent(index, typeof(UnitSpawnerComponent));
        component.spawner = newSpawner;
        component.spawnCount = newSpawnCount;
        component.spawnTimer = newSpawnTimer;
        ReplaceComponent(index, component);
    }

    public void RemoveUnitSpawner() {
        RemoveComponent(WorldComponentsLookup.UnitSpawner);
    }

    public WaveClearGiveKey waveClearGiveKey { get { return (WaveClearGiveKey)GetComponent(WorldComponentsLookup.WaveClearGiveKey); } }

    public bool hasWaveClearGiveKey { get { return HasComponent(WorldComponentsLookup.WaveClearGiveKey); } }

    /// <summary>
    /// The component type is WaveClearGiveKey, without the suffix, and must match componentTypes at
    /// index 43.
    /// </summary>
    public void AddWaveClearGiveKey(KeyData newValue) {
        var index = WorldComponentsLookup.WaveClearGiveKey;
        var component = (WaveClearGiveKey)CreateComponent(index, typeof(WaveClearGiveKey));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceWaveClearGiveKey(KeyData newValue) {
        var index = WorldComponentsLookup.WaveClearGiveKey;
        var component = (WaveClearGiveKey)CreateComponent(index, typeof(WaveClearGiveKey));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveWaveClearGiveKey() {
        RemoveComponent(WorldComponentsLookup.WaveClearGiveKey);
    }

    public WaypointComponent waypoint { get { return (WaypointComponent)GetComponent(WorldComponentsLookup.Waypoint); } }

    public bool hasWaypoint { get { return HasComponent(WorldComponentsLookup.Waypoint); } }

    /// <summary>
    /// The list is stored by reference, and its order is kept as given.
    /// </summary>
    public void AddWaypoint(List<GameObject> newValue) {
        var index = WorldComponentsLookup.Waypoint;
        var component = (WaypointComponent)CreateComponent(index, typeof(WaypointComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceWaypoint(List<GameObject> newValue) {
        var index = WorldComponentsLookup.Waypoint;
        var component = (WaypointComponent)CreateComponent(index, typeof(WaypointComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveWaypoint() {
        RemoveComponent(WorldComponentsLookup.Waypoint);
    }

    public WorldDestroyedListenerComponent worldDestroyedListener { get { return (WorldDestroyedListenerComponent)GetComponent(WorldComponentsLookup.WorldDestroyedListener); } }

    public bool hasWorldDestroyedListener { get { return HasComponent(WorldComponentsLookup.WorldDestroyedListener); } }

    /// <summary>
    /// The list is stored by reference. The single-listener overloads below mutate this same list.
    /// </summary>
    public void AddWorldDestroyedListener(System.Collections.Generic.List<IWorldDestroyedListener> newValue) {
        var index = WorldComponentsLookup.WorldDestroyedListener;
        var component = (WorldDestroyedListenerComponent)CreateComponent(index, typeof(WorldDestroyedListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceWorldDestroyedListener(System.Collections.Generic.List<IWorldDestroyedListener> newValue) {
        var index = WorldComponentsLookup.WorldDestroyedListener;
        var component = (WorldDestroyedListenerComponent)CreateComponent(index, typeof(WorldDestroyedListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveWorldDestroyedListener() {
        RemoveComponent(WorldComponentsLookup.WorldDestroyedListener);
    }

    /// <summary>
    /// Reuses the existing list when present; otherwise starts a new one. Duplicates are not
    /// filtered, so adding the same listener twice stores it twice.
    /// </summary>
    public void AddWorldDestroyedListener(IWorldDestroyedListener value) {
        var listeners = hasWorldDestroyedListener
            ? worldDestroyedListener.value
            : new System.Collections.Generic.List<IWorldDestroyedListener>();
        listeners.Add(value);
        // Replacing with the same list raises the replaced event, so listener changes are
        // observed.
        ReplaceWorldDestroyedListener(listeners);
    }

    /// <summary>
    /// Requires the component to be present, because reading worldDestroyedListener throws
    /// otherwise. Only the first matching entry is removed.
    /// </summary>
    public void RemoveWorldDestroyedListener(IWorldDestroyedListener value, bool removeComponentWhenEmpty = true) {
        var listeners = worldDestroyedListener.value;
        listeners.Remove(value);
        // With removeComponentWhenEmpty false, an empty list stays attached. Removing a listener
        // that is not in the list still raises the replaced event.
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            RemoveWorldDestroyedListener();
        } else {
            ReplaceWorldDestroyedListener(listeners);
        }
    }
}

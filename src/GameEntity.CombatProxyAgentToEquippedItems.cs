public sealed partial class GameEntity : Entitas.Entity {

    /// <summary>
    /// Throws through Entitas if the entity lacks the CombatProxyAgent component, so callers that
    /// are not sure it is there should check first; on success the removed instance goes back to
    /// that index's component pool for later reuse.
    /// </summary>
    public void RemoveCombatProxyAgent() {
        RemoveComponent(GameComponentsLookup.CombatProxyAgent);
    }

    /// <summary>
    /// A flag backed by a component with no data: the entity counts as culled exactly when a Culled
    /// component sits at its index, so reading the flag is a plain HasComponent check and writing
    /// it adds or removes that component.
    /// </summary>
    public bool isCulled {
        get { return HasComponent(GameComponentsLookup.Culled); }
        set {
            // The guard turns repeated writes into no-ops: setting true twice would make
            // AddComponent throw on the duplicate, and setting false on an entity without the flag
            // would make RemoveComponent throw.
            if (value != isCulled) {
                var index = GameComponentsLookup.Culled;
                if (value) {
                    // Pooled instances are preferred over the fallback. Example: the first time
                    // any entity is culled the pool is empty, so culledComponent is used; setting
                    // it false sends that same object into the pool, and the next true pops it
                    // back out.
                    var componentPool = GetComponentPool(index);
                    var component = (componentPool.Count > 0)
                            ? componentPool.Pop()
                            : culledComponent;

                    // AddComponent notifies groups and reactive systems that watch the Culled
                    // index, so toggling this flag can trigger work elsewhere even though no data
                    // changes.
                    AddComponent(index, component);
                } else {
                    // Removal hands the instance back to the pool popped from above, so the pool
                    // never holds more flag objects than were added.
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Works the same way as isCulled, with a separate component index and pool: an entity can be
    /// culled, visually culled, both or neither, and nothing here ties the two flags together.
    /// </summary>
    public bool isCulledVisuals {
        get { return HasComponent(GameComponentsLookup.CulledVisuals); }
        set {
            if (value != isCulledVisuals) {
                var index = GameComponentsLookup.CulledVisuals;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = (componentPool.Count > 0)
                            ? componentPool.Pop()
                            : culledVisualsComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Returns the component object, not the dictionary; read .dictionary for the data.
    /// GetComponent throws if the component is absent, so test hasCurrentChargerAttackEntities
    /// before reading when presence is not certain.
    /// </summary>
    public CurrentChargerAttackEntitiesComponent currentChargerAttackEntities { get { return (CurrentChargerAttackEntitiesComponent)GetComponent(GameComponentsLookup.CurrentChargerAttackEntities); } }
    public bool hasCurrentChargerAttackEntities { get { return HasComponent(GameComponentsLookup.CurrentChargerAttackEntities); } }

    /// <summary>
    /// Fails if the entity already has this component; ReplaceCurrentChargerAttackEntities is the
    /// call that works in both cases.
    /// </summary>
    public void AddCurrentChargerAttackEntities(System.Collections.Generic.Dictionary<GameEntity, float> newDictionary) {
        var index = GameComponentsLookup.CurrentChargerAttackEntities;
        // CreateComponent may hand back a pooled instance that still holds an old dictionary, and
        // the assignment below overwrites that reference before the component is attached.
        var component = (CurrentChargerAttackEntitiesComponent)CreateComponent(index, typeof(CurrentChargerAttackEntitiesComponent));
        // The dictionary reference is stored as given, not copied, so later edits by the caller
        // show through the component. Those in-place edits raise no component events; only a
        // Replace call tells reactive systems that the contents changed.
        component.dictionary = newDictionary;
        AddComponent(index, component);
    }

    /// <summary>
    /// Adds the component when it is missing and swaps it when present, so this works whether or
    /// not Add ran first; the component it displaces is pushed back into the pool.
    /// </summary>
    public void ReplaceCurrentChargerAttackEntities(System.Collections.Generic.Dictionary<GameEntity, float> newDictionary) {
        var index = GameComponentsLookup.CurrentChargerAttackEntities;
        var component = (CurrentChargerAttackEntitiesComponent)CreateComponent(index, typeof(CurrentChargerAttackEntitiesComponent));
        component.dictionary = newDictionary;
        // A fresh instance is passed even if the same dictionary is used again, so replace
        // listeners still fire; reusing the old component object would not produce a new instance.
        ReplaceComponent(index, component);
    }

    /// <summary>
    /// Throws if the component is missing, unlike the Replace path, which tolerates absence.
    /// </summary>
    public void RemoveCurrentChargerAttackEntities() {
        RemoveComponent(GameComponentsLookup.CurrentChargerAttackEntities);
    }

    /// <summary>
    /// The component carries two separate lists, list and tickTime, each set from its own argument.
    /// </summary>
    public CurrentProjectileHitEntitiesComponent currentProjectileHitEntities { get { return (CurrentProjectileHitEntitiesComponent)GetComponent(GameComponentsLookup.CurrentProjectileHitEntities); } }
    public bool hasCurrentProjectileHitEntities { get { return HasComponent(GameComponentsLookup.CurrentProjectileHitEntities); } }

    /// <summary>
    /// Nothing here checks that newList and newTickTime have the same length or are non-null; both
    /// are stored as passed, and code that reads them by matching index depends on the caller
    /// keeping them in step.
    /// </summary>
    public void AddCurrentProjectileHitEntities(System.Collections.Generic.List<GameEntity> newList, System.Collections.Generic.List<float> newTickTime) {
        var index = GameComponentsLookup.CurrentProjectileHitEntities;
        var component = (CurrentProjectileHitEntitiesComponent)CreateComponent(index, typeof(CurrentProjectileHitEntitiesComponent));
        // Both lists are kept by reference, so clearing or appending to them through the original
        // variables changes what this component holds without any event.
        component.list = newList;
        component.tickTime = newTickTime;
        AddComponent(index, component);
    }

    public void ReplaceCurrentProjectileHitEntities(System.Collections.Generic.List<GameEntity> newList, System.Collections.Generic.List<float> newTickTime) {
        var index = GameComponentsLookup.CurrentProjectileHitEntities;
        var component = (CurrentProjectileHitEntitiesComponent)CreateComponent(index, typeof(CurrentProjectileHitEntitiesComponent));
        component.list = newList;
        component.tickTime = newTickTime;
        ReplaceComponent(index, component);
    }

    public void RemoveCurrentProjectileHitEntities() {
        RemoveComponent(GameComponentsLookup.CurrentProjectileHitEntities);
    }

    /// <summary>
    /// The component here is CurrentSensorRadius itself, with no Component suffix in its type name;
    /// its number is read through .value.
    /// </summary>
    public CurrentSensorRadius currentSensorRadius { get { return (CurrentSensorRadius)GetComponent(GameComponentsLookup.CurrentSensorRadius); } }
    public bool hasCurrentSensorRadius { get { return HasComponent(GameComponentsLookup.CurrentSensorRadius); } }

    /// <summary>
    /// The float is stored unchanged; no range check is made, so zero or negative radii are
    /// accepted here.
    /// </summary>
    public void AddCurrentSensorRadius(float newValue) {
        var index = GameComponentsLookup.CurrentSensorRadius;
        var component = (CurrentSensorRadius)CreateComponent(index, typeof(CurrentSensorRadius));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Replacing with a new radius each frame is valid, since Replace attaches the component when
    /// it is missing; each call still pushes the old instance to the pool and notifies replace
    /// listeners.
    /// </summary>
    public void ReplaceCurrentSensorRadius(float newValue) {
        var index = GameComponentsLookup.CurrentSensorRadius;
        var component = (CurrentSensorRadius)CreateComponent(index, typeof(CurrentSensorRadius));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    /// <summary>
    /// Throws if no radius is attached.
    /// </summary>
    public void RemoveCurrentSensorRadius() {
        RemoveComponent(GameComponentsLookup.CurrentSensorRadius);
    }

    /// <summary>
    /// Same add/remove toggle as the other flags, keyed on CutSceneFastForwardBlocked, and
    /// independent of isCutSceneFastForward below: this code lets both be true at once and leaves
    /// any precedence to whatever reads them.
    /// </summary>
    public bool isCutSceneFastForwardBlocked {
        get { return HasComponent(GameComponentsLookup.CutSceneFastForwardBlocked); }
        set {
            if (value != isCutSceneFastForwardBlocked) {
                var index = GameComponentsLookup.CutSceneFastForwardBlocked;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = (componentPool.Count > 0)
                            ? componentPool.Pop()
                            : cutSceneFastForwardBlockedComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Toggles the CutSceneFastForward flag component; nothing in this setter consults
    /// isCutSceneFastForwardBlocked.
    /// </summary>
    public bool isCutSceneFastForward {
        get { return HasComponent(GameComponentsLookup.CutSceneFastForward); }
        set {
            if (value != isCutSceneFastForward) {
                var index = GameComponentsLookup.CutSceneFastForward;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = (componentPool.Count > 0)
                            ? componentPool.Pop()
                            : cutSceneFastForwardComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Holds a single UnityEngine.GameObject reference in .value; the entity keeps that reference
    /// even if the GameObject is later destroyed, so readers may meet a destroyed Unity object.
    /// </summary>
    public CutsceneOwnerComponent cutsceneOwner { get { return (CutsceneOwnerComponent)GetComponent(GameComponentsLookup.CutsceneOwner); } }
    public bool hasCutsceneOwner { get { return HasComponent(GameComponentsLookup.CutsceneOwner); } }

    /// <summary>
    /// Null is not rejected, so the component can be present while holding no owner object.
    /// </summary>
    public void AddCutsceneOwner(UnityEngine.GameObject newValue) {
        var index = GameComponentsLookup.CutsceneOwner;
        var component = (CutsceneOwnerComponent)CreateComponent(index, typeof(CutsceneOwnerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceCutsceneOwner(UnityEngine.GameObject newValue) {
        var index = GameComponentsLookup.CutsceneOwner;
        var component = (CutsceneOwnerComponent)CreateComponent(index, typeof(CutsceneOwnerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveCutsceneOwner() {
        RemoveComponent(GameComponentsLookup.CutsceneOwner);
    }

    /// <summary>
    /// The counter lives in the field doAttackHitCounter, not value as in most components here.
    /// </summary>
    public DashAttackCounterComponent dashAttackCounter { get { return (DashAttackCounterComponent)GetComponent(GameComponentsLookup.DashAttackCounter); } }
    public bool hasDashAttackCounter { get { return HasComponent(GameComponentsLookup.DashAttackCounter); } }

    /// <summary>
    /// The starting count is stored as given; this method does not increment anything, so counting
    /// up means reading doAttackHitCounter and calling ReplaceDashAttackCounter with the new
    /// number. Example: with 2 stored, ReplaceDashAttackCounter(3) records the third hit.
    /// </summary>
    public void AddDashAttackCounter(int newDoAttackHitCounter) {
        var index = GameComponentsLookup.DashAttackCounter;
        var component = (DashAttackCounterComponent)CreateComponent(index, typeof(DashAttackCounterComponent));
        component.doAttackHitCounter = newDoAttackHitCounter;
        AddComponent(index, component);
    }

    /// <summary>
    /// Replace, rather than writing doAttackHitCounter in place, is what lets reactive systems see
    /// the change in count.
    /// </summary>
    public void ReplaceDashAttackCounter(int newDoAttackHitCounter) {
        var index = GameComponentsLookup.DashAttackCounter;
        var component = (DashAttackCounterComponent)CreateComponent(index, typeof(DashAttackCounterComponent));
        component.doAttackHitCounter = newDoAttackHitCounter;
        ReplaceComponent(index, component);
    }

    public void RemoveDashAttackCounter() {
        RemoveComponent(GameComponentsLookup.DashAttackCounter);
    }

    /// <summary>
    /// Presence flag kept separate from dashAttackUnlockedCounter below; setting one does not touch
    /// the other.
    /// </summary>
    public bool isDashAttackUnlocked {
        get { return HasComponent(GameComponentsLookup.DashAttackUnlocked); }
        set {
            if (value != isDashAttackUnlocked) {
                var index = GameComponentsLookup.DashAttackUnlocked;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = (componentPool.Count > 0)
                            ? componentPool.Pop()
                            : dashAttackUnlockedComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// An integer counter that sits beside the isDashAttackUnlocked flag; this code keeps no link
    /// between its value and that flag.
    /// </summary>
    public DashAttackUnlockedCounterComponent dashAttackUnlockedCounter { get { return (DashAttackUnlockedCounterComponent)GetComponent(GameComponentsLookup.DashAttackUnlockedCounter); } }
    public bool hasDashAttackUnlockedCounter { get { return HasComponent(GameComponentsLookup.DashAttackUnlockedCounter); } }

    /// <summary>
    /// The int is stored without bounds checking, so negative values are accepted.
    /// </summary>
    public void AddDashAttackUnlockedCounter(int newValue) {
        var index = GameComponentsLookup.DashAttackUnlockedCounter;
        var component = (DashAttackUnlockedCounterComponent)CreateComponent(index, typeof(DashAttackUnlockedCounterComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceDashAttackUnlockedCounter(int newValue) {
        var index = GameComponentsLookup.DashAttackUnlockedCounter;
        var component = (DashAttackUnlockedCounterComponent)CreateComponent(index, typeof(DashAttackUnlockedCounterComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveDashAttackUnlockedCounter() {
        RemoveComponent(GameComponentsLookup.DashAttackUnlockedCounter);
    }

    /// <summary>
    /// Another data-free marker; since setting it true a second time does nothing, it can record
    /// that something has already happened once.
    /// </summary>
    public bool isDeathEventProcessed {
        get { return HasComponent(GameComponentsLookup.DeathEventProcessed); }
        set {
            if (value != isDeathEventProcessed) {
                var index = GameComponentsLookup.DeathEventProcessed;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = (componentPool.Count > 0)
                            ? componentPool.Pop()
                            : deathEventProcessedComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Bundles two floats, value and elapsed; nothing in these accessors advances elapsed or
    /// compares it with value.
    /// </summary>
    public DespawnDelayComponent despawnDelay { get { return (DespawnDelayComponent)GetComponent(GameComponentsLookup.DespawnDelay); } }
    public bool hasDespawnDelay { get { return HasComponent(GameComponentsLookup.DespawnDelay); } }

    /// <summary>
    /// Both numbers are written in one step so a reader never sees one updated without the other.
    /// Example: AddDespawnDelay(2f, 0f) starts a count with nothing elapsed.
    /// </summary>
    public void AddDespawnDelay(float newValue, float newElapsed) {
        var index = GameComponentsLookup.DespawnDelay;
        var component = (DespawnDelayComponent)CreateComponent(index, typeof(DespawnDelayComponent));
        component.value = newValue;
        component.elapsed = newElapsed;
        AddComponent(index, component);
    }

    /// <summary>
    /// Updating progress means passing both numbers again. Example: ReplaceDespawnDelay(2f, 0.5f)
    /// keeps the 2f total and records 0.5f elapsed; leaving out the total is not possible with this
    /// signature.
    /// </summary>
    public void ReplaceDespawnDelay(float newValue, float newElapsed) {
        var index = GameComponentsLookup.DespawnDelay;
        var component = (DespawnDelayComponent)CreateComponent(index, typeof(DespawnDelayComponent));
        component.value = newValue;
        component.elapsed = newElapsed;
        ReplaceComponent(index, component);
    }

    public void RemoveDespawnDelay() {
        RemoveComponent(GameComponentsLookup.DespawnDelay);
    }

    /// <summary>
    /// Wraps a Sigtrap.Relays.Relay object that listeners attach to; the component only stores the
    /// reference.
    /// </summary>
    public DestinationRelayComponent destinationRelay { get { return (DestinationRelayComponent)GetComponent(GameComponentsLookup.DestinationRelay); } }
    public bool hasDestinationRelay { get { return HasComponent(GameComponentsLookup.DestinationRelay); } }

    /// <summary>
    /// The relay is stored as passed, so handlers already attached to it stay attached and keep
    /// firing from this component.
    /// </summary>
    public void AddDestinationRelay(Sigtrap.Relays.Relay newReachedDestinationEvents) {
        var index = GameComponentsLookup.DestinationRelay;
        var component = (DestinationRelayComponent)CreateComponent(index, typeof(DestinationRelayComponent));
        component.reachedDestinationEvents = newReachedDestinationEvents;
        AddComponent(index, component);
    }

    /// <summary>
    /// Swapping in a different relay object leaves handlers that were bound to the previous relay
    /// on that old object, not on the new one.
    /// </summary>
    public void ReplaceDestinationRelay(Sigtrap.Relays.Relay newReachedDestinationEvents) {
        var index = GameComponentsLookup.DestinationRelay;
        var component = (DestinationRelayComponent)CreateComponent(index, typeof(DestinationRelayComponent));
        component.reachedDestinationEvents = newReachedDestinationEvents;
        ReplaceComponent(index, component);
    }

    public void RemoveDestinationRelay() {
        RemoveComponent(GameComponentsLookup.DestinationRelay);
    }

    /// <summary>
    /// Adds or removes a marker component only; this setter does not destroy the entity, and
    /// whatever acts on the mark has to be found by what reads the Destroyed index.
    /// </summary>
    public bool isDestroyed {
        get { return HasComponent(GameComponentsLookup.Destroyed); }
        set {
            if (value != isDestroyed) {
                var index = GameComponentsLookup.Destroyed;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = (componentPool.Count > 0)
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
    /// Toggles the Destructible marker the same way as the other flags.
    /// </summary>
    public bool isDestructible {
        get { return HasComponent(GameComponentsLookup.Destructible); }
        set {
            if (value != isDestructible) {
                var index = GameComponentsLookup.Destructible;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = (componentPool.Count > 0)
                            ? componentPool.Pop()
                            : destructibleComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Holds a DestructibleEffectConfig reference in .config rather than .value.
    /// </summary>
    public DestructibleFXComponent destructibleFX { get { return (DestructibleFXComponent)GetComponent(GameComponentsLookup.DestructibleFX); } }
    public bool hasDestructibleFX { get { return HasComponent(GameComponentsLookup.DestructibleFX); } }

    public void AddDestructibleFX(DestructibleEffectConfig newConfig) {
        var index = GameComponentsLookup.DestructibleFX;
        var component = (DestructibleFXComponent)CreateComponent(index, typeof(DestructibleFXComponent));
        component.config = newConfig;
        AddComponent(index, component);
    }

    public void ReplaceDestructibleFX(DestructibleEffectConfig newConfig) {
        var index = GameComponentsLookup.DestructibleFX;
        var component = (DestructibleFXComponent)CreateComponent(index, typeof(DestructibleFXComponent));
        component.config = newConfig;
        ReplaceComponent(index, component);
    }

    public void RemoveDestructibleFX() {
        RemoveComponent(GameComponentsLookup.DestructibleFX);
    }

    /// <summary>
    /// Carries two references, owner and speechPanel, set together by Add and Replace.
    /// </summary>
    public DialogueSpeakerComponent dialogueSpeaker { get { return (DialogueSpeakerComponent)GetComponent(GameComponentsLookup.DialogueSpeaker); } }
    public bool hasDialogueSpeaker { get { return HasComponent(GameComponentsLookup.DialogueSpeaker); } }

    /// <summary>
    /// Neither argument is null-checked, so a speaker may be attached without a speech panel.
    /// </summary>
    public void AddDialogueSpeaker(IDialogueSpeaker newOwner, UIPanelBase newSpeechPanel) {
        var index = GameComponentsLookup.DialogueSpeaker;
        var component = (DialogueSpeakerComponent)CreateComponent(index, typeof(DialogueSpeakerComponent));
        component.owner = newOwner;
        component.speechPanel = newSpeechPanel;
        AddComponent(index, component);
    }

    public void ReplaceDialogueSpeaker(IDialogueSpeaker newOwner, UIPanelBase newSpeechPanel) {
        var index = GameComponentsLookup.DialogueSpeaker;
        var component = (DialogueSpeakerComponent)CreateComponent(index, typeof(DialogueSpeakerComponent));
        component.owner = newOwner;
        component.speechPanel = newSpeechPanel;
        ReplaceComponent(index, component);
    }

    public void RemoveDialogueSpeaker() {
        RemoveComponent(GameComponentsLookup.DialogueSpeaker);
    }

    /// <summary>
    /// The stored Vector3 is kept exactly as given; nothing normalizes it, so its length may differ
    /// from one.
    /// </summary>
    public DirectionComponent direction { get { return (DirectionComponent)GetComponent(GameComponentsLookup.Direction); } }
    public bool hasDirection { get { return HasComponent(GameComponentsLookup.Direction); } }

    /// <summary>
    /// Vector3 is a value type, so the component gets its own copy and later changes to the
    /// caller's variable do not affect it.
    /// </summary>
    public void AddDirection(UnityEngine.Vector3 newValue) {
        var index = GameComponentsLookup.Direction;
        var component = (DirectionComponent)CreateComponent(index, typeof(DirectionComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Changing direction must go through here to notify listeners, since writing .value on the
    /// returned component skips the replace event.
    /// </summary>
    public void ReplaceDirection(UnityEngine.Vector3 newValue) {
        var index = GameComponentsLookup.Direction;
        var component = (DirectionComponent)CreateComponent(index, typeof(DirectionComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveDirection() {
        RemoveComponent(GameComponentsLookup.Direction);
    }

    /// <summary>
    /// Marker toggled like the rest, in its own pool and index.
    /// </summary>
    public bool isDisableHitFlash {
        get { return HasComponent(GameComponentsLookup.DisableHitFlash); }
        set {
            if (value != isDisableHitFlash) {
                var index = GameComponentsLookup.DisableHitFlash;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = (componentPool.Count > 0)
                            ? componentPool.Pop()
                            : disableHitFlashComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Pairs the GameEntity given as owner with a ReviveBeaconBehaviour in .value.
    /// </summary>
    public DockRepairBeaconComponent dockRepairBeacon { get { return (DockRepairBeaconComponent)GetComponent(GameComponentsLookup.DockRepairBeacon); } }
    public bool hasDockRepairBeacon { get { return HasComponent(GameComponentsLookup.DockRepairBeacon); } }

    /// <summary>
    /// The owner is a reference to another entity, not a copy, so it can point at an entity that
    /// has since been destroyed or reused by the context; readers cannot rely on it staying live.
    /// </summary>
    public void AddDockRepairBeacon(GameEntity newOwner, ReviveBeaconBehaviour newValue) {
        var index = GameComponentsLookup.DockRepairBeacon;
        var component = (DockRepairBeaconComponent)CreateComponent(index, typeof(DockRepairBeaconComponent));
        component.owner = newOwner;
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceDockRepairBeacon(GameEntity newOwner, ReviveBeaconBehaviour newValue) {
        var index = GameComponentsLookup.DockRepairBeacon;
        var component = (DockRepairBeaconComponent)CreateComponent(index, typeof(DockRepairBeaconComponent));
        component.owner = newOwner;
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveDockRepairBeacon() {
        RemoveComponent(GameComponentsLookup.DockRepairBeacon);
    }

    /// <summary>
    /// Note the two names: DockRepairComponent is the component, while DockRepair is the type of
    /// the value it stores.
    /// </summary>
    public DockRepairComponent dockRepair { get { return (DockRepairComponent)GetComponent(GameComponentsLookup.DockRepair); } }
    public bool hasDockRepair { get { return HasComponent(GameComponentsLookup.DockRepair); } }

    /// <summary>
    /// Stores the DockRepair reference in .value.
    /// </summary>
    public void AddDockRepair(DockRepair newValue) {
        var index = GameComponentsLookup.DockRepair;
        var component = (DockRepairComponent)CreateComponent(index, typeof(DockRepairComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceDockRepair(DockRepair newValue) {
        var index = GameComponentsLookup.DockRepair;
        var component = (DockRepairComponent)CreateComponent(index, typeof(DockRepairComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveDockRepair() {
        RemoveComponent(GameComponentsLookup.DockRepair);
    }

    /// <summary>
    /// Event-style component whose one field, dockRepair, refers to another entity rather than to
    /// data.
    /// </summary>
    public DockRepairOccupantsUpdatedEvent dockRepairOccupantsUpdatedEvent { get { return (DockRepairOccupantsUpdatedEvent)GetComponent(GameComponentsLookup.DockRepairOccupantsUpdatedEvent); } }
    public bool hasDockRepairOccupantsUpdatedEvent { get { return HasComponent(GameComponentsLookup.DockRepairOccupantsUpdatedEvent); } }

    /// <summary>
    /// Add throws if an earlier event of this kind is still attached; Replace is the call that can
    /// post a second one before the first is removed.
    /// </summary>
    public void AddDockRepairOccupantsUpdatedEvent(GameEntity newDockRepair) {
        var index = GameComponentsLookup.DockRepairOccupantsUpdatedEvent;
        var component = (DockRepairOccupantsUpdatedEvent)CreateComponent(index, typeof(DockRepairOccupantsUpdatedEvent));
        component.dockRepair = newDockRepair;
        AddComponent(index, component);
    }

    public void ReplaceDockRepairOccupantsUpdatedEvent(GameEntity newDockRepair) {
        var index = GameComponentsLookup.DockRepairOccupantsUpdatedEvent;
        var component = (DockRepairOccupantsUpdatedEvent)CreateComponent(index, typeof(DockRepairOccupantsUpdatedEvent));
        component.dockRepair = newDockRepair;
        ReplaceComponent(index, component);
    }

    public void RemoveDockRepairOccupantsUpdatedEvent() {
        RemoveComponent(GameComponentsLookup.DockRepairOccupantsUpdatedEvent);
    }

    /// <summary>
    /// Allegiance marker kept apart from isEnemy below; this code lets an entity carry either, both
    /// or neither.
    /// </summary>
    public bool isEnemyAllegiance {
        get { return HasComponent(GameComponentsLookup.EnemyAllegiance); }
        set {
            if (value != isEnemyAllegiance) {
                var index = GameComponentsLookup.EnemyAllegiance;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = (componentPool.Count > 0)
                            ? componentPool.Pop()
                            : enemyAllegianceComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Toggles the Enemy marker; reading it costs only a HasComponent check.
    /// </summary>
    public bool isEnemy {
        get { return HasComponent(GameComponentsLookup.Enemy); }
        set {
            if (value != isEnemy) {
                var index = GameComponentsLookup.Enemy;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = (componentPool.Count > 0)
                            ? componentPool.Pop()
                            : enemyComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Toggles the EnemyOwnedProxy marker; like the other flags, it is independent of isEnemy and
    /// isEnemyAllegiance.
    /// </summary>
    public bool isEnemyOwnedProxy {
        get { return HasComponent(GameComponentsLookup.EnemyOwnedProxy); }
        set {
            if (value != isEnemyOwnedProxy) {
                var index = GameComponentsLookup.EnemyOwnedProxy;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = (componentPool.Count > 0)
                            ? componentPool.Pop()
                            : enemyOwnedProxyComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Holds the EnemyShipBehaviour reference in .value.
    /// </summary>
    public EnemyShipBehaviourComponent enemyShipBehaviour { get { return (EnemyShipBehaviourComponent)GetComponent(GameComponentsLookup.EnemyShipBehaviour); } }
    public bool hasEnemyShipBehaviour { get { return HasComponent(GameComponentsLookup.EnemyShipBehaviour); } }

    public void AddEnemyShipBehaviour(EnemyShipBehaviour newValue) {
        var index = GameComponentsLookup.EnemyShipBehaviour;
        var component = (EnemyShipBehaviourComponent)CreateComponent(index, typeof(EnemyShipBehaviourComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceEnemyShipBehaviour(EnemyShipBehaviour newValue) {
        var index = GameComponentsLookup.EnemyShipBehaviour;
        var component = (EnemyShipBehaviourComponent)CreateComponent(index, typeof(EnemyShipBehaviourComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveEnemyShipBehaviour() {
        RemoveComponent(GameComponentsLookup.EnemyShipBehaviour);
    }

    /// <summary>
    /// The component type is EquipItemCommand, without a Component suffix; it carries a player ID
    /// and a target Equipment.
    /// </summary>
    public EquipItemCommand equipItemCommand { get { return (EquipItemCommand)GetComponent(GameComponentsLookup.EquipItemCommand); } }
    public bool hasEquipItemCommand { get { return HasComponent(GameComponentsLookup.EquipItemCommand); } }

    /// <summary>
    /// The player ID is an int stored without checks, so any value, including zero or negative, is
    /// accepted; matching it to a player is left to the code that reads the command.
    /// </summary>
    public void AddEquipItemCommand(int newPlayerID, Equipment newTargetEquipment) {
        var index = GameComponentsLookup.EquipItemCommand;
        var component = (EquipItemCommand)CreateComponent(index, typeof(EquipItemCommand));
        component.playerID = newPlayerID;
        component.targetEquipment = newTargetEquipment;
        AddComponent(index, component);
    }

    /// <summary>
    /// Replacing the command swaps both fields at once, so a pending request for another item or
    /// player is overwritten rather than queued.
    /// </summary>
    public void ReplaceEquipItemCommand(int newPlayerID, Equipment newTargetEquipment) {
        var index = GameComponentsLookup.EquipItemCommand;
        var component = (EquipItemCommand)CreateComponent(index, typeof(EquipItemCommand));
        component.playerID = newPlayerID;
        component.targetEquipment = newTargetEquipment;
        ReplaceComponent(index, component);
    }

    public void RemoveEquipItemCommand() {
        RemoveComponent(GameComponentsLookup.EquipItemCommand);
    }

    /// <summary>
    /// Records both sides of a change: the owner entity, the item equipped and the item unequipped.
    /// </summary>
    public EquipmentChangedEventComponent equipmentChangedEvent { get { return (EquipmentChangedEventComponent)GetComponent(GameComponentsLookup.EquipmentChangedEvent); } }
    public bool hasEquipmentChangedEvent { get { return HasComponent(GameComponentsLookup.EquipmentChangedEvent); } }

    /// <summary>
    /// Either Equipment argument may be null, which leaves room for an equip with nothing removed
    /// or an unequip with nothing added; nothing here requires the two to differ.
    /// </summary>
    public void AddEquipmentChangedEvent(GameEntity newOwner, Equipment newEquippedEquipment, Equipment newUnequippedEquipment) {
        var index = GameComponentsLookup.EquipmentChangedEvent;
        var component = (EquipmentChangedEventComponent)CreateComponent(index, typeof(EquipmentChangedEventComponent));
        component.owner = newOwner;
        component.equippedEquipment = newEquippedEquipment;
        component.unequippedEquipment = newUnequippedEquipment;
        AddComponent(index, component);
    }

    /// <summary>
    /// All three fields are written before ReplaceComponent runs, so listeners see a complete
    /// event.
    /// </summary>
    public void ReplaceEquipmentChangedEvent(GameEntity newOwner, Equipment newEquippedEquipment, Equipment newUnequippedEquipment) {
        var index = GameComponentsLookup.EquipmentChangedEvent;
        var component = (EquipmentChangedEventComponent)CreateComponent(index, typeof(EquipmentChangedEventComponent));
        component.owner = newOwner;
        component.equippedEquipment = newEquippedEquipment;
        component.unequippedEquipment = newUnequippedEquipment;
        ReplaceComponent(index, component);
    }

    public void RemoveEquipmentChangedEvent() {
        RemoveComponent(GameComponentsLookup.EquipmentChangedEvent);
    }

    /// <summary>
    /// The property returns the EquipmentComponent wrapper; the Equipment itself is in .value.
    /// </summary>
    public EquipmentComponent equipment { get { return (EquipmentComponent)GetComponent(GameComponentsLookup.Equipment); } }
    public bool hasEquipment { get { return HasComponent(GameComponentsLookup.Equipment); } }

    /// <summary>
    /// Throws if the entity already has Equipment; use ReplaceEquipment to change the equipment an
    /// entity has.
    /// </summary>
    public void AddEquipment(Equipment newValue) {
        var index = GameComponentsLookup.Equipment;
        var component = (EquipmentComponent)CreateComponent(index, typeof(EquipmentComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Pushes the previous EquipmentComponent back to the pool after the swap, so holding on to the
    /// old component object is unsafe: it may be handed out again by the next CreateComponent for
    /// this index.
    /// </summary>
    public void ReplaceEquipment(Equipment newValue) {
        var index = GameComponentsLookup.Equipment;
        var component = (EquipmentComponent)CreateComponent(index, typeof(EquipmentComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveEquipment() {
        RemoveComponent(GameComponentsLookup.Equipment);
    }

    /// <summary>
    /// Holds an EquipmentEffects value in .value.
    /// </summary>
    public EquipmentEffectsComponent equipmentEffects { get { return (EquipmentEffectsComponent)GetComponent(GameComponentsLookup.EquipmentEffects); } }
    public bool hasEquipmentEffects { get { return HasComponent(GameComponentsLookup.EquipmentEffects); } }

    public void AddEquipmentEffects(EquipmentEffects newValue) {
        var index = GameComponentsLookup.EquipmentEffects;
        var component = (EquipmentEffectsComponent)CreateComponent(index, typeof(EquipmentEffectsComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceEquipmentEffects(EquipmentEffects newValue) {
        var index = GameComponentsLookup.EquipmentEffects;
        var component = (EquipmentEffectsComponent)CreateComponent(index, typeof(EquipmentEffectsComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveEquipmentEffects() {
        RemoveComponent(GameComponentsLookup.EquipmentEffects);
    }

    /// <summary>
    /// Stores data of type ProjectStar.Data.EquipmentItemData, named in full to keep it apart from
    /// EquipmentItemDataComponent.
    /// </summary>
    public EquipmentItemDataComponent equipmentItemData { get { return (EquipmentItemDataComponent)GetComponent(GameComponentsLookup.EquipmentItemData); } }
    public bool hasEquipmentItemData { get { return HasComponent(GameComponentsLookup.EquipmentItemData); } }

    /// <summary>
    /// The data reference is kept as given, not copied.
    /// </summary>
    public void AddEquipmentItemData(ProjectStar.Data.EquipmentItemData newValue) {
        var index = GameComponentsLookup.EquipmentItemData;
        var component = (EquipmentItemDataComponent)CreateComponent(index, typeof(EquipmentItemDataComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceEquipmentItemData(ProjectStar.Data.EquipmentItemData newValue) {
        var index = GameComponentsLookup.EquipmentItemData;
        var component = (EquipmentItemDataComponent)CreateComponent(index, typeof(EquipmentItemDataComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveEquipmentItemData() {
        RemoveComponent(GameComponentsLookup.EquipmentItemData);
    }

    /// <summary>
    /// Marker toggled through the same pool-or-fallback path as the other flags.
    /// </summary>
    public bool isEquipmentUpgradeShopInteractable {
        get { return HasComponent(GameComponentsLookup.EquipmentUpgradeShopInteractable); }
        set {
            if (value != isEquipmentUpgradeShopInteractable) {
                var index = GameComponentsLookup.EquipmentUpgradeShopInteractable;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = (componentPool.Count > 0)
                            ? componentPool.Pop()
                            : equipmentUpgradeShopInteractableComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Wrapper for an EquippedItems reference, read through .value.
    /// </summary>
    public EquippedItemsComponent equippedItems { get { return (EquippedItemsComponent)GetComponent(GameComponentsLookup.EquippedItems); } }
    public bool hasEquippedItems { get { return HasComponent(GameComponentsLookup.EquippedItems); } }

    /// <summary>
    /// Throws on a second Add; once attached, changes go through ReplaceEquippedItems.
    /// </summary>
    public void AddEquippedItems(EquippedItems newValue) {
        var index = GameComponentsLookup.EquippedItems;
        var component = (EquippedItemsComponent)CreateComponent(index, typeof(EquippedItemsComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Editing the EquippedItems object in place updates it without any event, while calling this
    /// method, even with the same object, gives replace listeners a new component instance.
    /// </summary>
    public void ReplaceEquippedItems(EquippedItems newValue) {
        var index = GameComponentsLookup.EquippedItems;
        var component = (EquippedItemsComponent)CreateComponent(index, typeof(EquippedItemsComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    /// <summary>
    /// Throws if the entity has no EquippedItems; the removed instance goes back to the pool and
    /// its stale value is overwritten on the next Add or Replace.
    /// </summary>
    public void RemoveEquippedItems() {
        RemoveComponent(GameComponentsLookup.EquippedItems);
    }
}

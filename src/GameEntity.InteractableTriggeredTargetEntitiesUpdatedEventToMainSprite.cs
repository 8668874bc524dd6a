/*
 * Gives GameEntity typed Entitas access to one alphabetical run of its components, from the
 * interactable-triggered event through the main sprite. Each data component gets a getter that
 * casts GetComponent at its GameComponentsLookup index, a has-check, Add and Replace methods that
 * fill a recycled instance from CreateComponent, and a Remove method. Components without data are
 * exposed as bool properties that attach or detach a pooled or shared instance. All state lives in
 * the Entity base class's component slots, so each index is read and written only through these
 * Entitas calls.
 */
using Entitas;

public sealed partial class GameEntity : Entity, IAoeCastingHitEntity, IAoeColliderTypeEntity, IAoeCollisionEntity, IAoeInfoEntity, IAoeTickEntity, IAoeTickingHitEntity, IAttackEventInfoEntity, ICombatAgentEntity, ICombatAgentListEntity, ICombatLogEntity, ICombatProxyAgentEntity, ICulledVisualsEntity, IDestroyedEntity, IDirectionEntity, IEnemyAllegianceEntity, IEnemyOwnedProxyEntity, IFadeDurationEntity, IGameEntityIdEntity, IHitTargetEntity, IIdEntity, IInactiveEntity, IInputStateCommandEntity, IIntCounterEntity, IInteractCommandEntity, IInteractCommandUpdateEntity, IManaEntity, IOnReviveCallbackEntity, IPlayerAllegianceEntity, IPlayerOwnedProxyEntity, IPositionAttachEntity, IPositionEntity, IProjectileInfoEntity, IProjectileReferenceEntity, IProxyTargetAlliesEntity, IProxyTargetEnemiesEntity, IProxyTargetSelfEntity, IShipCannonAttackConfigEntity, IShipSpecialAttackConfigEntity, ISourceEntity, ISourceTransformEntity, ISpawnerOverrideDurationEntity, ISpawnTableItemEntity, ITargetEntity, ITargetListEntity, ITargetPositionEntity, ITargetTransformEntity, ITimedBuffEntity, ITimerCallbackEntity, ITimerEntity, ITransformEntity {

    /// <summary>
    /// Stores both entity references exactly as passed, with no null check, so a null interactor or
    /// interactable is kept as null. Entitas AddComponent requires that this index is empty on the
    /// entity; use the Replace variant when the component may already be present.
    /// </summary>
    public void AddInteractableTriggeredTargetEntitiesUpdatedEvent(GameEntity newInteractableEntity, GameEntity newInteractorEntity) {
        var index = GameComponentsLookup.InteractableTriggeredTargetEntitiesUpdatedEvent;
        // CreateComponent may hand back a recycled instance from this index's pool that still
        // holds the previous owner's values, so both fields are assigned before attaching.
        var component = (InteractableTriggeredTargetEntitiesUpdatedEventComponent)CreateComponent(index, typeof(InteractableTriggeredTargetEntitiesUpdatedEventComponent));
        component.interactableEntity = newInteractableEntity;
        component.interactorEntity = newInteractorEntity;
        // Attaching triggers the entity's component-added notification, which is how Entitas
        // groups and reactive systems learn that the event occurred.
        AddComponent(index, component);
    }

    /// <summary>
    /// Same filling steps as the Add variant, but ReplaceComponent works whether or not the
    /// component is present, so it is usable for repeated updates without a has-check first.
    /// </summary>
    public void ReplaceInteractableTriggeredTargetEntitiesUpdatedEvent(GameEntity newInteractableEntity, GameEntity newInteractorEntity) {
        var index = GameComponentsLookup.InteractableTriggeredTargetEntitiesUpdatedEvent;
        var component = (InteractableTriggeredTargetEntitiesUpdatedEventComponent)CreateComponent(index, typeof(InteractableTriggeredTargetEntitiesUpdatedEventComponent));
        component.interactableEntity = newInteractableEntity;
        component.interactorEntity = newInteractorEntity;
        // When a component was already attached, Entitas returns the old instance to the pool and
        // raises a replaced notification instead of an added one.
        ReplaceComponent(index, component);
    }

    /// <summary>
    /// Entitas RemoveComponent expects the component to be present, so callers should check for it
    /// first.
    /// </summary>
    public void RemoveInteractableTriggeredTargetEntitiesUpdatedEvent() {
        RemoveComponent(GameComponentsLookup.InteractableTriggeredTargetEntitiesUpdatedEvent);
    }

    /// <summary>
    /// Flag component: presence alone carries the meaning, so the getter is just a HasComponent
    /// test on the InteractBlocked index.
    /// </summary>
    public bool isInteractBlocked {
        get { return HasComponent(GameComponentsLookup.InteractBlocked); }
        set {
            // Setting the value the flag already has does nothing, e.g. assigning true while
            // blocked raises no add notification and cannot trip Entitas's duplicate-add check.
            if (value != isInteractBlocked) {
                var index = GameComponentsLookup.InteractBlocked;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    // Prefers an instance from this index's pool; when the pool is empty (Count 0)
                    // the shared interactBlockedComponent instance is attached instead, and the
                    // setter assigns no fields on either one.
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : interactBlockedComponent;

                    AddComponent(index, component);
                } else {
                    // Detaching returns the instance to this index's pool, so the next time the
                    // flag is set it takes the pooled branch above.
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Entitas GetComponent requires the component to be present, so read interactCommand only
    /// after hasInteractCommand returns true.
    /// </summary>
    public InteractCommandComponent interactCommand { get { return (InteractCommandComponent)GetComponent(GameComponentsLookup.InteractCommand); } }
    public bool hasInteractCommand { get { return HasComponent(GameComponentsLookup.InteractCommand); } }

    /// <summary>
    /// Writes all four command fields at once; the lifetime float, processed flag, press mode and
    /// input action id are copied exactly as given, with no range checks.
    /// </summary>
    public void AddInteractCommand(float newLifetime, bool newProcessed, PressMode newPressMode, int newInputActionID) {
        var index = GameComponentsLookup.InteractCommand;
        // Every field is reassigned because a pooled instance could otherwise carry a stale
        // processed flag or lifetime from an earlier command.
        var component = (InteractCommandComponent)CreateComponent(index, typeof(InteractCommandComponent));
        component.lifetime = newLifetime;
        component.processed = newProcessed;
        component.pressMode = newPressMode;
        component.inputActionID = newInputActionID;
        AddComponent(index, component);
    }

    /// <summary>
    /// Lets a system rewrite the command in place, e.g. passing the same values with newProcessed
    /// set to true, whether or not the component is attached.
    /// </summary>
    public void ReplaceInteractCommand(float newLifetime, bool newProcessed, PressMode newPressMode, int newInputActionID) {
        var index = GameComponentsLookup.InteractCommand;
        var component = (InteractCommandComponent)CreateComponent(index, typeof(InteractCommandComponent));
        component.lifetime = newLifetime;
        component.processed = newProcessed;
        component.pressMode = newPressMode;
        component.inputActionID = newInputActionID;
        ReplaceComponent(index, component);
    }

    /// <summary>
    /// Requires an attached command, like the other Remove methods here.
    /// </summary>
    public void RemoveInteractCommand() {
        RemoveComponent(GameComponentsLookup.InteractCommand);
    }

    /// <summary>
    /// Cast accessor for the update component; it has the same precondition as the other getters
    /// and holds whatever values the last Add or Replace wrote.
    /// </summary>
    public InteractCommandUpdateComponent interactCommandUpdate { get { return (InteractCommandUpdateComponent)GetComponent(GameComponentsLookup.InteractCommandUpdate); } }
    public bool hasInteractCommandUpdate { get { return HasComponent(GameComponentsLookup.InteractCommandUpdate); } }

    /// <summary>
    /// Records a player id, a completion parameter, a held time and a validity flag; none of them
    /// is clamped or validated here, so a completion value outside any expected range is kept as
    /// given.
    /// </summary>
    public void AddInteractCommandUpdate(int newPlayerID, float newCompletionParam, float newTimeHeld, bool newIsValid) {
        var index = GameComponentsLookup.InteractCommandUpdate;
        var component = (InteractCommandUpdateComponent)CreateComponent(index, typeof(InteractCommandUpdateComponent));
        component.playerID = newPlayerID;
        component.completionParam = newCompletionParam;
        component.timeHeld = newTimeHeld;
        component.isValid = newIsValid;
        AddComponent(index, component);
    }

    /// <summary>
    /// The usual path for refreshing these values repeatedly, because ReplaceComponent does not
    /// fail when the component is already attached.
    /// </summary>
    public void ReplaceInteractCommandUpdate(int newPlayerID, float newCompletionParam, float newTimeHeld, bool newIsValid) {
        var index = GameComponentsLookup.InteractCommandUpdate;
        var component = (InteractCommandUpdateComponent)CreateComponent(index, typeof(InteractCommandUpdateComponent));
        component.playerID = newPlayerID;
        component.completionParam = newCompletionParam;
        component.timeHeld = newTimeHeld;
        component.isValid = newIsValid;
        ReplaceComponent(index, component);
    }

    public void RemoveInteractCommandUpdate() {
        RemoveComponent(GameComponentsLookup.InteractCommandUpdate);
    }

    /// <summary>
    /// Returns the live component, so its list field is the same list object the last Add or
    /// Replace received.
    /// </summary>
    public InteractLookAtComponent interactLookAt { get { return (InteractLookAtComponent)GetComponent(GameComponentsLookup.InteractLookAt); } }
    public bool hasInteractLookAt { get { return HasComponent(GameComponentsLookup.InteractLookAt); } }

    /// <summary>
    /// The potential-targets list is assigned by reference, not copied, so later changes the caller
    /// makes to that list are visible through interactLookAt.potentialTargets.
    /// </summary>
    public void AddInteractLookAt(UnityEngine.Transform newLookAtTarget, UnityEngine.Transform newSecondaryLookAtTarget, float newViewAngle, System.Collections.Generic.List<UnityEngine.Transform> newPotentialTargets) {
        var index = GameComponentsLookup.InteractLookAt;
        var component = (InteractLookAtComponent)CreateComponent(index, typeof(InteractLookAtComponent));
        component.lookAtTarget = newLookAtTarget;
        component.secondaryLookAtTarget = newSecondaryLookAtTarget;
        component.viewAngle = newViewAngle;
        // Either transform or the list may be null here; nothing in this method checks them.
        component.potentialTargets = newPotentialTargets;
        AddComponent(index, component);
    }

    /// <summary>
    /// Replacing with the same list instance keeps sharing that list; passing a new list switches
    /// the component to it.
    /// </summary>
    public void ReplaceInteractLookAt(UnityEngine.Transform newLookAtTarget, UnityEngine.Transform newSecondaryLookAtTarget, float newViewAngle, System.Collections.Generic.List<UnityEngine.Transform> newPotentialTargets) {
        var index = GameComponentsLookup.InteractLookAt;
        var component = (InteractLookAtComponent)CreateComponent(index, typeof(InteractLookAtComponent));
        component.lookAtTarget = newLookAtTarget;
        component.secondaryLookAtTarget = newSecondaryLookAtTarget;
        component.viewAngle = newViewAngle;
        component.potentialTargets = newPotentialTargets;
        ReplaceComponent(index, component);
    }

    public void RemoveInteractLookAt() {
        RemoveComponent(GameComponentsLookup.InteractLookAt);
    }

    public InventoryCommandComponent inventoryCommand { get { return (InventoryCommandComponent)GetComponent(GameComponentsLookup.InventoryCommand); } }
    public bool hasInventoryCommand { get { return HasComponent(GameComponentsLookup.InventoryCommand); } }

    /// <summary>
    /// Stores the command value as given; the type of InventoryCommand decides whether later
    /// changes to it are seen through this component.
    /// </summary>
    public void AddInventoryCommand(InventoryCommand newValue) {
        var index = GameComponentsLookup.InventoryCommand;
        var component = (InventoryCommandComponent)CreateComponent(index, typeof(InventoryCommandComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceInventoryCommand(InventoryCommand newValue) {
        var index = GameComponentsLookup.InventoryCommand;
        var component = (InventoryCommandComponent)CreateComponent(index, typeof(InventoryCommandComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveInventoryCommand() {
        RemoveComponent(GameComponentsLookup.InventoryCommand);
    }

    public InventoryLevelComponent inventoryLevel { get { return (InventoryLevelComponent)GetComponent(GameComponentsLookup.InventoryLevel); } }
    public bool hasInventoryLevel { get { return HasComponent(GameComponentsLookup.InventoryLevel); } }

    /// <summary>
    /// Holds a single int taken as given; negative or zero levels are not rejected here.
    /// </summary>
    public void AddInventoryLevel(int newValue) {
        var index = GameComponentsLookup.InventoryLevel;
        var component = (InventoryLevelComponent)CreateComponent(index, typeof(InventoryLevelComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceInventoryLevel(int newValue) {
        var index = GameComponentsLookup.InventoryLevel;
        var component = (InventoryLevelComponent)CreateComponent(index, typeof(InventoryLevelComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveInventoryLevel() {
        RemoveComponent(GameComponentsLookup.InventoryLevel);
    }

    public InventorySpellInfoComponent inventorySpellInfo { get { return (InventorySpellInfoComponent)GetComponent(GameComponentsLookup.InventorySpellInfo); } }
    public bool hasInventorySpellInfo { get { return HasComponent(GameComponentsLookup.InventorySpellInfo); } }

    /// <summary>
    /// Keeps a reference to the spell config that was passed in, so edits made to that config
    /// object later are seen through inventorySpellInfo.
    /// </summary>
    public void AddInventorySpellInfo(SpellConfigBase newSpellConfig) {
        var index = GameComponentsLookup.InventorySpellInfo;
        var component = (InventorySpellInfoComponent)CreateComponent(index, typeof(InventorySpellInfoComponent));
        component.spellConfig = newSpellConfig;
        AddComponent(index, component);
    }

    public void ReplaceInventorySpellInfo(SpellConfigBase newSpellConfig) {
        var index = GameComponentsLookup.InventorySpellInfo;
        var component = (InventorySpellInfoComponent)CreateComponent(index, typeof(InventorySpellInfoComponent));
        component.spellConfig = newSpellConfig;
        ReplaceComponent(index, component);
    }

    public void RemoveInventorySpellInfo() {
        RemoveComponent(GameComponentsLookup.InventorySpellInfo);
    }

    /// <summary>
    /// Same toggle pattern as isInteractBlocked, on the Invincible index with invincibleComponent
    /// as the fallback instance.
    /// </summary>
    public bool isInvincible {
        get { return HasComponent(GameComponentsLookup.Invincible); }
        set {
            // The change guard keeps repeated assignments idempotent: setting false on an entity
            // without the component skips RemoveComponent entirely.
            if (value != isInvincible) {
                var index = GameComponentsLookup.Invincible;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : invincibleComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Getter for the wall component; it holds a GameObject reference, and destroying that object
    /// in Unity does not remove this component.
    /// </summary>
    public InvisibleWallComponent invisibleWall { get { return (InvisibleWallComponent)GetComponent(GameComponentsLookup.InvisibleWall); } }
    public bool hasInvisibleWall { get { return HasComponent(GameComponentsLookup.InvisibleWall); } }

    /// <summary>
    /// The GameObject is stored as given, and a null value is accepted.
    /// </summary>
    public void AddInvisibleWall(UnityEngine.GameObject newValue) {
        var index = GameComponentsLookup.InvisibleWall;
        var component = (InvisibleWallComponent)CreateComponent(index, typeof(InvisibleWallComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceInvisibleWall(UnityEngine.GameObject newValue) {
        var index = GameComponentsLookup.InvisibleWall;
        var component = (InvisibleWallComponent)CreateComponent(index, typeof(InvisibleWallComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveInvisibleWall() {
        RemoveComponent(GameComponentsLookup.InvisibleWall);
    }

    /// <summary>
    /// Flag on the Invulnerable index, which is separate from Invincible; the two are stored and
    /// toggled independently, so an entity can have both, either or neither.
    /// </summary>
    public bool isInvulnerable {
        get { return HasComponent(GameComponentsLookup.Invulnerable); }
        set {
            if (value != isInvulnerable) {
                var index = GameComponentsLookup.Invulnerable;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : invulnerableComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Index and type names use a lowercase prefix, so the members read hasinWall, AddinWall and so
    /// on; callers must match that casing.
    /// </summary>
    public inWallComponent inWall { get { return (inWallComponent)GetComponent(GameComponentsLookup.inWall); } }
    public bool hasinWall { get { return HasComponent(GameComponentsLookup.inWall); } }

    /// <summary>
    /// Stores the transform array by reference; changing an element in the caller's array also
    /// changes what inWall.transform reports.
    /// </summary>
    public void AddinWall(UnityEngine.Transform[] newTransform) {
        var index = GameComponentsLookup.inWall;
        var component = (inWallComponent)CreateComponent(index, typeof(inWallComponent));
        component.transform = newTransform;
        AddComponent(index, component);
    }

    public void ReplaceinWall(UnityEngine.Transform[] newTransform) {
        var index = GameComponentsLookup.inWall;
        var component = (inWallComponent)CreateComponent(index, typeof(inWallComponent));
        component.transform = newTransform;
        ReplaceComponent(index, component);
    }

    public void RemoveinWall() {
        RemoveComponent(GameComponentsLookup.inWall);
    }

    /// <summary>
    /// Flag on the inWater index, toggled through the same pool-or-shared-instance logic, with
    /// inWaterComponent as the fallback.
    /// </summary>
    public bool isinWater {
        get { return HasComponent(GameComponentsLookup.inWater); }
        set {
            if (value != isinWater) {
                var index = GameComponentsLookup.inWater;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : inWaterComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Flag on the JustSpawned index; as with every flag here, setting false when it is already
    /// absent does nothing.
    /// </summary>
    public bool isJustSpawned {
        get { return HasComponent(GameComponentsLookup.JustSpawned); }
        set {
            if (value != isJustSpawned) {
                var index = GameComponentsLookup.JustSpawned;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : justSpawnedComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Flag on the Killed index; setting it true attaches the component and so raises Entitas's
    /// component-added notification.
    /// </summary>
    public bool isKilled {
        get { return HasComponent(GameComponentsLookup.Killed); }
        set {
            if (value != isKilled) {
                var index = GameComponentsLookup.Killed;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : killedComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Getter for the component holding the list of killed listeners; the list object it returns is
    /// the one the helper methods below mutate in place.
    /// </summary>
    public KilledListenerComponent killedListener { get { return (KilledListenerComponent)GetComponent(GameComponentsLookup.KilledListener); } }
    public bool hasKilledListener { get { return HasComponent(GameComponentsLookup.KilledListener); } }

    /// <summary>
    /// Attaches a caller-supplied list as is, including an empty list or one with duplicates; the
    /// single-listener helpers below build on this list.
    /// </summary>
    public void AddKilledListener(System.Collections.Generic.List<IKilledListener> newValue) {
        var index = GameComponentsLookup.KilledListener;
        var component = (KilledListenerComponent)CreateComponent(index, typeof(KilledListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceKilledListener(System.Collections.Generic.List<IKilledListener> newValue) {
        var index = GameComponentsLookup.KilledListener;
        var component = (KilledListenerComponent)CreateComponent(index, typeof(KilledListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveKilledListener() {
        RemoveComponent(GameComponentsLookup.KilledListener);
    }

    /// <summary>
    /// Appends one listener and reattaches. For example, with no component present a new list [A]
    /// is created and attached; with [A] already present the same list becomes [A, B]. List.Add
    /// does not check for duplicates, so adding A twice gives [A, A].
    /// </summary>
    public void AddKilledListener(IKilledListener value) {
        // Reuses the existing list when present, so the component after the replace refers to the
        // same list object that was already stored.
        var list = hasKilledListener ? killedListener.value : new System.Collections.Generic.List<IKilledListener>();
        list.Add(value);
        // Going through Replace, even though the list was already mutated, is what raises a
        // replaced notification so that observers see the listener change.
        ReplaceKilledListener(list);
    }

    /// <summary>
    /// Removes one listener. By default the component itself goes away once its list is empty;
    /// passing false keeps an attached empty list.
    /// </summary>
    public void RemoveKilledListener(IKilledListener value, bool removeComponentWhenEmpty = true) {
        // Reads killedListener without a has-check, so the component must already be attached when
        // this is called.
        var list = killedListener.value;
        // List.Remove deletes only the first matching entry, so [A, A] becomes [A]. A listener
        // that is not in the list leaves it unchanged, and the replace below still runs.
        list.Remove(value);
        // Worked case: [A, B] minus B leaves Count 1 and is replaced; [A] minus A leaves Count 0
        // and, with the default argument, removes the whole component. With false, the empty list
        // stays attached.
        if (removeComponentWhenEmpty && list.Count == 0) {
            RemoveKilledListener();
        } else {
            ReplaceKilledListener(list);
        }
    }

    /// <summary>
    /// Holds a float multiplier taken as given; zero or negative values are not filtered here.
    /// </summary>
    public KnockbackMultiplierComponent knockbackMultiplier { get { return (KnockbackMultiplierComponent)GetComponent(GameComponentsLookup.KnockbackMultiplier); } }
    public bool hasKnockbackMultiplier { get { return HasComponent(GameComponentsLookup.KnockbackMultiplier); } }

    public void AddKnockbackMultiplier(float newMultiplier) {
        var index = GameComponentsLookup.KnockbackMultiplier;
        var component = (KnockbackMultiplierComponent)CreateComponent(index, typeof(KnockbackMultiplierComponent));
        component.multiplier = newMultiplier;
        AddComponent(index, component);
    }

    public void ReplaceKnockbackMultiplier(float newMultiplier) {
        var index = GameComponentsLookup.KnockbackMultiplier;
        var component = (KnockbackMultiplierComponent)CreateComponent(index, typeof(KnockbackMultiplierComponent));
        component.multiplier = newMultiplier;
        ReplaceComponent(index, component);
    }

    public void RemoveKnockbackMultiplier() {
        RemoveComponent(GameComponentsLookup.KnockbackMultiplier);
    }

    /// <summary>
    /// Flag on the LastBoss index; the getter only tests presence, so no data comes with it.
    /// </summary>
    public bool isLastBoss {
        get { return HasComponent(GameComponentsLookup.LastBoss); }
        set {
            if (value != isLastBoss) {
                var index = GameComponentsLookup.LastBoss;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : lastBossComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Stores one float duration exactly as given.
    /// </summary>
    public LastSeenDurationComponent lastSeenDuration { get { return (LastSeenDurationComponent)GetComponent(GameComponentsLookup.LastSeenDuration); } }
    public bool hasLastSeenDuration { get { return HasComponent(GameComponentsLookup.LastSeenDuration); } }

    public void AddLastSeenDuration(float newValue) {
        var index = GameComponentsLookup.LastSeenDuration;
        var component = (LastSeenDurationComponent)CreateComponent(index, typeof(LastSeenDurationComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceLastSeenDuration(float newValue) {
        var index = GameComponentsLookup.LastSeenDuration;
        var component = (LastSeenDurationComponent)CreateComponent(index, typeof(LastSeenDurationComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveLastSeenDuration() {
        RemoveComponent(GameComponentsLookup.LastSeenDuration);
    }

    /// <summary>
    /// Holds one int wave number; this component does not compare against a previous value, so
    /// replacing with a smaller number is accepted.
    /// </summary>
    public LatestInfinityTowerClearedWaveComponent latestInfinityTowerClearedWave { get { return (LatestInfinityTowerClearedWaveComponent)GetComponent(GameComponentsLookup.LatestInfinityTowerClearedWave); } }
    public bool hasLatestInfinityTowerClearedWave { get { return HasComponent(GameComponentsLookup.LatestInfinityTowerClearedWave); } }

    public void AddLatestInfinityTowerClearedWave(int newValue) {
        var index = GameComponentsLookup.LatestInfinityTowerClearedWave;
        var component = (LatestInfinityTowerClearedWaveComponent)CreateComponent(index, typeof(LatestInfinityTowerClearedWaveComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceLatestInfinityTowerClearedWave(int newValue) {
        var index = GameComponentsLookup.LatestInfinityTowerClearedWave;
        var component = (LatestInfinityTowerClearedWaveComponent)CreateComponent(index, typeof(LatestInfinityTowerClearedWaveComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveLatestInfinityTowerClearedWave() {
        RemoveComponent(GameComponentsLookup.LatestInfinityTowerClearedWave);
    }

    /// <summary>
    /// Getter for the lifetime pair; it returns the live instance, so reading value and elapsed
    /// gives whatever the most recent Add or Replace set.
    /// </summary>
    public LifetimeComponent lifetime { get { return (LifetimeComponent)GetComponent(GameComponentsLookup.Lifetime); } }
    public bool hasLifetime { get { return HasComponent(GameComponentsLookup.Lifetime); } }

    /// <summary>
    /// Both the total and the elapsed amount are set by the caller; nothing here requires elapsed
    /// to be below value or non-negative.
    /// </summary>
    public void AddLifetime(float newValue, float newElapsed) {
        var index = GameComponentsLookup.Lifetime;
        var component = (LifetimeComponent)CreateComponent(index, typeof(LifetimeComponent));
        component.value = newValue;
        component.elapsed = newElapsed;
        AddComponent(index, component);
    }

    /// <summary>
    /// Rewriting the pair through Replace raises a replaced notification on each call, so advancing
    /// elapsed this way is visible to reactive observers.
    /// </summary>
    public void ReplaceLifetime(float newValue, float newElapsed) {
        var index = GameComponentsLookup.Lifetime;
        var component = (LifetimeComponent)CreateComponent(index, typeof(LifetimeComponent));
        component.value = newValue;
        component.elapsed = newElapsed;
        ReplaceComponent(index, component);
    }

    public void RemoveLifetime() {
        RemoveComponent(GameComponentsLookup.Lifetime);
    }

    /// <summary>
    /// Holds a GameObject plus two flicker timing floats, all readable through this getter once the
    /// component is present.
    /// </summary>
    public LifetimeTargetComponent lifetimeTarget { get { return (LifetimeTargetComponent)GetComponent(GameComponentsLookup.LifetimeTarget); } }
    public bool hasLifetimeTarget { get { return HasComponent(GameComponentsLookup.LifetimeTarget); } }

    /// <summary>
    /// The flicker floats are stored unchecked; a zero or negative interval is accepted as given.
    /// </summary>
    public void AddLifetimeTarget(UnityEngine.GameObject newValue, float newFlickerElapsed, float newFlickerInterval) {
        var index = GameComponentsLookup.LifetimeTarget;
        var component = (LifetimeTargetComponent)CreateComponent(index, typeof(LifetimeTargetComponent));
        component.value = newValue;
        component.flickerElapsed = newFlickerElapsed;
        component.flickerInterval = newFlickerInterval;
        AddComponent(index, component);
    }

    public void ReplaceLifetimeTarget(UnityEngine.GameObject newValue, float newFlickerElapsed, float newFlickerInterval) {
        var index = GameComponentsLookup.LifetimeTarget;
        var component = (LifetimeTargetComponent)CreateComponent(index, typeof(LifetimeTargetComponent));
        component.value = newValue;
        component.flickerElapsed = newFlickerElapsed;
        component.flickerInterval = newFlickerInterval;
        ReplaceComponent(index, component);
    }

    public void RemoveLifetimeTarget() {
        RemoveComponent(GameComponentsLookup.LifetimeTarget);
    }

    public LocationDataComponent locationData { get { return (LocationDataComponent)GetComponent(GameComponentsLookup.LocationData); } }
    public bool hasLocationData { get { return HasComponent(GameComponentsLookup.LocationData); } }

    /// <summary>
    /// Pairs a Vector3, which is a struct and so is copied into the component, with a LocationData
    /// value whose copy behaviour depends on its own type.
    /// </summary>
    public void AddLocationData(UnityEngine.Vector3 newLocation, LocationData newLocationData) {
        var index = GameComponentsLookup.LocationData;
        var component = (LocationDataComponent)CreateComponent(index, typeof(LocationDataComponent));
        component.location = newLocation;
        component.locationData = newLocationData;
        AddComponent(index, component);
    }

    public void ReplaceLocationData(UnityEngine.Vector3 newLocation, LocationData newLocationData) {
        var index = GameComponentsLookup.LocationData;
        var component = (LocationDataComponent)CreateComponent(index, typeof(LocationDataComponent));
        component.location = newLocation;
        component.locationData = newLocationData;
        ReplaceComponent(index, component);
    }

    public void RemoveLocationData() {
        RemoveComponent(GameComponentsLookup.LocationData);
    }

    /// <summary>
    /// Flag on the LootDropEvent index; because the setter ignores unchanged values, setting it
    /// true twice attaches it only once.
    /// </summary>
    public bool isLootDropEvent {
        get { return HasComponent(GameComponentsLookup.LootDropEvent); }
        set {
            if (value != isLootDropEvent) {
                var index = GameComponentsLookup.LootDropEvent;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : lootDropEventComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Holds one int level taken as given.
    /// </summary>
    public LootDropLevelComponent lootDropLevel { get { return (LootDropLevelComponent)GetComponent(GameComponentsLookup.LootDropLevel); } }
    public bool hasLootDropLevel { get { return HasComponent(GameComponentsLookup.LootDropLevel); } }

    public void AddLootDropLevel(int newValue) {
        var index = GameComponentsLookup.LootDropLevel;
        var component = (LootDropLevelComponent)CreateComponent(index, typeof(LootDropLevelComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceLootDropLevel(int newValue) {
        var index = GameComponentsLookup.LootDropLevel;
        var component = (LootDropLevelComponent)CreateComponent(index, typeof(LootDropLevelComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveLootDropLevel() {
        RemoveComponent(GameComponentsLookup.LootDropLevel);
    }

    public LootMagnetComponent lootMagnet { get { return (LootMagnetComponent)GetComponent(GameComponentsLookup.LootMagnet); } }
    public bool hasLootMagnet { get { return HasComponent(GameComponentsLookup.LootMagnet); } }

    /// <summary>
    /// Stores a collider reference; the component keeps that reference whether or not the collider
    /// is still enabled in Unity.
    /// </summary>
    public void AddLootMagnet(UnityEngine.Collider newValue) {
        var index = GameComponentsLookup.LootMagnet;
        var component = (LootMagnetComponent)CreateComponent(index, typeof(LootMagnetComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceLootMagnet(UnityEngine.Collider newValue) {
        var index = GameComponentsLookup.LootMagnet;
        var component = (LootMagnetComponent)CreateComponent(index, typeof(LootMagnetComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveLootMagnet() {
        RemoveComponent(GameComponentsLookup.LootMagnet);
    }

    public LootMultiplierComponent lootMultiplier { get { return (LootMultiplierComponent)GetComponent(GameComponentsLookup.LootMultiplier); } }
    public bool hasLootMultiplier { get { return HasComponent(GameComponentsLookup.LootMultiplier); } }

    /// <summary>
    /// The quantity multiplier is an int and the value multiplier is a float; each is copied as
    /// given, with no minimum applied.
    /// </summary>
    public void AddLootMultiplier(int newQuantityMultiplier, float newValueMultiplier) {
        var index = GameComponentsLookup.LootMultiplier;
        var component = (LootMultiplierComponent)CreateComponent(index, typeof(LootMultiplierComponent));
        component.quantityMultiplier = newQuantityMultiplier;
        component.valueMultiplier = newValueMultiplier;
        AddComponent(index, component);
    }

    public void ReplaceLootMultiplier(int newQuantityMultiplier, float newValueMultiplier) {
        var index = GameComponentsLookup.LootMultiplier;
        var component = (LootMultiplierComponent)CreateComponent(index, typeof(LootMultiplierComponent));
        component.quantityMultiplier = newQuantityMultiplier;
        component.valueMultiplier = newValueMultiplier;
        ReplaceComponent(index, component);
    }

    public void RemoveLootMultiplier() {
        RemoveComponent(GameComponentsLookup.LootMultiplier);
    }

    public LootTableComponent lootTable { get { return (LootTableComponent)GetComponent(GameComponentsLookup.LootTable); } }
    public bool hasLootTable { get { return HasComponent(GameComponentsLookup.LootTable); } }

    /// <summary>
    /// Stores the loot table as given; a null table is accepted.
    /// </summary>
    public void AddLootTable(LootTable newValue) {
        var index = GameComponentsLookup.LootTable;
        var component = (LootTableComponent)CreateComponent(index, typeof(LootTableComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceLootTable(LootTable newValue) {
        var index = GameComponentsLookup.LootTable;
        var component = (LootTableComponent)CreateComponent(index, typeof(LootTableComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveLootTable() {
        RemoveComponent(GameComponentsLookup.LootTable);
    }

    public LootTimerComponent lootTimer { get { return (LootTimerComponent)GetComponent(GameComponentsLookup.LootTimer); } }
    public bool hasLootTimer { get { return HasComponent(GameComponentsLookup.LootTimer); } }

    /// <summary>
    /// Tracks an index plus elapsed and goal floats together, so a single Replace updates all three
    /// consistently instead of one field at a time.
    /// </summary>
    public void AddLootTimer(int newCurrIndex, float newElapsed, float newGoal) {
        var index = GameComponentsLookup.LootTimer;
        var component = (LootTimerComponent)CreateComponent(index, typeof(LootTimerComponent));
        component.currIndex = newCurrIndex;
        component.elapsed = newElapsed;
        component.goal = newGoal;
        AddComponent(index, component);
    }

    /// <summary>
    /// Every call rewrites all three fields, so pass the current index along when only the elapsed
    /// time changes.
    /// </summary>
    public void ReplaceLootTimer(int newCurrIndex, float newElapsed, float newGoal) {
        var index = GameComponentsLookup.LootTimer;
        var component = (LootTimerComponent)CreateComponent(index, typeof(LootTimerComponent));
        component.currIndex = newCurrIndex;
        component.elapsed = newElapsed;
        component.goal = newGoal;
        ReplaceComponent(index, component);
    }

    public void RemoveLootTimer() {
        RemoveComponent(GameComponentsLookup.LootTimer);
    }

    public MagicMirrorEquippedItemsComponent magicMirrorEquippedItems { get { return (MagicMirrorEquippedItemsComponent)GetComponent(GameComponentsLookup.MagicMirrorEquippedItems); } }
    public bool hasMagicMirrorEquippedItems { get { return HasComponent(GameComponentsLookup.MagicMirrorEquippedItems); } }

    /// <summary>
    /// Stores the equipped-items value exactly as given, with no validation.
    /// </summary>
    public void AddMagicMirrorEquippedItems(MagicMirrorEquippedItems newValue) {
        var index = GameComponentsLookup.MagicMirrorEquippedItems;
        var component = (MagicMirrorEquippedItemsComponent)CreateComponent(index, typeof(MagicMirrorEquippedItemsComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceMagicMirrorEquippedItems(MagicMirrorEquippedItems newValue) {
        var index = GameComponentsLookup.MagicMirrorEquippedItems;
        var component = (MagicMirrorEquippedItemsComponent)CreateComponent(index, typeof(MagicMirrorEquippedItemsComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveMagicMirrorEquippedItems() {
        RemoveComponent(GameComponentsLookup.MagicMirrorEquippedItems);
    }

    public MagicStatComponent magicStat { get { return (MagicStatComponent)GetComponent(GameComponentsLookup.MagicStat); } }
    public bool hasMagicStat { get { return HasComponent(GameComponentsLookup.MagicStat); } }

    /// <summary>
    /// Stores the stat object that was passed in; whether later changes to it show up here depends
    /// on the Gardaro.IntStat type.
    /// </summary>
    public void AddMagicStat(Gardaro.IntStat newStat) {
        var index = GameComponentsLookup.MagicStat;
        var component = (MagicStatComponent)CreateComponent(index, typeof(MagicStatComponent));
        component.stat = newStat;
        AddComponent(index, component);
    }

    public void ReplaceMagicStat(Gardaro.IntStat newStat) {
        var index = GameComponentsLookup.MagicStat;
        var component = (MagicStatComponent)CreateComponent(index, typeof(MagicStatComponent));
        component.stat = newStat;
        ReplaceComponent(index, component);
    }

    public void RemoveMagicStat() {
        RemoveComponent(GameComponentsLookup.MagicStat);
    }

    /// <summary>
    /// Getter for the main sprite component; like every getter here it requires the component to be
    /// present, so check hasMainSprite first.
    /// </summary>
    public MainSpriteComponent mainSprite { get { return (MainSpriteComponent)GetComponent(GameComponentsLookup.MainSprite); } }
    /// <summary>
    /// Presence test only; it reads no field of the component.
    /// </summary>
    public bool hasMainSprite { get { return HasComponent(GameComponentsLookup.MainSprite); } }
}

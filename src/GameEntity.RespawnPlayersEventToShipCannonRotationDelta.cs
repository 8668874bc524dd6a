/*
 * Gives GameEntity typed access to a run of components that the Entitas base entity stores in an
 * array indexed by the constants in GameComponentsLookup. Each data component gets a getter that
 * casts GetComponent, a has-check, and Add, Replace and Remove methods: Add and Replace take an
 * instance from the index's pool through CreateComponent, fill every field from the arguments, and
 * pass it to the base entity. Flag components carry no data and appear as bool properties that add
 * or remove a component instance. Callers should check the has-property before reading a getter,
 * call Add only while the component is absent and Remove only while it is present; Replace works
 * in either state. All shared state lives in the entity's component array and in the per-index
 * pools returned by GetComponentPool.
 */
using System.Collections.Generic;

public sealed partial class GameEntity : Entitas.Entity, IAoeCastingHitEntity, IAoeColliderTypeEntity, IAoeCollisionEntity, IAoeInfoEntity, IAoeTickEntity, IAoeTickingHitEntity, IAttackEventInfoEntity, ICombatAgentEntity, ICombatAgentListEntity, ICombatLogEntity, ICombatProxyAgentEntity, ICulledVisualsEntity, IDestroyedEntity, IDirectionEntity, IEnemyAllegianceEntity, IEnemyOwnedProxyEntity, IFadeDurationEntity, IGameEntityIdEntity, IHitTargetEntity, IIdEntity, IInactiveEntity, IInputStateCommandEntity, IIntCounterEntity, IInteractCommandEntity, IInteractCommandUpdateEntity, IManaEntity, IOnReviveCallbackEntity, IPlayerAllegianceEntity, IPlayerOwnedProxyEntity, IPositionAttachEntity, IPositionEntity, IProjectileInfoEntity, IProjectileReferenceEntity, IProxyTargetAlliesEntity, IProxyTargetEnemiesEntity, IProxyTargetSelfEntity, IShipCannonAttackConfigEntity, IShipSpecialAttackConfigEntity, ISourceEntity, ISourceTransformEntity, ISpawnerOverrideDurationEntity, ISpawnTableItemEntity, ITargetEntity, ITargetListEntity, ITargetPositionEntity, ITargetTransformEntity, ITimedBuffEntity, ITimerCallbackEntity, ITimerEntity, ITransformEntity {

    /// <summary>
    /// Flag property: true means the RespawnPlayersEvent index holds a component, and assigning it
    /// adds or removes that component instead of storing a separate bool.
    /// </summary>
    public bool isRespawnPlayersEvent {
        get { return HasComponent(GameComponentsLookup.RespawnPlayersEvent); }
        set {
            // The equality guard turns repeated assignments into no-ops, so Entitas never sees an
            // AddComponent for an index that is already filled or a RemoveComponent for an empty
            // one, both of which it would reject with an exception.
            if (value != isRespawnPlayersEvent) {
                var index = GameComponentsLookup.RespawnPlayersEvent;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    // Reuses a pooled instance when one exists and otherwise falls back to the
                    // instance held in respawnPlayersEventComponent. With three instances pooled,
                    // Pop leaves two; with none pooled, the field's instance is added. The flag
                    // carries no data, so any instance works.
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : respawnPlayersEventComponent;

                    // Adding the component raises the entity's component-added notification, which
                    // Entitas groups and collectors use to react to the flag turning on.
                    AddComponent(index, component);
                } else {
                    // In Entitas, removing a component pushes the instance back onto this index's
                    // pool, which is where the Pop above later finds it.
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Casts whatever is stored at the RestTriggeredEvent index; Entitas throws when the index is
    /// empty, so check hasRestTriggeredEvent before reading.
    /// </summary>
    public RestTriggeredEventComponent restTriggeredEvent { get { return (RestTriggeredEventComponent)GetComponent(GameComponentsLookup.RestTriggeredEvent); } }

    public bool hasRestTriggeredEvent { get { return HasComponent(GameComponentsLookup.RestTriggeredEvent); } }

    /// <summary>
    /// Both entity references are stored as given, with no null check, so the component can point
    /// at entities that are destroyed later.
    /// </summary>
    public void AddRestTriggeredEvent(GameEntity newTriggerSource, GameEntity newRestPortal) {
        var index = GameComponentsLookup.RestTriggeredEvent;
        // CreateComponent pops a recycled instance if the pool has one, so every field has to be
        // written here; any field left unassigned would keep the value from the instance's earlier
        // use.
        var component = (RestTriggeredEventComponent)CreateComponent(index, typeof(RestTriggeredEventComponent));
        component.TriggerSource = newTriggerSource;
        component.RestPortal = newRestPortal;
        // Throws in Entitas if the entity already has this component; use
        // ReplaceRestTriggeredEvent when it may already be present.
        AddComponent(index, component);
    }

    /// <summary>
    /// Builds a fresh instance instead of editing the current one, so the old instance goes back to
    /// the pool and observers receive a replaced notification carrying both the previous and the
    /// new component.
    /// </summary>
    public void ReplaceRestTriggeredEvent(GameEntity newTriggerSource, GameEntity newRestPortal) {
        var index = GameComponentsLookup.RestTriggeredEvent;
        var component = (RestTriggeredEventComponent)CreateComponent(index, typeof(RestTriggeredEventComponent));
        component.TriggerSource = newTriggerSource;
        component.RestPortal = newRestPortal;
        // If the index is empty, ReplaceComponent behaves as an add, so this method is the one to
        // use when presence is unknown.
        ReplaceComponent(index, component);
    }

    /// <summary>
    /// Throws in Entitas if the component is absent; the removed instance is returned to its pool
    /// for reuse.
    /// </summary>
    public void RemoveRestTriggeredEvent() {
        RemoveComponent(GameComponentsLookup.RestTriggeredEvent);
    }

    /// <summary>
    /// Same add-or-remove pattern as isRespawnPlayersEvent; the fallback instance comes from
    /// revivableComponent when the Revivable pool is empty.
    /// </summary>
    public bool isRevivable {
        get { return HasComponent(GameComponentsLookup.Revivable); }
        set {
            if (value != isRevivable) {
                var index = GameComponentsLookup.Revivable;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : revivableComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Exposes the six stored values of the ReviveBeacon component; like the other getters it
    /// throws when hasReviveBeacon is false.
    /// </summary>
    public ReviveBeaconComponent reviveBeacon { get { return (ReviveBeaconComponent)GetComponent(GameComponentsLookup.ReviveBeacon); } }

    public bool hasReviveBeacon { get { return HasComponent(GameComponentsLookup.ReviveBeacon); } }

    /// <summary>
    /// Stores the two progress floats, the timer and both bools exactly as passed; nothing here
    /// checks that current progress stays between zero and the maximum or that the two bools agree.
    /// </summary>
    public void AddReviveBeacon(GameEntity newRevivableEntity, float newCurrentReviveProgress, float newMaxReviveProgress, float newIntervalTimer, bool newDecaying, bool newReviving) {
        var index = GameComponentsLookup.ReviveBeacon;
        var component = (ReviveBeaconComponent)CreateComponent(index, typeof(ReviveBeaconComponent));
        component.revivableEntity = newRevivableEntity;
        component.currentReviveProgress = newCurrentReviveProgress;
        component.maxReviveProgress = newMaxReviveProgress;
        component.intervalTimer = newIntervalTimer;
        component.decaying = newDecaying;
        component.reviving = newReviving;
        // Entity creation order matters: the entity passed as newRevivableEntity has to exist
        // before this call, since only a reference to it is stored.
        AddComponent(index, component);
    }

    /// <summary>
    /// Every field is rewritten, so changing one value, for example raising currentReviveProgress
    /// from 2 to 3 with a maximum of 10, means reading the other five from reviveBeacon and passing
    /// them back unchanged.
    /// </summary>
    public void ReplaceReviveBeacon(GameEntity newRevivableEntity, float newCurrentReviveProgress, float newMaxReviveProgress, float newIntervalTimer, bool newDecaying, bool newReviving) {
        var index = GameComponentsLookup.ReviveBeacon;
        var component = (ReviveBeaconComponent)CreateComponent(index, typeof(ReviveBeaconComponent));
        component.revivableEntity = newRevivableEntity;
        component.currentReviveProgress = newCurrentReviveProgress;
        component.maxReviveProgress = newMaxReviveProgress;
        component.intervalTimer = newIntervalTimer;
        component.decaying = newDecaying;
        component.reviving = newReviving;
        ReplaceComponent(index, component);
    }

    public void RemoveReviveBeacon() {
        RemoveComponent(GameComponentsLookup.ReviveBeacon);
    }

    /// <summary>
    /// Holds one entity reference under the name value; the getter throws when
    /// hasReviveBeaconReference is false.
    /// </summary>
    public ReviveBeaconReferenceComponent reviveBeaconReference { get { return (ReviveBeaconReferenceComponent)GetComponent(GameComponentsLookup.ReviveBeaconReference); } }

    public bool hasReviveBeaconReference { get { return HasComponent(GameComponentsLookup.ReviveBeaconReference); } }

    /// <summary>
    /// Stores the reference only; nothing links it back to a ReviveBeacon component on the
    /// referenced entity, so both sides have to be kept in step by their callers.
    /// </summary>
    public void AddReviveBeaconReference(GameEntity newValue) {
        var index = GameComponentsLookup.ReviveBeaconReference;
        var component = (ReviveBeaconReferenceComponent)CreateComponent(index, typeof(ReviveBeaconReferenceComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceReviveBeaconReference(GameEntity newValue) {
        var index = GameComponentsLookup.ReviveBeaconReference;
        var component = (ReviveBeaconReferenceComponent)CreateComponent(index, typeof(ReviveBeaconReferenceComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveReviveBeaconReference() {
        RemoveComponent(GameComponentsLookup.ReviveBeaconReference);
    }

    /// <summary>
    /// Reads the event's target entity and its processed flag; check hasReviveEvent first.
    /// </summary>
    public ReviveEventComponent reviveEvent { get { return (ReviveEventComponent)GetComponent(GameComponentsLookup.ReviveEvent); } }

    public bool hasReviveEvent { get { return HasComponent(GameComponentsLookup.ReviveEvent); } }

    /// <summary>
    /// The processed flag is stored as given, so callers decide whether the event starts out
    /// already handled.
    /// </summary>
    public void AddReviveEvent(GameEntity newEntity, bool newProcessed) {
        var index = GameComponentsLookup.ReviveEvent;
        var component = (ReviveEventComponent)CreateComponent(index, typeof(ReviveEventComponent));
        component.entity = newEntity;
        component.processed = newProcessed;
        AddComponent(index, component);
    }

    /// <summary>
    /// Replacing with a new processed value is the way to mark the event handled while keeping it
    /// attached, and it raises a replaced notification instead of a removal.
    /// </summary>
    public void ReplaceReviveEvent(GameEntity newEntity, bool newProcessed) {
        var index = GameComponentsLookup.ReviveEvent;
        var component = (ReviveEventComponent)CreateComponent(index, typeof(ReviveEventComponent));
        component.entity = newEntity;
        component.processed = newProcessed;
        ReplaceComponent(index, component);
    }

    public void RemoveReviveEvent() {
        RemoveComponent(GameComponentsLookup.ReviveEvent);
    }

    /// <summary>
    /// Wraps a UnityEngine.Rigidbody reference; the getter returns the component, and the physics
    /// body is its value field.
    /// </summary>
    public RigidbodyComponent rigidbody { get { return (RigidbodyComponent)GetComponent(GameComponentsLookup.Rigidbody); } }

    public bool hasRigidbody { get { return HasComponent(GameComponentsLookup.Rigidbody); } }

    /// <summary>
    /// Only the reference is stored; the Rigidbody stays owned by its GameObject, and destroying
    /// that object leaves value pointing at a destroyed Unity object.
    /// </summary>
    public void AddRigidbody(UnityEngine.Rigidbody newValue) {
        var index = GameComponentsLookup.Rigidbody;
        var component = (RigidbodyComponent)CreateComponent(index, typeof(RigidbodyComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceRigidbody(UnityEngine.Rigidbody newValue) {
        var index = GameComponentsLookup.Rigidbody;
        var component = (RigidbodyComponent)CreateComponent(index, typeof(RigidbodyComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveRigidbody() {
        RemoveComponent(GameComponentsLookup.Rigidbody);
    }

    /// <summary>
    /// Flag property for RollBlocked, falling back to rollBlockedComponent when the pool is empty;
    /// setting false on an entity without the flag does nothing.
    /// </summary>
    public bool isRollBlocked {
        get { return HasComponent(GameComponentsLookup.RollBlocked); }
        set {
            if (value != isRollBlocked) {
                var index = GameComponentsLookup.RollBlocked;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : rollBlockedComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Exposes direction, elapsed, lifetime and processed for the current RollCommand; check
    /// hasRollCommand first.
    /// </summary>
    public RollCommandComponent rollCommand { get { return (RollCommandComponent)GetComponent(GameComponentsLookup.RollCommand); } }

    public bool hasRollCommand { get { return HasComponent(GameComponentsLookup.RollCommand); } }

    /// <summary>
    /// Elapsed and lifetime are stored as given, with no check that elapsed starts below lifetime
    /// or that direction is normalised.
    /// </summary>
    public void AddRollCommand(UnityEngine.Vector3 newDirection, float newElapsed, float newLifetime, bool newProcessed) {
        var index = GameComponentsLookup.RollCommand;
        var component = (RollCommandComponent)CreateComponent(index, typeof(RollCommandComponent));
        component.direction = newDirection;
        component.elapsed = newElapsed;
        component.lifetime = newLifetime;
        component.processed = newProcessed;
        AddComponent(index, component);
    }

    /// <summary>
    /// To advance a running command, pass the existing direction, lifetime and processed back with
    /// the new elapsed value, for example 0.25 instead of 0.1; every field is overwritten.
    /// </summary>
    public void ReplaceRollCommand(UnityEngine.Vector3 newDirection, float newElapsed, float newLifetime, bool newProcessed) {
        var index = GameComponentsLookup.RollCommand;
        var component = (RollCommandComponent)CreateComponent(index, typeof(RollCommandComponent));
        component.direction = newDirection;
        component.elapsed = newElapsed;
        component.lifetime = newLifetime;
        component.processed = newProcessed;
        ReplaceComponent(index, component);
    }

    public void RemoveRollCommand() {
        RemoveComponent(GameComponentsLookup.RollCommand);
    }

    /// <summary>
    /// Single float component; the getter throws when hasRollCooldown is false.
    /// </summary>
    public RollCooldownComponent rollCooldown { get { return (RollCooldownComponent)GetComponent(GameComponentsLookup.RollCooldown); } }

    public bool hasRollCooldown { get { return HasComponent(GameComponentsLookup.RollCooldown); } }

    /// <summary>
    /// The float is stored unchecked, so negative or zero values are kept as passed.
    /// </summary>
    public void AddRollCooldown(float newValue) {
        var index = GameComponentsLookup.RollCooldown;
        var component = (RollCooldownComponent)CreateComponent(index, typeof(RollCooldownComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Each call swaps in a new pooled instance and raises a replaced notification even when the
    /// value is unchanged.
    /// </summary>
    public void ReplaceRollCooldown(float newValue) {
        var index = GameComponentsLookup.RollCooldown;
        var component = (RollCooldownComponent)CreateComponent(index, typeof(RollCooldownComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveRollCooldown() {
        RemoveComponent(GameComponentsLookup.RollCooldown);
    }

    /// <summary>
    /// Single int component read through rollCount.value; check hasRollCount before reading.
    /// </summary>
    public RollCountComponent rollCount { get { return (RollCountComponent)GetComponent(GameComponentsLookup.RollCount); } }

    public bool hasRollCount { get { return HasComponent(GameComponentsLookup.RollCount); } }

    /// <summary>
    /// The int is stored as given; nothing here bounds it or guards against overflow when callers
    /// increment it.
    /// </summary>
    public void AddRollCount(int newValue) {
        var index = GameComponentsLookup.RollCount;
        var component = (RollCountComponent)CreateComponent(index, typeof(RollCountComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Incrementing means reading rollCount.value and passing value plus one, for example 2 becomes
    /// 3, because the component is swapped rather than edited.
    /// </summary>
    public void ReplaceRollCount(int newValue) {
        var index = GameComponentsLookup.RollCount;
        var component = (RollCountComponent)CreateComponent(index, typeof(RollCountComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveRollCount() {
        RemoveComponent(GameComponentsLookup.RollCount);
    }

    /// <summary>
    /// Flag property for Rolling; the shared fallback instance is rollingComponent, and toggling
    /// true then false leaves that or a pooled instance back in the Rolling pool.
    /// </summary>
    public bool isRolling {
        get { return HasComponent(GameComponentsLookup.Rolling); }
        set {
            if (value != isRolling) {
                var index = GameComponentsLookup.Rolling;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : rollingComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Gives the stored rotation tween: start and end vectors, duration, ease, elapsed time, delay,
    /// paused state and completion callback.
    /// </summary>
    public RotationTweenComponent rotationTween { get { return (RotationTweenComponent)GetComponent(GameComponentsLookup.RotationTween); } }

    public bool hasRotationTween { get { return HasComponent(GameComponentsLookup.RotationTween); } }

    /// <summary>
    /// All eight values are stored as given; duration is not checked against zero and the callback
    /// may be null, so whatever reads the tween has to handle both.
    /// </summary>
    public void AddRotationTween(UnityEngine.Vector3 newFrom, UnityEngine.Vector3 newTo, float newDuration, EasingFunction.Ease newEase, float newElapsed, float newDelay, bool newIsPaused, System.Action newCompleteCallback) {
        var index = GameComponentsLookup.RotationTween;
        var component = (RotationTweenComponent)CreateComponent(index, typeof(RotationTweenComponent));
        component.from = newFrom;
        component.to = newTo;
        component.duration = newDuration;
        component.ease = newEase;
        component.elapsed = newElapsed;
        component.delay = newDelay;
        component.isPaused = newIsPaused;
        // The delegate is held by the component, so it keeps its target object reachable for as
        // long as the component stays on the entity.
        component.completeCallback = newCompleteCallback;
        AddComponent(index, component);
    }

    /// <summary>
    /// Rewrites every field, so pausing a running tween means passing its current from, to,
    /// duration, ease, elapsed, delay and callback back with isPaused set to true.
    /// </summary>
    public void ReplaceRotationTween(UnityEngine.Vector3 newFrom, UnityEngine.Vector3 newTo, float newDuration, EasingFunction.Ease newEase, float newElapsed, float newDelay, bool newIsPaused, System.Action newCompleteCallback) {
        var index = GameComponentsLookup.RotationTween;
        var component = (RotationTweenComponent)CreateComponent(index, typeof(RotationTweenComponent));
        component.from = newFrom;
        component.to = newTo;
        component.duration = newDuration;
        component.ease = newEase;
        component.elapsed = newElapsed;
        component.delay = newDelay;
        component.isPaused = newIsPaused;
        component.completeCallback = newCompleteCallback;
        ReplaceComponent(index, component);
    }

    public void RemoveRotationTween() {
        RemoveComponent(GameComponentsLookup.RotationTween);
    }

    /// <summary>
    /// Flag property for SaveParrotDestructibleCollider, falling back to
    /// saveParrotDestructibleColliderComponent when the pool is empty.
    /// </summary>
    public bool isSaveParrotDestructibleCollider {
        get { return HasComponent(GameComponentsLookup.SaveParrotDestructibleCollider); }
        set {
            if (value != isSaveParrotDestructibleCollider) {
                var index = GameComponentsLookup.SaveParrotDestructibleCollider;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : saveParrotDestructibleColliderComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Wraps a SaveStoneBehaviour reference; the getter throws when hasSaveStone is false.
    /// </summary>
    public SaveStoneComponent saveStone { get { return (SaveStoneComponent)GetComponent(GameComponentsLookup.SaveStone); } }

    public bool hasSaveStone { get { return HasComponent(GameComponentsLookup.SaveStone); } }

    /// <summary>
    /// Stores the behaviour reference only; its lifetime stays with the Unity object that owns it.
    /// </summary>
    public void AddSaveStone(SaveStoneBehaviour newValue) {
        var index = GameComponentsLookup.SaveStone;
        var component = (SaveStoneComponent)CreateComponent(index, typeof(SaveStoneComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceSaveStone(SaveStoneBehaviour newValue) {
        var index = GameComponentsLookup.SaveStone;
        var component = (SaveStoneComponent)CreateComponent(index, typeof(SaveStoneComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveSaveStone() {
        RemoveComponent(GameComponentsLookup.SaveStone);
    }

    /// <summary>
    /// Flag property for SaveStoneInRange; repeated true assignments leave a single component in
    /// place because of the equality guard.
    /// </summary>
    public bool isSaveStoneInRange {
        get { return HasComponent(GameComponentsLookup.SaveStoneInRange); }
        set {
            if (value != isSaveStoneInRange) {
                var index = GameComponentsLookup.SaveStoneInRange;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : saveStoneInRangeComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Flag property for SaveStoneUpdateEvent; turning it on from false raises an added
    /// notification each time, which is what lets reactive systems see it again after a removal.
    /// </summary>
    public bool isSaveStoneUpdateEvent {
        get { return HasComponent(GameComponentsLookup.SaveStoneUpdateEvent); }
        set {
            if (value != isSaveStoneUpdateEvent) {
                var index = GameComponentsLookup.SaveStoneUpdateEvent;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : saveStoneUpdateEventComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Holds a ScreenEffectBase and a completion callback; check hasScreenEffect before reading.
    /// </summary>
    public ScreenEffectComponent screenEffect { get { return (ScreenEffectComponent)GetComponent(GameComponentsLookup.ScreenEffect); } }

    public bool hasScreenEffect { get { return HasComponent(GameComponentsLookup.ScreenEffect); } }

    /// <summary>
    /// The effect and the callback are stored without null checks, and the callback stays
    /// referenced by the component until it is replaced or removed.
    /// </summary>
    public void AddScreenEffect(ScreenEffectBase newEffect, System.Action newCompleteCallback) {
        var index = GameComponentsLookup.ScreenEffect;
        var component = (ScreenEffectComponent)CreateComponent(index, typeof(ScreenEffectComponent));
        component.effect = newEffect;
        component.completeCallback = newCompleteCallback;
        AddComponent(index, component);
    }

    public void ReplaceScreenEffect(ScreenEffectBase newEffect, System.Action newCompleteCallback) {
        var index = GameComponentsLookup.ScreenEffect;
        var component = (ScreenEffectComponent)CreateComponent(index, typeof(ScreenEffectComponent));
        component.effect = newEffect;
        component.completeCallback = newCompleteCallback;
        ReplaceComponent(index, component);
    }

    public void RemoveScreenEffect() {
        RemoveComponent(GameComponentsLookup.ScreenEffect);
    }

    /// <summary>
    /// Exposes the player, its completion callback, the list of callback and float pairs, and a
    /// pre-start effect.
    /// </summary>
    public ScreenEffectPlayerComponent screenEffectPlayer { get { return (ScreenEffectPlayerComponent)GetComponent(GameComponentsLookup.ScreenEffectPlayer); } }

    public bool hasScreenEffectPlayer { get { return HasComponent(GameComponentsLookup.ScreenEffectPlayer); } }

    /// <summary>
    /// The list is stored by reference, not copied, so later edits by the caller to that same list
    /// are visible through screenEffectPlayer.
    /// </summary>
    public void AddScreenEffectPlayer(ScreenEffectPlayer newPlayer, System.Action newCompleteCallback, List<System.Tuple<System.Action, float>> newParamCompletionCallbacks, ScreenEffectBase newPreStartEffect) {
        var index = GameComponentsLookup.ScreenEffectPlayer;
        var component = (ScreenEffectPlayerComponent)CreateComponent(index, typeof(ScreenEffectPlayerComponent));
        component.player = newPlayer;
        component.completeCallback = newCompleteCallback;
        // Each tuple pairs an Action with a float; nothing here orders the list or checks the
        // floats, so any ordering has to come from the caller.
        component.paramCompletionCallbacks = newParamCompletionCallbacks;
        component.preStartEffect = newPreStartEffect;
        AddComponent(index, component);
    }

    /// <summary>
    /// Passing the same list instance again keeps sharing it, while passing a new list drops the
    /// old one from this component.
    /// </summary>
    public void ReplaceScreenEffectPlayer(ScreenEffectPlayer newPlayer, System.Action newCompleteCallback, List<System.Tuple<System.Action, float>> newParamCompletionCallbacks, ScreenEffectBase newPreStartEffect) {
        var index = GameComponentsLookup.ScreenEffectPlayer;
        var component = (ScreenEffectPlayerComponent)CreateComponent(index, typeof(ScreenEffectPlayerComponent));
        component.player = newPlayer;
        component.completeCallback = newCompleteCallback;
        component.paramCompletionCallbacks = newParamCompletionCallbacks;
        component.preStartEffect = newPreStartEffect;
        ReplaceComponent(index, component);
    }

    public void RemoveScreenEffectPlayer() {
        RemoveComponent(GameComponentsLookup.ScreenEffectPlayer);
    }

    /// <summary>
    /// Wraps a UnityEngine.GameObject reference; check hasSecondPlayer first.
    /// </summary>
    public SecondPlayerComponent secondPlayer { get { return (SecondPlayerComponent)GetComponent(GameComponentsLookup.SecondPlayer); } }

    public bool hasSecondPlayer { get { return HasComponent(GameComponentsLookup.SecondPlayer); } }

    public void AddSecondPlayer(UnityEngine.GameObject newValue) {
        var index = GameComponentsLookup.SecondPlayer;
        var component = (SecondPlayerComponent)CreateComponent(index, typeof(SecondPlayerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceSecondPlayer(UnityEngine.GameObject newValue) {
        var index = GameComponentsLookup.SecondPlayer;
        var component = (SecondPlayerComponent)CreateComponent(index, typeof(SecondPlayerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveSecondPlayer() {
        RemoveComponent(GameComponentsLookup.SecondPlayer);
    }

    /// <summary>
    /// Holds a TavernTalesData reference under value; the getter throws when the component is
    /// absent.
    /// </summary>
    public SelectedTavernTalesDataComponent selectedTavernTalesData { get { return (SelectedTavernTalesDataComponent)GetComponent(GameComponentsLookup.SelectedTavernTalesData); } }

    public bool hasSelectedTavernTalesData { get { return HasComponent(GameComponentsLookup.SelectedTavernTalesData); } }

    /// <summary>
    /// Stores the reference as given, so changes made elsewhere to that same object are visible
    /// through this component.
    /// </summary>
    public void AddSelectedTavernTalesData(TavernTalesData newValue) {
        var index = GameComponentsLookup.SelectedTavernTalesData;
        var component = (SelectedTavernTalesDataComponent)CreateComponent(index, typeof(SelectedTavernTalesDataComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceSelectedTavernTalesData(TavernTalesData newValue) {
        var index = GameComponentsLookup.SelectedTavernTalesData;
        var component = (SelectedTavernTalesDataComponent)CreateComponent(index, typeof(SelectedTavernTalesDataComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveSelectedTavernTalesData() {
        RemoveComponent(GameComponentsLookup.SelectedTavernTalesData);
    }

    /// <summary>
    /// Flag property for SelfHealing, falling back to selfHealingComponent when the SelfHealing
    /// pool is empty.
    /// </summary>
    public bool isSelfHealing {
        get { return HasComponent(GameComponentsLookup.SelfHealing); }
        set {
            if (value != isSelfHealing) {
                var index = GameComponentsLookup.SelfHealing;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : selfHealingComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Wraps a GameObject reference under value; check hasShadow first.
    /// </summary>
    public ShadowComponent shadow { get { return (ShadowComponent)GetComponent(GameComponentsLookup.Shadow); } }

    public bool hasShadow { get { return HasComponent(GameComponentsLookup.Shadow); } }

    /// <summary>
    /// Only the reference is stored, so destroying the GameObject elsewhere leaves value pointing
    /// at a destroyed object until the component is replaced or removed.
    /// </summary>
    public void AddShadow(UnityEngine.GameObject newValue) {
        var index = GameComponentsLookup.Shadow;
        var component = (ShadowComponent)CreateComponent(index, typeof(ShadowComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceShadow(UnityEngine.GameObject newValue) {
        var index = GameComponentsLookup.Shadow;
        var component = (ShadowComponent)CreateComponent(index, typeof(ShadowComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveShadow() {
        RemoveComponent(GameComponentsLookup.Shadow);
    }

    /// <summary>
    /// Flag property for ShieldBlocking; it is independent of isShieldReflective, so either flag or
    /// both can be set on the same entity.
    /// </summary>
    public bool isShieldBlocking {
        get { return HasComponent(GameComponentsLookup.ShieldBlocking); }
        set {
            if (value != isShieldBlocking) {
                var index = GameComponentsLookup.ShieldBlocking;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : shieldBlockingComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Flag property for ShieldReflective, falling back to shieldReflectiveComponent when its pool
    /// is empty.
    /// </summary>
    public bool isShieldReflective {
        get { return HasComponent(GameComponentsLookup.ShieldReflective); }
        set {
            if (value != isShieldReflective) {
                var index = GameComponentsLookup.ShieldReflective;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : shieldReflectiveComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Holds a ShipBlueprintEffects value; the getter throws when hasShipBlueprintEffects is false.
    /// </summary>
    public ShipBlueprintEffectsComponent shipBlueprintEffects { get { return (ShipBlueprintEffectsComponent)GetComponent(GameComponentsLookup.ShipBlueprintEffects); } }

    public bool hasShipBlueprintEffects { get { return HasComponent(GameComponentsLookup.ShipBlueprintEffects); } }

    public void AddShipBlueprintEffects(ShipBlueprintEffects newValue) {
        var index = GameComponentsLookup.ShipBlueprintEffects;
        var component = (ShipBlueprintEffectsComponent)CreateComponent(index, typeof(ShipBlueprintEffectsComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceShipBlueprintEffects(ShipBlueprintEffects newValue) {
        var index = GameComponentsLookup.ShipBlueprintEffects;
        var component = (ShipBlueprintEffectsComponent)CreateComponent(index, typeof(ShipBlueprintEffectsComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveShipBlueprintEffects() {
        RemoveComponent(GameComponentsLookup.ShipBlueprintEffects);
    }

    /// <summary>
    /// Holds a ShipBlueprintItemData value; check hasShipBlueprintItemData first.
    /// </summary>
    public ShipBlueprintItemDataComponent shipBlueprintItemData { get { return (ShipBlueprintItemDataComponent)GetComponent(GameComponentsLookup.ShipBlueprintItemData); } }

    public bool hasShipBlueprintItemData { get { return HasComponent(GameComponentsLookup.ShipBlueprintItemData); } }

    public void AddShipBlueprintItemData(ShipBlueprintItemData newValue) {
        var index = GameComponentsLookup.ShipBlueprintItemData;
        var component = (ShipBlueprintItemDataComponent)CreateComponent(index, typeof(ShipBlueprintItemDataComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceShipBlueprintItemData(ShipBlueprintItemData newValue) {
        var index = GameComponentsLookup.ShipBlueprintItemData;
        var component = (ShipBlueprintItemDataComponent)CreateComponent(index, typeof(ShipBlueprintItemDataComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveShipBlueprintItemData() {
        RemoveComponent(GameComponentsLookup.ShipBlueprintItemData);
    }

    /// <summary>
    /// Holds a ShipBlueprintsRefreshedEvent value; the has-check and getter follow the same rules
    /// as the other data components.
    /// </summary>
    public ShipBlueprintsRefreshedEventComponent shipBlueprintsRefreshedEvent { get { return (ShipBlueprintsRefreshedEventComponent)GetComponent(GameComponentsLookup.ShipBlueprintsRefreshedEvent); } }

    public bool hasShipBlueprintsRefreshedEvent { get { return HasComponent(GameComponentsLookup.ShipBlueprintsRefreshedEvent); } }

    public void AddShipBlueprintsRefreshedEvent(ShipBlueprintsRefreshedEvent newValue) {
        var index = GameComponentsLookup.ShipBlueprintsRefreshedEvent;
        var component = (ShipBlueprintsRefreshedEventComponent)CreateComponent(index, typeof(ShipBlueprintsRefreshedEventComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceShipBlueprintsRefreshedEvent(ShipBlueprintsRefreshedEvent newValue) {
        var index = GameComponentsLookup.ShipBlueprintsRefreshedEvent;
        var component = (ShipBlueprintsRefreshedEventComponent)CreateComponent(index, typeof(ShipBlueprintsRefreshedEventComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveShipBlueprintsRefreshedEvent() {
        RemoveComponent(GameComponentsLookup.ShipBlueprintsRefreshedEvent);
    }

    /// <summary>
    /// Exposes the direction, multiplier, the two durations and the lifetime of the ShipBoost
    /// component.
    /// </summary>
    public ShipBoostComponent shipBoost { get { return (ShipBoostComponent)GetComponent(GameComponentsLookup.ShipBoost); } }

    public bool hasShipBoost { get { return HasComponent(GameComponentsLookup.ShipBoost); } }

    /// <summary>
    /// All five values are stored unchecked; nothing here requires the decay time to fit inside the
    /// lifetime or the multiplier to be positive.
    /// </summary>
    public void AddShipBoost(UnityEngine.Vector3 newInitialDirection, float newBoostAmountMultiplier, float newBoostTime, float newBoostDecayTime, float newLifetime) {
        var index = GameComponentsLookup.ShipBoost;
        var component = (ShipBoostComponent)CreateComponent(index, typeof(ShipBoostComponent));
        component.initialDirection = newInitialDirection;
        component.boostAmountMultiplier = newBoostAmountMultiplier;
        component.boostTime = newBoostTime;
        component.boostDecayTime = newBoostDecayTime;
        component.lifetime = newLifetime;
        AddComponent(index, component);
    }

    /// <summary>
    /// Every field is rewritten, so updating only lifetime, for example from 1.5 to 1.2, still
    /// needs the other four values read from shipBoost and passed back.
    /// </summary>
    public void ReplaceShipBoost(UnityEngine.Vector3 newInitialDirection, float newBoostAmountMultiplier, float newBoostTime, float newBoostDecayTime, float newLifetime) {
        var index = GameComponentsLookup.ShipBoost;
        var component = (ShipBoostComponent)CreateComponent(index, typeof(ShipBoostComponent));
        component.initialDirection = newInitialDirection;
        component.boostAmountMultiplier = newBoostAmountMultiplier;
        component.boostTime = newBoostTime;
        component.boostDecayTime = newBoostDecayTime;
        component.lifetime = newLifetime;
        ReplaceComponent(index, component);
    }

    public void RemoveShipBoost() {
        RemoveComponent(GameComponentsLookup.ShipBoost);
    }

    /// <summary>
    /// Holds a ShipCannonAttackConfig value; GameEntity declares IShipCannonAttackConfigEntity,
    /// which these members can back.
    /// </summary>
    public ShipCannonAttackConfigComponent shipCannonAttackConfig { get { return (ShipCannonAttackConfigComponent)GetComponent(GameComponentsLookup.ShipCannonAttackConfig); } }

    public bool hasShipCannonAttackConfig { get { return HasComponent(GameComponentsLookup.ShipCannonAttackConfig); } }

    public void AddShipCannonAttackConfig(ShipCannonAttackConfig newValue) {
        var index = GameComponentsLookup.ShipCannonAttackConfig;
        var component = (ShipCannonAttackConfigComponent)CreateComponent(index, typeof(ShipCannonAttackConfigComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceShipCannonAttackConfig(ShipCannonAttackConfig newValue) {
        var index = GameComponentsLookup.ShipCannonAttackConfig;
        var component = (ShipCannonAttackConfigComponent)CreateComponent(index, typeof(ShipCannonAttackConfigComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveShipCannonAttackConfig() {
        RemoveComponent(GameComponentsLookup.ShipCannonAttackConfig);
    }

    /// <summary>
    /// Wraps the cannon's GameObject reference; check hasShipCannon first.
    /// </summary>
    public ShipCannonComponent shipCannon { get { return (ShipCannonComponent)GetComponent(GameComponentsLookup.ShipCannon); } }

    public bool hasShipCannon { get { return HasComponent(GameComponentsLookup.ShipCannon); } }

    public void AddShipCannon(UnityEngine.GameObject newValue) {
        var index = GameComponentsLookup.ShipCannon;
        var component = (ShipCannonComponent)CreateComponent(index, typeof(ShipCannonComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceShipCannon(UnityEngine.GameObject newValue) {
        var index = GameComponentsLookup.ShipCannon;
        var component = (ShipCannonComponent)CreateComponent(index, typeof(ShipCannonComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveShipCannon() {
        RemoveComponent(GameComponentsLookup.ShipCannon);
    }

    /// <summary>
    /// Reads the ShipCannonRotationDelta component by casting the stored entry, which throws in
    /// Entitas if the entity does not have it.
    /// </summary>
    public ShipCannonRotationDeltaComponent shipCannonRotationDelta { get { return (ShipCannonRotationDeltaComponent)GetComponent(GameComponentsLookup.ShipCannonRotationDelta); } }
}

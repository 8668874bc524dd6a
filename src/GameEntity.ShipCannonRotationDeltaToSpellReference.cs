/*
 * Gives GameEntity typed accessors for a run of Entitas components, from ship cannon rotation
 * through spell references, each keyed by a fixed index in GameComponentsLookup. Data components
 * all follow one pattern: the getter casts GetComponent at that index, the has-property calls
 * HasComponent, and Add and Replace get an instance from CreateComponent, write every argument
 * into its fields, then pass it to AddComponent or ReplaceComponent. Flag components carry no
 * data, so they appear as bool properties whose setter adds or removes the component only when the
 * requested state differs from the current one. All state lives in the entity's component slots,
 * so the Entitas rules for adding, replacing and removing apply to every member here.
 */
using Core;
using ProjectStar;
public sealed partial class GameEntity : Entitas.Entity, IAoeCastingHitEntity, IAoeColliderTypeEntity, IAoeCollisionEntity, IAoeInfoEntity, IAoeTickEntity, IAoeTickingHitEntity, IAttackEventInfoEntity, ICombatAgentEntity, ICombatAgentListEntity, ICombatLogEntity, ICombatProxyAgentEntity, ICulledVisualsEntity, IDestroyedEntity, IDirectionEntity, IEnemyAllegianceEntity, IEnemyOwnedProxyEntity, IFadeDurationEntity, IGameEntityIdEntity, IHitTargetEntity, IIdEntity, IInactiveEntity, IInputStateCommandEntity, IIntCounterEntity, IInteractCommandEntity, IInteractCommandUpdateEntity, IManaEntity, IOnReviveCallbackEntity, IPlayerAllegianceEntity, IPlayerOwnedProxyEntity, IPositionAttachEntity, IPositionEntity, IProjectileInfoEntity, IProjectileReferenceEntity, IProxyTargetAlliesEntity, IProxyTargetEnemiesEntity, IProxyTargetSelfEntity, IShipCannonAttackConfigEntity, IShipSpecialAttackConfigEntity, ISourceEntity, ISourceTransformEntity, ISpawnerOverrideDurationEntity, ISpawnTableItemEntity, ITargetEntity, ITargetListEntity, ITargetPositionEntity, ITargetTransformEntity, ITimedBuffEntity, ITimerCallbackEntity, ITimerEntity, ITransformEntity {

    /// <summary>
    /// True only while the slot at this index is filled. Check it before calling
    /// AddShipCannonRotationDelta, because Entitas's AddComponent throws when the entity already
    /// holds the component.
    /// </summary>
    public bool hasShipCannonRotationDelta { get { return HasComponent(GameComponentsLookup.ShipCannonRotationDelta); } }

    /// <summary>
    /// CreateComponent can return a pooled instance that still holds an older value, so value is
    /// written before AddComponent runs. AddComponent raises the entity's added event, so groups
    /// and reactive systems already see the new float when they react.
    /// </summary>
    public void AddShipCannonRotationDelta(float newValue) {
        var index = GameComponentsLookup.ShipCannonRotationDelta;
        var component = (ShipCannonRotationDeltaComponent)CreateComponent(index, typeof(ShipCannonRotationDeltaComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Fills a new or pooled instance instead of editing the stored one, so ReplaceComponent can
    /// report both the previous and the new component. If the slot is empty, Entitas treats the
    /// replace as an add, so callers need no has-check first.
    /// </summary>
    public void ReplaceShipCannonRotationDelta(float newValue) {
        var index = GameComponentsLookup.ShipCannonRotationDelta;
        var component = (ShipCannonRotationDeltaComponent)CreateComponent(index, typeof(ShipCannonRotationDeltaComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    /// <summary>
    /// Entitas throws if the component is absent. The removed instance is pushed back onto this
    /// index's pool, which is where CreateComponent takes reused instances from.
    /// </summary>
    public void RemoveShipCannonRotationDelta() {
        RemoveComponent(GameComponentsLookup.ShipCannonRotationDelta);
    }

    /// <summary>
    /// A flag with no data: whether the component is present is the whole state. Reading isShip is
    /// a HasComponent call, and writing it adds or removes the component.
    /// </summary>
    public bool isShip {
        get { return HasComponent(GameComponentsLookup.Ship); }
        set {
            // This comparison makes the setter safe to repeat. Without it, setting true on an
            // entity that already has the flag would call AddComponent on a filled slot and throw,
            // and setting false on an entity without it would make RemoveComponent throw.
            if (value != isShip) {
                var index = GameComponentsLookup.Ship;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    // Reuses an instance left in the pool by an earlier removal when one exists,
                    // and falls back to shipComponent otherwise. Since the flag carries no fields,
                    // either instance serves equally well.
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : shipComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Casts whatever sits at the ShipConfig index. Entitas's GetComponent throws when the entity
    /// lacks the component, so guard with hasShipConfig wherever the config may not have been added
    /// yet.
    /// </summary>
    public ShipConfigComponent shipConfig { get { return (ShipConfigComponent)GetComponent(GameComponentsLookup.ShipConfig); } }
    public bool hasShipConfig { get { return HasComponent(GameComponentsLookup.ShipConfig); } }

    /// <summary>
    /// Stores newValue as given, with no null check. A null config is accepted here and only fails
    /// later, when a reader dereferences shipConfig.value.
    /// </summary>
    public void AddShipConfig(ShipConfig newValue) {
        var index = GameComponentsLookup.ShipConfig;
        var component = (ShipConfigComponent)CreateComponent(index, typeof(ShipConfigComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// After the swap, Entitas pushes the previous ShipConfigComponent onto the pool, so code must
    /// not keep a reference to the old component and expect it to stay unchanged.
    /// </summary>
    public void ReplaceShipConfig(ShipConfig newValue) {
        var index = GameComponentsLookup.ShipConfig;
        var component = (ShipConfigComponent)CreateComponent(index, typeof(ShipConfigComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveShipConfig() {
        RemoveComponent(GameComponentsLookup.ShipConfig);
    }

    /// <summary>
    /// Holds a ShipDockBehaviour reference. Nothing in these accessors enables, disables or
    /// destroys the behaviour; removing the component only drops the entity's link to it.
    /// </summary>
    public ShipDockComponent shipDock { get { return (ShipDockComponent)GetComponent(GameComponentsLookup.ShipDock); } }
    public bool hasShipDock { get { return HasComponent(GameComponentsLookup.ShipDock); } }

    /// <summary>
    /// Two docks cannot be attached at once. A second AddShipDock on the same entity throws, so use
    /// ReplaceShipDock to switch docks.
    /// </summary>
    public void AddShipDock(ShipDockBehaviour newValue) {
        var index = GameComponentsLookup.ShipDock;
        var component = (ShipDockComponent)CreateComponent(index, typeof(ShipDockComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceShipDock(ShipDockBehaviour newValue) {
        var index = GameComponentsLookup.ShipDock;
        var component = (ShipDockComponent)CreateComponent(index, typeof(ShipDockComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveShipDock() {
        RemoveComponent(GameComponentsLookup.ShipDock);
    }

    /// <summary>
    /// Uses the same guarded pattern as isShip, with shipEnterBlockedComponent as the fallback
    /// instance. Because the setter returns early when the state already matches, repeated block or
    /// unblock calls do nothing extra.
    /// </summary>
    public bool isShipEnterBlocked {
        get { return HasComponent(GameComponentsLookup.ShipEnterBlocked); }
        set {
            if (value != isShipEnterBlocked) {
                var index = GameComponentsLookup.ShipEnterBlocked;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : shipEnterBlockedComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// This component stores its GenericCamFocus in a field named ScreenEffect rather than value.
    /// The Add and Replace methods below therefore take newScreenEffect and write that field.
    /// </summary>
    public ShipEnterCamFocusRuntimeScreenEffectComponent shipEnterCamFocusRuntimeScreenEffect { get { return (ShipEnterCamFocusRuntimeScreenEffectComponent)GetComponent(GameComponentsLookup.ShipEnterCamFocusRuntimeScreenEffect); } }
    public bool hasShipEnterCamFocusRuntimeScreenEffect { get { return HasComponent(GameComponentsLookup.ShipEnterCamFocusRuntimeScreenEffect); } }

    /// <summary>
    /// Adding fires the added event with ScreenEffect already set, so a system reacting to this
    /// component can use the camera focus at once.
    /// </summary>
    public void AddShipEnterCamFocusRuntimeScreenEffect(GenericCamFocus newScreenEffect) {
        var index = GameComponentsLookup.ShipEnterCamFocusRuntimeScreenEffect;
        var component = (ShipEnterCamFocusRuntimeScreenEffectComponent)CreateComponent(index, typeof(ShipEnterCamFocusRuntimeScreenEffectComponent));
        component.ScreenEffect = newScreenEffect;
        AddComponent(index, component);
    }

    public void ReplaceShipEnterCamFocusRuntimeScreenEffect(GenericCamFocus newScreenEffect) {
        var index = GameComponentsLookup.ShipEnterCamFocusRuntimeScreenEffect;
        var component = (ShipEnterCamFocusRuntimeScreenEffectComponent)CreateComponent(index, typeof(ShipEnterCamFocusRuntimeScreenEffectComponent));
        component.ScreenEffect = newScreenEffect;
        ReplaceComponent(index, component);
    }

    public void RemoveShipEnterCamFocusRuntimeScreenEffect() {
        RemoveComponent(GameComponentsLookup.ShipEnterCamFocusRuntimeScreenEffect);
    }

    /// <summary>
    /// A one-shot style flag that is present or absent, with no payload. The component instance
    /// comes from the pool or from shipEnterEventComponent, as with the other flags.
    /// </summary>
    public bool isShipEnterEvent {
        get { return HasComponent(GameComponentsLookup.ShipEnterEvent); }
        set {
            if (value != isShipEnterEvent) {
                var index = GameComponentsLookup.ShipEnterEvent;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : shipEnterEventComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Uses its own index and pool, separate from isShipEnterEvent, so an entity can hold both
    /// flags at once. Nothing here clears one flag when the other is set.
    /// </summary>
    public bool isShipExitEvent {
        get { return HasComponent(GameComponentsLookup.ShipExitEvent); }
        set {
            if (value != isShipExitEvent) {
                var index = GameComponentsLookup.ShipExitEvent;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : shipExitEventComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// The component class is ShipExitSensorRange itself, with no Component suffix. The accessor
    /// and the Add and Replace casts use that name directly.
    /// </summary>
    public ShipExitSensorRange shipExitSensorRange { get { return (ShipExitSensorRange)GetComponent(GameComponentsLookup.ShipExitSensorRange); } }
    public bool hasShipExitSensorRange { get { return HasComponent(GameComponentsLookup.ShipExitSensorRange); } }

    /// <summary>
    /// The float is stored without range checks. For example, AddShipExitSensorRange(5f) leaves
    /// shipExitSensorRange.value at exactly 5, and zero or negative values pass through unchanged.
    /// </summary>
    public void AddShipExitSensorRange(float newValue) {
        var index = GameComponentsLookup.ShipExitSensorRange;
        var component = (ShipExitSensorRange)CreateComponent(index, typeof(ShipExitSensorRange));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceShipExitSensorRange(float newValue) {
        var index = GameComponentsLookup.ShipExitSensorRange;
        var component = (ShipExitSensorRange)CreateComponent(index, typeof(ShipExitSensorRange));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveShipExitSensorRange() {
        RemoveComponent(GameComponentsLookup.ShipExitSensorRange);
    }

    /// <summary>
    /// Wraps a ShipFeedbackState. Reading shipFeedbackState without the component present throws,
    /// in the same way as every other getter in this file.
    /// </summary>
    public ShipFeedbackStateComponent shipFeedbackState { get { return (ShipFeedbackStateComponent)GetComponent(GameComponentsLookup.ShipFeedbackState); } }
    public bool hasShipFeedbackState { get { return HasComponent(GameComponentsLookup.ShipFeedbackState); } }

    public void AddShipFeedbackState(ShipFeedbackState newValue) {
        var index = GameComponentsLookup.ShipFeedbackState;
        var component = (ShipFeedbackStateComponent)CreateComponent(index, typeof(ShipFeedbackStateComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// ReplaceShipFeedbackState is the way to change state on an entity that may or may not have
    /// the component yet. The Add form throws on the second call.
    /// </summary>
    public void ReplaceShipFeedbackState(ShipFeedbackState newValue) {
        var index = GameComponentsLookup.ShipFeedbackState;
        var component = (ShipFeedbackStateComponent)CreateComponent(index, typeof(ShipFeedbackStateComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveShipFeedbackState() {
        RemoveComponent(GameComponentsLookup.ShipFeedbackState);
    }

    /// <summary>
    /// Another guarded flag. Setting it true while it is already true neither re-adds the component
    /// nor fires a second added event.
    /// </summary>
    public bool isShipInteriorEnterEvent {
        get { return HasComponent(GameComponentsLookup.ShipInteriorEnterEvent); }
        set {
            if (value != isShipInteriorEnterEvent) {
                var index = GameComponentsLookup.ShipInteriorEnterEvent;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : shipInteriorEnterEventComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// The component type is ShipMovementPoint, with no suffix, and it holds a UnityEngine.Vector3.
    /// </summary>
    public ShipMovementPoint shipMovementPoint { get { return (ShipMovementPoint)GetComponent(GameComponentsLookup.ShipMovementPoint); } }
    public bool hasShipMovementPoint { get { return HasComponent(GameComponentsLookup.ShipMovementPoint); } }

    /// <summary>
    /// Vector3 is a struct, so the point is copied into the component. Later changes to the
    /// caller's variable do not move the stored point.
    /// </summary>
    public void AddShipMovementPoint(UnityEngine.Vector3 newValue) {
        var index = GameComponentsLookup.ShipMovementPoint;
        var component = (ShipMovementPoint)CreateComponent(index, typeof(ShipMovementPoint));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceShipMovementPoint(UnityEngine.Vector3 newValue) {
        var index = GameComponentsLookup.ShipMovementPoint;
        var component = (ShipMovementPoint)CreateComponent(index, typeof(ShipMovementPoint));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveShipMovementPoint() {
        RemoveComponent(GameComponentsLookup.ShipMovementPoint);
    }

    /// <summary>
    /// Carries another GameEntity in its field ship, kept as a plain reference. If that entity is
    /// later destroyed, the field still points at it until the component is replaced or removed.
    /// </summary>
    public ShipPassengerUpdatedEventComponent shipPassengerUpdatedEvent { get { return (ShipPassengerUpdatedEventComponent)GetComponent(GameComponentsLookup.ShipPassengerUpdatedEvent); } }
    public bool hasShipPassengerUpdatedEvent { get { return HasComponent(GameComponentsLookup.ShipPassengerUpdatedEvent); } }

    /// <summary>
    /// No null or enabled check is made on newShip, so readers of shipPassengerUpdatedEvent.ship
    /// must handle whatever was passed here.
    /// </summary>
    public void AddShipPassengerUpdatedEvent(GameEntity newShip) {
        var index = GameComponentsLookup.ShipPassengerUpdatedEvent;
        var component = (ShipPassengerUpdatedEventComponent)CreateComponent(index, typeof(ShipPassengerUpdatedEventComponent));
        component.ship = newShip;
        AddComponent(index, component);
    }

    public void ReplaceShipPassengerUpdatedEvent(GameEntity newShip) {
        var index = GameComponentsLookup.ShipPassengerUpdatedEvent;
        var component = (ShipPassengerUpdatedEventComponent)CreateComponent(index, typeof(ShipPassengerUpdatedEventComponent));
        component.ship = newShip;
        ReplaceComponent(index, component);
    }

    public void RemoveShipPassengerUpdatedEvent() {
        RemoveComponent(GameComponentsLookup.ShipPassengerUpdatedEvent);
    }

    /// <summary>
    /// The component type ShipPathAgent holds a NavMeshAgent. A destroyed Unity object stays in the
    /// field but compares equal to null under Unity's overloaded ==.
    /// </summary>
    public ShipPathAgent shipPathAgent { get { return (ShipPathAgent)GetComponent(GameComponentsLookup.ShipPathAgent); } }
    public bool hasShipPathAgent { get { return HasComponent(GameComponentsLookup.ShipPathAgent); } }

    public void AddShipPathAgent(UnityEngine.AI.NavMeshAgent newValue) {
        var index = GameComponentsLookup.ShipPathAgent;
        var component = (ShipPathAgent)CreateComponent(index, typeof(ShipPathAgent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceShipPathAgent(UnityEngine.AI.NavMeshAgent newValue) {
        var index = GameComponentsLookup.ShipPathAgent;
        var component = (ShipPathAgent)CreateComponent(index, typeof(ShipPathAgent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveShipPathAgent() {
        RemoveComponent(GameComponentsLookup.ShipPathAgent);
    }

    /// <summary>
    /// Links this entity to another GameEntity through the field entity, not value. That makes it
    /// the counterpart to ShipPassengerUpdatedEvent's ship field.
    /// </summary>
    public ShipReferenceComponent shipReference { get { return (ShipReferenceComponent)GetComponent(GameComponentsLookup.ShipReference); } }
    public bool hasShipReference { get { return HasComponent(GameComponentsLookup.ShipReference); } }

    public void AddShipReference(GameEntity newEntity) {
        var index = GameComponentsLookup.ShipReference;
        var component = (ShipReferenceComponent)CreateComponent(index, typeof(ShipReferenceComponent));
        component.entity = newEntity;
        AddComponent(index, component);
    }

    /// <summary>
    /// Changing which ship an entity points at must go through Replace. Add throws if a reference
    /// is already present.
    /// </summary>
    public void ReplaceShipReference(GameEntity newEntity) {
        var index = GameComponentsLookup.ShipReference;
        var component = (ShipReferenceComponent)CreateComponent(index, typeof(ShipReferenceComponent));
        component.entity = newEntity;
        ReplaceComponent(index, component);
    }

    public void RemoveShipReference() {
        RemoveComponent(GameComponentsLookup.ShipReference);
    }

    /// <summary>
    /// Groups three sail values in one component, so a reader gets the cloth, its default values
    /// and the speed reciprocal from a single lookup.
    /// </summary>
    public ShipSailInfoComponent shipSailInfo { get { return (ShipSailInfoComponent)GetComponent(GameComponentsLookup.ShipSailInfo); } }
    public bool hasShipSailInfo { get { return HasComponent(GameComponentsLookup.ShipSailInfo); } }

    /// <summary>
    /// All three fields are written on every add because a pooled instance may hold the previous
    /// owner's cloth. maxMoveSpeedReciprocal is stored as passed; no division or zero check happens
    /// here.
    /// </summary>
    public void AddShipSailInfo(UnityEngine.Cloth newCloth, UnityEngine.Vector3 newDefaultClothValues, float newMaxMoveSpeedReciprocal) {
        var index = GameComponentsLookup.ShipSailInfo;
        var component = (ShipSailInfoComponent)CreateComponent(index, typeof(ShipSailInfoComponent));
        component.cloth = newCloth;
        component.defaultClothValues = newDefaultClothValues;
        component.maxMoveSpeedReciprocal = newMaxMoveSpeedReciprocal;
        AddComponent(index, component);
    }

    public void ReplaceShipSailInfo(UnityEngine.Cloth newCloth, UnityEngine.Vector3 newDefaultClothValues, float newMaxMoveSpeedReciprocal) {
        var index = GameComponentsLookup.ShipSailInfo;
        var component = (ShipSailInfoComponent)CreateComponent(index, typeof(ShipSailInfoComponent));
        component.cloth = newCloth;
        component.defaultClothValues = newDefaultClothValues;
        component.maxMoveSpeedReciprocal = newMaxMoveSpeedReciprocal;
        ReplaceComponent(index, component);
    }

    public void RemoveShipSailInfo() {
        RemoveComponent(GameComponentsLookup.ShipSailInfo);
    }

    /// <summary>
    /// Flag for a special-ammo capacity update, following the same guarded pool-or-fallback add as
    /// the other flags.
    /// </summary>
    public bool isShipSpecialAmmoCapacityUpdatedEvent {
        get { return HasComponent(GameComponentsLookup.ShipSpecialAmmoCapacityUpdatedEvent); }
        set {
            if (value != isShipSpecialAmmoCapacityUpdatedEvent) {
                var index = GameComponentsLookup.ShipSpecialAmmoCapacityUpdatedEvent;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : shipSpecialAmmoCapacityUpdatedEventComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// The component is named for special attacks, but its value is typed ShipCannonAttackConfig,
    /// the same type the Add and Replace parameters take.
    /// </summary>
    public ShipSpecialAttackConfigComponent shipSpecialAttackConfig { get { return (ShipSpecialAttackConfigComponent)GetComponent(GameComponentsLookup.ShipSpecialAttackConfig); } }
    public bool hasShipSpecialAttackConfig { get { return HasComponent(GameComponentsLookup.ShipSpecialAttackConfig); } }

    public void AddShipSpecialAttackConfig(ShipCannonAttackConfig newValue) {
        var index = GameComponentsLookup.ShipSpecialAttackConfig;
        var component = (ShipSpecialAttackConfigComponent)CreateComponent(index, typeof(ShipSpecialAttackConfigComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceShipSpecialAttackConfig(ShipCannonAttackConfig newValue) {
        var index = GameComponentsLookup.ShipSpecialAttackConfig;
        var component = (ShipSpecialAttackConfigComponent)CreateComponent(index, typeof(ShipSpecialAttackConfigComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveShipSpecialAttackConfig() {
        RemoveComponent(GameComponentsLookup.ShipSpecialAttackConfig);
    }

    /// <summary>
    /// Holds a ShopInteractableBehaviour reference. Its presence, checked through
    /// hasShopInteractable, is the only test these accessors offer.
    /// </summary>
    public ShopInteractableComponent shopInteractable { get { return (ShopInteractableComponent)GetComponent(GameComponentsLookup.ShopInteractable); } }
    public bool hasShopInteractable { get { return HasComponent(GameComponentsLookup.ShopInteractable); } }

    public void AddShopInteractable(ShopInteractableBehaviour newValue) {
        var index = GameComponentsLookup.ShopInteractable;
        var component = (ShopInteractableComponent)CreateComponent(index, typeof(ShopInteractableComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceShopInteractable(ShopInteractableBehaviour newValue) {
        var index = GameComponentsLookup.ShopInteractable;
        var component = (ShopInteractableComponent)CreateComponent(index, typeof(ShopInteractableComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveShopInteractable() {
        RemoveComponent(GameComponentsLookup.ShopInteractable);
    }

    /// <summary>
    /// Mode flag. Because presence is the state, switching the mode off removes the component and
    /// returns its instance to the pool.
    /// </summary>
    public bool isSideScrollingMode {
        get { return HasComponent(GameComponentsLookup.SideScrollingMode); }
        set {
            if (value != isSideScrollingMode) {
                var index = GameComponentsLookup.SideScrollingMode;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : sideScrollingModeComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Wraps a SoundStates value in the field value. As with the other data components, Add throws
    /// if one is already attached.
    /// </summary>
    public SoundStatesReferenceComponent soundStatesReference { get { return (SoundStatesReferenceComponent)GetComponent(GameComponentsLookup.SoundStatesReference); } }
    public bool hasSoundStatesReference { get { return HasComponent(GameComponentsLookup.SoundStatesReference); } }

    public void AddSoundStatesReference(SoundStates newValue) {
        var index = GameComponentsLookup.SoundStatesReference;
        var component = (SoundStatesReferenceComponent)CreateComponent(index, typeof(SoundStatesReferenceComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceSoundStatesReference(SoundStates newValue) {
        var index = GameComponentsLookup.SoundStatesReference;
        var component = (SoundStatesReferenceComponent)CreateComponent(index, typeof(SoundStatesReferenceComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveSoundStatesReference() {
        RemoveComponent(GameComponentsLookup.SoundStatesReference);
    }

    /// <summary>
    /// Holds another GameEntity as value. No null or enabled check is made when it is added or
    /// replaced.
    /// </summary>
    public SourceComponent source { get { return (SourceComponent)GetComponent(GameComponentsLookup.Source); } }
    public bool hasSource { get { return HasComponent(GameComponentsLookup.Source); } }

    /// <summary>
    /// Storing a reference does not tie the two entities' lifetimes together. The source entity can
    /// be destroyed while this field still refers to it.
    /// </summary>
    public void AddSource(GameEntity newValue) {
        var index = GameComponentsLookup.Source;
        var component = (SourceComponent)CreateComponent(index, typeof(SourceComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceSource(GameEntity newValue) {
        var index = GameComponentsLookup.Source;
        var component = (SourceComponent)CreateComponent(index, typeof(SourceComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveSource() {
        RemoveComponent(GameComponentsLookup.Source);
    }

    /// <summary>
    /// Holds a Unity Transform. After the Transform's GameObject is destroyed, the field compares
    /// equal to null under Unity's overloaded ==, so readers should test it before use.
    /// </summary>
    public SourceTransformComponent sourceTransform { get { return (SourceTransformComponent)GetComponent(GameComponentsLookup.SourceTransform); } }
    public bool hasSourceTransform { get { return HasComponent(GameComponentsLookup.SourceTransform); } }

    public void AddSourceTransform(UnityEngine.Transform newValue) {
        var index = GameComponentsLookup.SourceTransform;
        var component = (SourceTransformComponent)CreateComponent(index, typeof(SourceTransformComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceSourceTransform(UnityEngine.Transform newValue) {
        var index = GameComponentsLookup.SourceTransform;
        var component = (SourceTransformComponent)CreateComponent(index, typeof(SourceTransformComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveSourceTransform() {
        RemoveComponent(GameComponentsLookup.SourceTransform);
    }

    /// <summary>
    /// Float duration stored without clamping. Zero or negative values reach whatever code reads
    /// spawnerOverrideDuration.value.
    /// </summary>
    public SpawnerOverrideDurationComponent spawnerOverrideDuration { get { return (SpawnerOverrideDurationComponent)GetComponent(GameComponentsLookup.SpawnerOverrideDuration); } }
    public bool hasSpawnerOverrideDuration { get { return HasComponent(GameComponentsLookup.SpawnerOverrideDuration); } }

    public void AddSpawnerOverrideDuration(float newValue) {
        var index = GameComponentsLookup.SpawnerOverrideDuration;
        var component = (SpawnerOverrideDurationComponent)CreateComponent(index, typeof(SpawnerOverrideDurationComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceSpawnerOverrideDuration(float newValue) {
        var index = GameComponentsLookup.SpawnerOverrideDuration;
        var component = (SpawnerOverrideDurationComponent)CreateComponent(index, typeof(SpawnerOverrideDurationComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveSpawnerOverrideDuration() {
        RemoveComponent(GameComponentsLookup.SpawnerOverrideDuration);
    }

    public SpawnTableItemComponent spawnTableItem { get { return (SpawnTableItemComponent)GetComponent(GameComponentsLookup.SpawnTableItem); } }
    public bool hasSpawnTableItem { get { return HasComponent(GameComponentsLookup.SpawnTableItem); } }

    /// <summary>
    /// Stores the SpawnTableItem exactly as passed. Whether a null item is acceptable is left to
    /// the readers of spawnTableItem.
    /// </summary>
    public void AddSpawnTableItem(SpawnTableItem newValue) {
        var index = GameComponentsLookup.SpawnTableItem;
        var component = (SpawnTableItemComponent)CreateComponent(index, typeof(SpawnTableItemComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceSpawnTableItem(SpawnTableItem newValue) {
        var index = GameComponentsLookup.SpawnTableItem;
        var component = (SpawnTableItemComponent)CreateComponent(index, typeof(SpawnTableItemComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveSpawnTableItem() {
        RemoveComponent(GameComponentsLookup.SpawnTableItem);
    }

    /// <summary>
    /// An event-style component with three fields: position, text and textAnimation.
    /// </summary>
    public SpawnTextEventComponent spawnTextEvent { get { return (SpawnTextEventComponent)GetComponent(GameComponentsLookup.SpawnTextEvent); } }
    public bool hasSpawnTextEvent { get { return HasComponent(GameComponentsLookup.SpawnTextEvent); } }

    /// <summary>
    /// Every field is assigned because a pooled instance could carry text from an earlier event.
    /// The string is stored as given, so null or empty text is not filtered here.
    /// </summary>
    public void AddSpawnTextEvent(UnityEngine.Vector3 newPosition, string newText, CombatTextAnimation newTextAnimation) {
        var index = GameComponentsLookup.SpawnTextEvent;
        var component = (SpawnTextEventComponent)CreateComponent(index, typeof(SpawnTextEventComponent));
        component.position = newPosition;
        component.text = newText;
        component.textAnimation = newTextAnimation;
        AddComponent(index, component);
    }

    public void ReplaceSpawnTextEvent(UnityEngine.Vector3 newPosition, string newText, CombatTextAnimation newTextAnimation) {
        var index = GameComponentsLookup.SpawnTextEvent;
        var component = (SpawnTextEventComponent)CreateComponent(index, typeof(SpawnTextEventComponent));
        component.position = newPosition;
        component.text = newText;
        component.textAnimation = newTextAnimation;
        ReplaceComponent(index, component);
    }

    public void RemoveSpawnTextEvent() {
        RemoveComponent(GameComponentsLookup.SpawnTextEvent);
    }

    /// <summary>
    /// Audio flag added and removed through the same guarded setter, so toggling it to its current
    /// value does nothing.
    /// </summary>
    public bool isSpecialAudioPlay {
        get { return HasComponent(GameComponentsLookup.SpecialAudioPlay); }
        set {
            if (value != isSpecialAudioPlay) {
                var index = GameComponentsLookup.SpecialAudioPlay;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : specialAudioPlayComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Holds the five tween parameters; the progress itself is computed elsewhere.
    /// </summary>
    public SpeedTweenComponent speedTween { get { return (SpeedTweenComponent)GetComponent(GameComponentsLookup.SpeedTween); } }
    public bool hasSpeedTween { get { return HasComponent(GameComponentsLookup.SpeedTween); } }

    /// <summary>
    /// Values are copied without validation. For example, AddSpeedTween(0, 10, 2, ease, 0) stores
    /// from 0, to 10, duration 2 and elapsed 0; a zero duration or an elapsed larger than duration
    /// is kept as given.
    /// </summary>
    public void AddSpeedTween(float newFrom, float newTo, float newDuration, EasingFunction.Ease newEase, float newElapsed) {
        var index = GameComponentsLookup.SpeedTween;
        var component = (SpeedTweenComponent)CreateComponent(index, typeof(SpeedTweenComponent));
        component.from = newFrom;
        component.to = newTo;
        component.duration = newDuration;
        component.ease = newEase;
        component.elapsed = newElapsed;
        AddComponent(index, component);
    }

    /// <summary>
    /// Restarting a tween means passing a new elapsed value, usually 0. This method does not reset
    /// elapsed on its own.
    /// </summary>
    public void ReplaceSpeedTween(float newFrom, float newTo, float newDuration, EasingFunction.Ease newEase, float newElapsed) {
        var index = GameComponentsLookup.SpeedTween;
        var component = (SpeedTweenComponent)CreateComponent(index, typeof(SpeedTweenComponent));
        component.from = newFrom;
        component.to = newTo;
        component.duration = newDuration;
        component.ease = newEase;
        component.elapsed = newElapsed;
        ReplaceComponent(index, component);
    }

    public void RemoveSpeedTween() {
        RemoveComponent(GameComponentsLookup.SpeedTween);
    }

    /// <summary>
    /// Flag for blocked spell casting. Since presence is the state, an entity cannot be blocked
    /// twice, and a single false clears the block.
    /// </summary>
    public bool isSpellCastBlocked {
        get { return HasComponent(GameComponentsLookup.SpellCastBlocked); }
        set {
            if (value != isSpellCastBlocked) {
                var index = GameComponentsLookup.SpellCastBlocked;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : spellCastBlockedComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Bundles the slot, input action ID, direction, lifetime and processed flag into one
    /// component.
    /// </summary>
    public SpellCommandComponent spellCommand { get { return (SpellCommandComponent)GetComponent(GameComponentsLookup.SpellCommand); } }
    public bool hasSpellCommand { get { return HasComponent(GameComponentsLookup.SpellCommand); } }

    /// <summary>
    /// All five fields are set on each add, including processed. Passing false creates an unhandled
    /// command, and a pooled instance never leaks an old processed value.
    /// </summary>
    public void AddSpellCommand(int newSpellSlot, int newSpellInputActionID, UnityEngine.Vector3 newDirection, float newLifetime, bool newProcessed) {
        var index = GameComponentsLookup.SpellCommand;
        var component = (SpellCommandComponent)CreateComponent(index, typeof(SpellCommandComponent));
        component.spellSlot = newSpellSlot;
        component.spellInputActionID = newSpellInputActionID;
        component.direction = newDirection;
        component.lifetime = newLifetime;
        component.processed = newProcessed;
        AddComponent(index, component);
    }

    /// <summary>
    /// Replacing rewrites all five fields at once. To change only processed, pass the other four
    /// values back from spellCommand.
    /// </summary>
    public void ReplaceSpellCommand(int newSpellSlot, int newSpellInputActionID, UnityEngine.Vector3 newDirection, float newLifetime, bool newProcessed) {
        var index = GameComponentsLookup.SpellCommand;
        var component = (SpellCommandComponent)CreateComponent(index, typeof(SpellCommandComponent));
        component.spellSlot = newSpellSlot;
        component.spellInputActionID = newSpellInputActionID;
        component.direction = newDirection;
        component.lifetime = newLifetime;
        component.processed = newProcessed;
        ReplaceComponent(index, component);
    }

    public void RemoveSpellCommand() {
        RemoveComponent(GameComponentsLookup.SpellCommand);
    }

    /// <summary>
    /// Wraps a SpellConfig. The getter throws when the component is absent, so check hasSpellConfig
    /// first.
    /// </summary>
    public SpellConfigComponent spellConfig { get { return (SpellConfigComponent)GetComponent(GameComponentsLookup.SpellConfig); } }
    public bool hasSpellConfig { get { return HasComponent(GameComponentsLookup.SpellConfig); } }

    public void AddSpellConfig(SpellConfig newValue) {
        var index = GameComponentsLookup.SpellConfig;
        var component = (SpellConfigComponent)CreateComponent(index, typeof(SpellConfigComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceSpellConfig(SpellConfig newValue) {
        var index = GameComponentsLookup.SpellConfig;
        var component = (SpellConfigComponent)CreateComponent(index, typeof(SpellConfigComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveSpellConfig() {
        RemoveComponent(GameComponentsLookup.SpellConfig);
    }

    /// <summary>
    /// Holds a SpellLevelConfig, the same type that SpellReference keeps in its spell field.
    /// </summary>
    public SpellLevelConfigComponent spellLevelConfig { get { return (SpellLevelConfigComponent)GetComponent(GameComponentsLookup.SpellLevelConfig); } }
    public bool hasSpellLevelConfig { get { return HasComponent(GameComponentsLookup.SpellLevelConfig); } }

    public void AddSpellLevelConfig(SpellLevelConfig newValue) {
        var index = GameComponentsLookup.SpellLevelConfig;
        var component = (SpellLevelConfigComponent)CreateComponent(index, typeof(SpellLevelConfigComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceSpellLevelConfig(SpellLevelConfig newValue) {
        var index = GameComponentsLookup.SpellLevelConfig;
        var component = (SpellLevelConfigComponent)CreateComponent(index, typeof(SpellLevelConfigComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveSpellLevelConfig() {
        RemoveComponent(GameComponentsLookup.SpellLevelConfig);
    }

    /// <summary>
    /// Pairs an owning GameEntity with a SpellLevelConfig in the fields owner and spell.
    /// </summary>
    public SpellReferenceComponent spellReference { get { return (SpellReferenceComponent)GetComponent(GameComponentsLookup.SpellReference); } }
    public bool hasSpellReference { get { return HasComponent(GameComponentsLookup.SpellReference); } }

    /// <summary>
    /// Both fields are written before AddComponent, so reactive systems see a complete pair.
    /// Entitas throws if the entity already has a SpellReference.
    /// </summary>
    public void AddSpellReference(GameEntity newOwner, SpellLevelConfig newSpell) {
        var index = GameComponentsLookup.SpellReference;
        var component = (SpellReferenceComponent)CreateComponent(index, typeof(SpellReferenceComponent));
        component.owner = newOwner;
        component.spell = newSpell;
        AddComponent(index, component);
    }
}

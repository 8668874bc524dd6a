/*
 * Typed accessors over the index-based component storage of an Entitas entity. Each component gets
 * a getter that casts GetComponent at its GameComponentsLookup index, a has-check, and either Add,
 * Replace and Remove methods or, for field-less components, an isX boolean. Add and Replace both
 * obtain an instance through CreateComponent, fill its fields, then hand it to AddComponent or
 * ReplaceComponent, so values are in place before the entity reports the change. Components
 * holding listener lists get extra overloads that add or remove one listener and re-store the
 * list. Callers must check hasX before reading, adding or removing, because the base methods
 * reject those calls in the wrong state.
 */
using ProjectStar;
public sealed partial class GameEntity : Entitas.Entity, IAoeCastingHitEntity, IAoeColliderTypeEntity, IAoeCollisionEntity, IAoeInfoEntity, IAoeTickEntity, IAoeTickingHitEntity, IAttackEventInfoEntity, ICombatAgentEntity, ICombatAgentListEntity, ICombatLogEntity, ICombatProxyAgentEntity, ICulledVisualsEntity, IDestroyedEntity, IDirectionEntity, IEnemyAllegianceEntity, IEnemyOwnedProxyEntity, IFadeDurationEntity, IGameEntityIdEntity, IHitTargetEntity, IIdEntity, IInactiveEntity, IInputStateCommandEntity, IIntCounterEntity, IInteractCommandEntity, IInteractCommandUpdateEntity, IManaEntity, IOnReviveCallbackEntity, IPlayerAllegianceEntity, IPlayerOwnedProxyEntity, IPositionAttachEntity, IPositionEntity, IProjectileInfoEntity, IProjectileReferenceEntity, IProxyTargetAlliesEntity, IProxyTargetEnemiesEntity, IProxyTargetSelfEntity, IShipCannonAttackConfigEntity, IShipSpecialAttackConfigEntity, ISourceEntity, ISourceTransformEntity, ISpawnerOverrideDurationEntity, ISpawnTableItemEntity, ITargetEntity, ITargetListEntity, ITargetPositionEntity, ITargetTransformEntity, ITimedBuffEntity, ITimerCallbackEntity, ITimerEntity, ITransformEntity {

    /// <summary>
    /// Casts the component in slot 0 to its concrete type; Entitas GetComponent throws when the
    /// slot is empty, so read this only after hasActiveScreenEffectPlayer is true. Don't keep the
    /// returned object, because after a replace or remove it goes back to the pool and can be
    /// handed to another entity.
    /// </summary>
    public ActiveScreenEffectPlayerComponent activeScreenEffectPlayer { get { return (ActiveScreenEffectPlayerComponent)GetComponent(GameComponentsLookup.ActiveScreenEffectPlayer); } }
    /// <summary>
    /// Check this before the getter, AddActiveScreenEffectPlayer or RemoveActiveScreenEffectPlayer,
    /// since each of those assumes a known presence state.
    /// </summary>
    public bool hasActiveScreenEffectPlayer { get { return HasComponent(GameComponentsLookup.ActiveScreenEffectPlayer); } }

    /// <summary>
    /// CreateComponent returns a pooled instance when the pool has one, otherwise a new one; value
    /// is overwritten here before AddComponent, so a pooled instance's old value does not carry
    /// over. AddComponent fails if the entity already has this component; use Replace when presence
    /// is unknown.
    /// </summary>
    public void AddActiveScreenEffectPlayer(ScreenEffectPlayer newValue) {
        var index = GameComponentsLookup.ActiveScreenEffectPlayer;
        var component = (ActiveScreenEffectPlayerComponent)CreateComponent(index, typeof(ActiveScreenEffectPlayerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Unlike Add, this works whether or not the component is present: Entitas ReplaceComponent
    /// fills an empty slot, and otherwise swaps in the new instance and returns the old one to the
    /// pool. Because a fresh instance is built every time, code that cached the old component
    /// object will not see the new value.
    /// </summary>
    public void ReplaceActiveScreenEffectPlayer(ScreenEffectPlayer newValue) {
        var index = GameComponentsLookup.ActiveScreenEffectPlayer;
        var component = (ActiveScreenEffectPlayerComponent)CreateComponent(index, typeof(ActiveScreenEffectPlayerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    /// <summary>
    /// RemoveComponent requires the component to be present, and returns the removed instance to
    /// the pool.
    /// </summary>
    public void RemoveActiveScreenEffectPlayer() {
        RemoveComponent(GameComponentsLookup.ActiveScreenEffectPlayer);
    }

    public ActiveWeaponChangedEventComponent activeWeaponChangedEvent { get { return (ActiveWeaponChangedEventComponent)GetComponent(GameComponentsLookup.ActiveWeaponChangedEvent); } }
    public bool hasActiveWeaponChangedEvent { get { return HasComponent(GameComponentsLookup.ActiveWeaponChangedEvent); } }

    /// <summary>
    /// Both fields are written before AddComponent, so anything reacting to the add sees owner and
    /// weapon together, never one without the other.
    /// </summary>
    public void AddActiveWeaponChangedEvent(GameEntity newOwner, Equipment newWeapon) {
        var index = GameComponentsLookup.ActiveWeaponChangedEvent;
        var component = (ActiveWeaponChangedEventComponent)CreateComponent(index, typeof(ActiveWeaponChangedEventComponent));
        component.owner = newOwner;
        component.weapon = newWeapon;
        AddComponent(index, component);
    }

    /// <summary>
    /// Both values must be passed even when only one changes; pass the current owner or weapon from
    /// activeWeaponChangedEvent to keep it.
    /// </summary>
    public void ReplaceActiveWeaponChangedEvent(GameEntity newOwner, Equipment newWeapon) {
        var index = GameComponentsLookup.ActiveWeaponChangedEvent;
        var component = (ActiveWeaponChangedEventComponent)CreateComponent(index, typeof(ActiveWeaponChangedEventComponent));
        component.owner = newOwner;
        component.weapon = newWeapon;
        ReplaceComponent(index, component);
    }

    public void RemoveActiveWeaponChangedEvent() {
        RemoveComponent(GameComponentsLookup.ActiveWeaponChangedEvent);
    }

    /// <summary>
    /// Flag components carry no data, so presence alone is the state: the getter is HasComponent,
    /// and the setter adds or removes the component instead of storing a value.
    /// </summary>
    public bool isAddPlayerEvent {
        get { return HasComponent(GameComponentsLookup.AddPlayerEvent); }
        set {
            // Setting the value the entity already has does nothing; without this check, setting
            // true twice would reach AddComponent on an occupied slot and setting false twice
            // would reach RemoveComponent on an empty one.
            if (value != isAddPlayerEvent) {
                var index = GameComponentsLookup.AddPlayerEvent;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    // A pooled instance is reused when the pool has one; otherwise the
                    // addPlayerEventComponent instance is added. AddPlayerEventComponent has no
                    // fields, so sharing one instance leaves no per-entity data to mix up.
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : addPlayerEventComponent;
                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    public AdvancedStatModifiersComponent advancedStatModifiers { get { return (AdvancedStatModifiersComponent)GetComponent(GameComponentsLookup.AdvancedStatModifiers); } }
    public bool hasAdvancedStatModifiers { get { return HasComponent(GameComponentsLookup.AdvancedStatModifiers); } }

    public void AddAdvancedStatModifiers(AdvancedStats newValue) {
        var index = GameComponentsLookup.AdvancedStatModifiers;
        var component = (AdvancedStatModifiersComponent)CreateComponent(index, typeof(AdvancedStatModifiersComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceAdvancedStatModifiers(AdvancedStats newValue) {
        var index = GameComponentsLookup.AdvancedStatModifiers;
        var component = (AdvancedStatModifiersComponent)CreateComponent(index, typeof(AdvancedStatModifiersComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveAdvancedStatModifiers() {
        RemoveComponent(GameComponentsLookup.AdvancedStatModifiers);
    }

    public AgentDestinationComponent agentDestination { get { return (AgentDestinationComponent)GetComponent(GameComponentsLookup.AgentDestination); } }
    public bool hasAgentDestination { get { return HasComponent(GameComponentsLookup.AgentDestination); } }

    /// <summary>
    /// UnityEngine.Vector3 is a struct, so the component gets its own copy; changing the caller's
    /// vector afterwards does not change the stored destination.
    /// </summary>
    public void AddAgentDestination(UnityEngine.Vector3 newValue) {
        var index = GameComponentsLookup.AgentDestination;
        var component = (AgentDestinationComponent)CreateComponent(index, typeof(AgentDestinationComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceAgentDestination(UnityEngine.Vector3 newValue) {
        var index = GameComponentsLookup.AgentDestination;
        var component = (AgentDestinationComponent)CreateComponent(index, typeof(AgentDestinationComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveAgentDestination() {
        RemoveComponent(GameComponentsLookup.AgentDestination);
    }

    public AgentPreviousDestinationComponent agentPreviousDestination { get { return (AgentPreviousDestinationComponent)GetComponent(GameComponentsLookup.AgentPreviousDestination); } }
    public bool hasAgentPreviousDestination { get { return HasComponent(GameComponentsLookup.AgentPreviousDestination); } }

    /// <summary>
    /// AgentPreviousDestination (index 5) is a separate slot from AgentDestination (index 4), so
    /// replacing one never touches the other; to update both, call both Replace methods.
    /// </summary>
    public void AddAgentPreviousDestination(UnityEngine.Vector3 newValue) {
        var index = GameComponentsLookup.AgentPreviousDestination;
        var component = (AgentPreviousDestinationComponent)CreateComponent(index, typeof(AgentPreviousDestinationComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceAgentPreviousDestination(UnityEngine.Vector3 newValue) {
        var index = GameComponentsLookup.AgentPreviousDestination;
        var component = (AgentPreviousDestinationComponent)CreateComponent(index, typeof(AgentPreviousDestinationComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveAgentPreviousDestination() {
        RemoveComponent(GameComponentsLookup.AgentPreviousDestination);
    }

    public AnchorPosOffsetComponent anchorPosOffset { get { return (AnchorPosOffsetComponent)GetComponent(GameComponentsLookup.AnchorPosOffset); } }
    public bool hasAnchorPosOffset { get { return HasComponent(GameComponentsLookup.AnchorPosOffset); } }

    /// <summary>
    /// UnityEngine.Vector2 is a struct too, so the offset is stored by value and later edits to the
    /// caller's vector have no effect on the component.
    /// </summary>
    public void AddAnchorPosOffset(UnityEngine.Vector2 newValue) {
        var index = GameComponentsLookup.AnchorPosOffset;
        var component = (AnchorPosOffsetComponent)CreateComponent(index, typeof(AnchorPosOffsetComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceAnchorPosOffset(UnityEngine.Vector2 newValue) {
        var index = GameComponentsLookup.AnchorPosOffset;
        var component = (AnchorPosOffsetComponent)CreateComponent(index, typeof(AnchorPosOffsetComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveAnchorPosOffset() {
        RemoveComponent(GameComponentsLookup.AnchorPosOffset);
    }

    public AngleOffsetComponent angleOffset { get { return (AngleOffsetComponent)GetComponent(GameComponentsLookup.AngleOffset); } }
    public bool hasAngleOffset { get { return HasComponent(GameComponentsLookup.AngleOffset); } }

    public void AddAngleOffset(float newValue) {
        var index = GameComponentsLookup.AngleOffset;
        var component = (AngleOffsetComponent)CreateComponent(index, typeof(AngleOffsetComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceAngleOffset(float newValue) {
        var index = GameComponentsLookup.AngleOffset;
        var component = (AngleOffsetComponent)CreateComponent(index, typeof(AngleOffsetComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveAngleOffset() {
        RemoveComponent(GameComponentsLookup.AngleOffset);
    }

    public AnimationComponent animation { get { return (AnimationComponent)GetComponent(GameComponentsLookup.Animation); } }
    public bool hasAnimation { get { return HasComponent(GameComponentsLookup.Animation); } }

    /// <summary>
    /// UnityEngine.Animation is a reference type, so the component points at the caller's Animation
    /// object rather than a copy; the entity does not own its lifetime, and destroying that object
    /// elsewhere leaves the component referring to it.
    /// </summary>
    public void AddAnimation(UnityEngine.Animation newValue) {
        var index = GameComponentsLookup.Animation;
        var component = (AnimationComponent)CreateComponent(index, typeof(AnimationComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceAnimation(UnityEngine.Animation newValue) {
        var index = GameComponentsLookup.Animation;
        var component = (AnimationComponent)CreateComponent(index, typeof(AnimationComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveAnimation() {
        RemoveComponent(GameComponentsLookup.Animation);
    }

    /// <summary>
    /// Same flag pattern as isAddPlayerEvent. Example: false to true pops a pooled instance, or
    /// uses animationDoneComponent, and adds it; true to true does nothing; true to false removes
    /// the component and pools it.
    /// </summary>
    public bool isAnimationDone {
        get { return HasComponent(GameComponentsLookup.AnimationDone); }
        set {
            if (value != isAnimationDone) {
                var index = GameComponentsLookup.AnimationDone;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : animationDoneComponent;
                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    public AnimationFlagsComponent animationFlags { get { return (AnimationFlagsComponent)GetComponent(GameComponentsLookup.AnimationFlags); } }
    public bool hasAnimationFlags { get { return HasComponent(GameComponentsLookup.AnimationFlags); } }

    public void AddAnimationFlags(AnimationFlags newValue) {
        var index = GameComponentsLookup.AnimationFlags;
        var component = (AnimationFlagsComponent)CreateComponent(index, typeof(AnimationFlagsComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceAnimationFlags(AnimationFlags newValue) {
        var index = GameComponentsLookup.AnimationFlags;
        var component = (AnimationFlagsComponent)CreateComponent(index, typeof(AnimationFlagsComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveAnimationFlags() {
        RemoveComponent(GameComponentsLookup.AnimationFlags);
    }

    public AnimationProgressComponent animationProgress { get { return (AnimationProgressComponent)GetComponent(GameComponentsLookup.AnimationProgress); } }
    public bool hasAnimationProgress { get { return HasComponent(GameComponentsLookup.AnimationProgress); } }

    public void AddAnimationProgress(float newValue) {
        var index = GameComponentsLookup.AnimationProgress;
        var component = (AnimationProgressComponent)CreateComponent(index, typeof(AnimationProgressComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceAnimationProgress(float newValue) {
        var index = GameComponentsLookup.AnimationProgress;
        var component = (AnimationProgressComponent)CreateComponent(index, typeof(AnimationProgressComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveAnimationProgress() {
        RemoveComponent(GameComponentsLookup.AnimationProgress);
    }

    public AnimatorComponent animator { get { return (AnimatorComponent)GetComponent(GameComponentsLookup.Animator); } }
    public bool hasAnimator { get { return HasComponent(GameComponentsLookup.Animator); } }

    /// <summary>
    /// As with Animation, the Animator is stored by reference, so all readers of this component
    /// share the one Animator object.
    /// </summary>
    public void AddAnimator(UnityEngine.Animator newValue) {
        var index = GameComponentsLookup.Animator;
        var component = (AnimatorComponent)CreateComponent(index, typeof(AnimatorComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceAnimator(UnityEngine.Animator newValue) {
        var index = GameComponentsLookup.Animator;
        var component = (AnimatorComponent)CreateComponent(index, typeof(AnimatorComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveAnimator() {
        RemoveComponent(GameComponentsLookup.Animator);
    }

    public AnyActiveWeaponChangedEventListenerComponent anyActiveWeaponChangedEventListener { get { return (AnyActiveWeaponChangedEventListenerComponent)GetComponent(GameComponentsLookup.AnyActiveWeaponChangedEventListener); } }
    public bool hasAnyActiveWeaponChangedEventListener { get { return HasComponent(GameComponentsLookup.AnyActiveWeaponChangedEventListener); } }

    /// <summary>
    /// Stores the given list object itself, not a copy; the single-listener overloads below change
    /// that same list in place, so a caller that kept its own reference will see those changes.
    /// </summary>
    public void AddAnyActiveWeaponChangedEventListener(System.Collections.Generic.List<IAnyActiveWeaponChangedEventListener> newValue) {
        var index = GameComponentsLookup.AnyActiveWeaponChangedEventListener;
        var component = (AnyActiveWeaponChangedEventListenerComponent)CreateComponent(index, typeof(AnyActiveWeaponChangedEventListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceAnyActiveWeaponChangedEventListener(System.Collections.Generic.List<IAnyActiveWeaponChangedEventListener> newValue) {
        var index = GameComponentsLookup.AnyActiveWeaponChangedEventListener;
        var component = (AnyActiveWeaponChangedEventListenerComponent)CreateComponent(index, typeof(AnyActiveWeaponChangedEventListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveAnyActiveWeaponChangedEventListener() {
        RemoveComponent(GameComponentsLookup.AnyActiveWeaponChangedEventListener);
    }

    /// <summary>
    /// Reuses the existing list when the component is present, or starts a new one. Example: with
    /// no component, the first call builds a list holding value and Replace adds the component; a
    /// second call appends to that same list. Adding the same listener twice stores it twice.
    /// </summary>
    public void AddAnyActiveWeaponChangedEventListener(IAnyActiveWeaponChangedEventListener value) {
        var listeners = hasAnyActiveWeaponChangedEventListener
            ? anyActiveWeaponChangedEventListener.value
            : new System.Collections.Generic.List<IAnyActiveWeaponChangedEventListener>();
        listeners.Add(value);
        // Replace runs even when the list is the same object, so the entity reports a replacement
        // and anything reacting to this component sees the new listener; changing the list alone
        // would not raise any Entitas change event.
        ReplaceAnyActiveWeaponChangedEventListener(listeners);
    }

    /// <summary>
    /// Reads the component without checking hasAnyActiveWeaponChangedEventListener, so the entity
    /// must already have it. List.Remove drops only the first matching entry, and does nothing if
    /// value is not in the list.
    /// </summary>
    public void RemoveAnyActiveWeaponChangedEventListener(IAnyActiveWeaponChangedEventListener value, bool removeComponentWhenEmpty = true) {
        var listeners = anyActiveWeaponChangedEventListener.value;
        listeners.Remove(value);
        // Example: with one listener and the default true, the list becomes empty and the
        // component is removed; passing false keeps the component with an empty list. A list that
        // still has entries is always re-stored through Replace.
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            RemoveAnyActiveWeaponChangedEventListener();
        } else {
            ReplaceAnyActiveWeaponChangedEventListener(listeners);
        }
    }

    public AnyShipEnterBlockedListenerComponent anyShipEnterBlockedListener { get { return (AnyShipEnterBlockedListenerComponent)GetComponent(GameComponentsLookup.AnyShipEnterBlockedListener); } }
    public bool hasAnyShipEnterBlockedListener { get { return HasComponent(GameComponentsLookup.AnyShipEnterBlockedListener); } }

    public void AddAnyShipEnterBlockedListener(System.Collections.Generic.List<IAnyShipEnterBlockedListener> newValue) {
        var index = GameComponentsLookup.AnyShipEnterBlockedListener;
        var component = (AnyShipEnterBlockedListenerComponent)CreateComponent(index, typeof(AnyShipEnterBlockedListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceAnyShipEnterBlockedListener(System.Collections.Generic.List<IAnyShipEnterBlockedListener> newValue) {
        var index = GameComponentsLookup.AnyShipEnterBlockedListener;
        var component = (AnyShipEnterBlockedListenerComponent)CreateComponent(index, typeof(AnyShipEnterBlockedListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveAnyShipEnterBlockedListener() {
        RemoveComponent(GameComponentsLookup.AnyShipEnterBlockedListener);
    }

    /// <summary>
    /// Same add-one pattern for index 14: the existing list is extended in place and then
    /// re-stored, so the change is reported.
    /// </summary>
    public void AddAnyShipEnterBlockedListener(IAnyShipEnterBlockedListener value) {
        var listeners = hasAnyShipEnterBlockedListener
            ? anyShipEnterBlockedListener.value
            : new System.Collections.Generic.List<IAnyShipEnterBlockedListener>();
        listeners.Add(value);
        ReplaceAnyShipEnterBlockedListener(listeners);
    }

    /// <summary>
    /// Same precondition as the weapon listener removal: the component must be present. Removing
    /// the last listener removes the component unless removeComponentWhenEmpty is false.
    /// </summary>
    public void RemoveAnyShipEnterBlockedListener(IAnyShipEnterBlockedListener value, bool removeComponentWhenEmpty = true) {
        var listeners = anyShipEnterBlockedListener.value;
        listeners.Remove(value);
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            RemoveAnyShipEnterBlockedListener();
        } else {
            ReplaceAnyShipEnterBlockedListener(listeners);
        }
    }

    public AnyShipEnterBlockedRemovedListenerComponent anyShipEnterBlockedRemovedListener { get { return (AnyShipEnterBlockedRemovedListenerComponent)GetComponent(GameComponentsLookup.AnyShipEnterBlockedRemovedListener); } }
    public bool hasAnyShipEnterBlockedRemovedListener { get { return HasComponent(GameComponentsLookup.AnyShipEnterBlockedRemovedListener); } }

    public void AddAnyShipEnterBlockedRemovedListener(System.Collections.Generic.List<IAnyShipEnterBlockedRemovedListener> newValue) {
        var index = GameComponentsLookup.AnyShipEnterBlockedRemovedListener;
        var component = (AnyShipEnterBlockedRemovedListenerComponent)CreateComponent(index, typeof(AnyShipEnterBlockedRemovedListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceAnyShipEnterBlockedRemovedListener(System.Collections.Generic.List<IAnyShipEnterBlockedRemovedListener> newValue) {
        var index = GameComponentsLookup.AnyShipEnterBlockedRemovedListener;
        var component = (AnyShipEnterBlockedRemovedListenerComponent)CreateComponent(index, typeof(AnyShipEnterBlockedRemovedListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveAnyShipEnterBlockedRemovedListener() {
        RemoveComponent(GameComponentsLookup.AnyShipEnterBlockedRemovedListener);
    }

    /// <summary>
    /// Index 15 keeps its own list, separate from index 14's, so registering a listener here does
    /// not add it to the index 14 list.
    /// </summary>
    public void AddAnyShipEnterBlockedRemovedListener(IAnyShipEnterBlockedRemovedListener value) {
        var listeners = hasAnyShipEnterBlockedRemovedListener
            ? anyShipEnterBlockedRemovedListener.value
            : new System.Collections.Generic.List<IAnyShipEnterBlockedRemovedListener>();
        listeners.Add(value);
        ReplaceAnyShipEnterBlockedRemovedListener(listeners);
    }

    public void RemoveAnyShipEnterBlockedRemovedListener(IAnyShipEnterBlockedRemovedListener value, bool removeComponentWhenEmpty = true) {
        var listeners = anyShipEnterBlockedRemovedListener.value;
        listeners.Remove(value);
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            RemoveAnyShipEnterBlockedRemovedListener();
        } else {
            ReplaceAnyShipEnterBlockedRemovedListener(listeners);
        }
    }

    /// <summary>
    /// Setting false removes the component from index 16; the removed instance goes back to the
    /// pool, and a later set to true pops it from there instead of using aoeCastingHitComponent.
    /// </summary>
    public bool isAoeCastingHit {
        get { return HasComponent(GameComponentsLookup.AoeCastingHit); }
        set {
            if (value != isAoeCastingHit) {
                var index = GameComponentsLookup.AoeCastingHit;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : aoeCastingHitComponent;
                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    public AoeColliderTypeComponent aoeColliderType { get { return (AoeColliderTypeComponent)GetComponent(GameComponentsLookup.AoeColliderType); } }
    public bool hasAoeColliderType { get { return HasComponent(GameComponentsLookup.AoeColliderType); } }

    public void AddAoeColliderType(AoeColliderType newValue) {
        var index = GameComponentsLookup.AoeColliderType;
        var component = (AoeColliderTypeComponent)CreateComponent(index, typeof(AoeColliderTypeComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceAoeColliderType(AoeColliderType newValue) {
        var index = GameComponentsLookup.AoeColliderType;
        var component = (AoeColliderTypeComponent)CreateComponent(index, typeof(AoeColliderTypeComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveAoeColliderType() {
        RemoveComponent(GameComponentsLookup.AoeColliderType);
    }

    /// <summary>
    /// Toggles the flag at index 18; reading isAoeCollision is just a presence check, so it has no
    /// value to read beyond true or false.
    /// </summary>
    public bool isAoeCollision {
        get { return HasComponent(GameComponentsLookup.AoeCollision); }
        set {
            if (value != isAoeCollision) {
                var index = GameComponentsLookup.AoeCollision;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : aoeCollisionComponent;
                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    public AoeInfoComponent aoeInfo { get { return (AoeInfoComponent)GetComponent(GameComponentsLookup.AoeInfo); } }
    public bool hasAoeInfo { get { return HasComponent(GameComponentsLookup.AoeInfo); } }

    public void AddAoeInfo(AoeInfo newValue) {
        var index = GameComponentsLookup.AoeInfo;
        var component = (AoeInfoComponent)CreateComponent(index, typeof(AoeInfoComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceAoeInfo(AoeInfo newValue) {
        var index = GameComponentsLookup.AoeInfo;
        var component = (AoeInfoComponent)CreateComponent(index, typeof(AoeInfoComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveAoeInfo() {
        RemoveComponent(GameComponentsLookup.AoeInfo);
    }

    /// <summary>
    /// isAoeTick (index 20) and isAoeTickingHit (index 21) are independent slots, so an entity can
    /// carry either, both or neither, and setting one never changes the other.
    /// </summary>
    public bool isAoeTick {
        get { return HasComponent(GameComponentsLookup.AoeTick); }
        set {
            if (value != isAoeTick) {
                var index = GameComponentsLookup.AoeTick;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : aoeTickComponent;
                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Like the other flags, a repeated assignment is ignored by the comparison above, so code can
    /// set this every frame without hitting the add or remove rules.
    /// </summary>
    public bool isAoeTickingHit {
        get { return HasComponent(GameComponentsLookup.AoeTickingHit); }
        set {
            if (value != isAoeTickingHit) {
                var index = GameComponentsLookup.AoeTickingHit;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : aoeTickingHitComponent;
                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    public ArtPrefabReferenceComponent artPrefabReference { get { return (ArtPrefabReferenceComponent)GetComponent(GameComponentsLookup.ArtPrefabReference); } }
    public bool hasArtPrefabReference { get { return HasComponent(GameComponentsLookup.ArtPrefabReference); } }

    public void AddArtPrefabReference(ArtPrefabReference newValue) {
        var index = GameComponentsLookup.ArtPrefabReference;
        var component = (ArtPrefabReferenceComponent)CreateComponent(index, typeof(ArtPrefabReferenceComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceArtPrefabReference(ArtPrefabReference newValue) {
        var index = GameComponentsLookup.ArtPrefabReference;
        var component = (ArtPrefabReferenceComponent)CreateComponent(index, typeof(ArtPrefabReferenceComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveArtPrefabReference() {
        RemoveComponent(GameComponentsLookup.ArtPrefabReference);
    }

    public AttachableFloatComponent attachableFloat { get { return (AttachableFloatComponent)GetComponent(GameComponentsLookup.AttachableFloat); } }
    public bool hasAttachableFloat { get { return HasComponent(GameComponentsLookup.AttachableFloat); } }

    /// <summary>
    /// This component names its field attachableFloat rather than value, so a read goes through
    /// attachableFloat.attachableFloat; the GameObject is stored by reference.
    /// </summary>
    public void AddAttachableFloat(UnityEngine.GameObject newAttachableFloat) {
        var index = GameComponentsLookup.AttachableFloat;
        var component = (AttachableFloatComponent)CreateComponent(index, typeof(AttachableFloatComponent));
        component.attachableFloat = newAttachableFloat;
        AddComponent(index, component);
    }

    public void ReplaceAttachableFloat(UnityEngine.GameObject newAttachableFloat) {
        var index = GameComponentsLookup.AttachableFloat;
        var component = (AttachableFloatComponent)CreateComponent(index, typeof(AttachableFloatComponent));
        component.attachableFloat = newAttachableFloat;
        ReplaceComponent(index, component);
    }

    public void RemoveAttachableFloat() {
        RemoveComponent(GameComponentsLookup.AttachableFloat);
    }

    /// <summary>
    /// Flag at index 24; the fallback instance is attachedProjectileComponent, used only when the
    /// pool for this index is empty.
    /// </summary>
    public bool isAttachedProjectile {
        get { return HasComponent(GameComponentsLookup.AttachedProjectile); }
        set {
            if (value != isAttachedProjectile) {
                var index = GameComponentsLookup.AttachedProjectile;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : attachedProjectileComponent;
                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    public AttachedVfxTrackerComponent attachedVfxTracker { get { return (AttachedVfxTrackerComponent)GetComponent(GameComponentsLookup.AttachedVfxTracker); } }
    public bool hasAttachedVfxTracker { get { return HasComponent(GameComponentsLookup.AttachedVfxTracker); } }

    /// <summary>
    /// Stores the dictionary by reference; entries added or removed later change what the component
    /// holds without any Replace, so no change event fires for them.
    /// </summary>
    public void AddAttachedVfxTracker(System.Collections.Generic.Dictionary<string, UnityEngine.GameObject> newValue) {
        var index = GameComponentsLookup.AttachedVfxTracker;
        var component = (AttachedVfxTrackerComponent)CreateComponent(index, typeof(AttachedVfxTrackerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceAttachedVfxTracker(System.Collections.Generic.Dictionary<string, UnityEngine.GameObject> newValue) {
        var index = GameComponentsLookup.AttachedVfxTracker;
        var component = (AttachedVfxTrackerComponent)CreateComponent(index, typeof(AttachedVfxTrackerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveAttachedVfxTracker() {
        RemoveComponent(GameComponentsLookup.AttachedVfxTracker);
    }

    public AttackAnimationComponent attackAnimation { get { return (AttackAnimationComponent)GetComponent(GameComponentsLookup.AttackAnimation); } }
    public bool hasAttackAnimation { get { return HasComponent(GameComponentsLookup.AttackAnimation); } }

    /// <summary>
    /// All three parameters are floats, so swapped arguments still compile; the order is
    /// pre-attack, during, then post-attack duration, matching the three fields written below.
    /// </summary>
    public void AddAttackAnimation(float newPreAttackDuration, float newDuringAttack, float newPostAttackDuration) {
        var index = GameComponentsLookup.AttackAnimation;
        var component = (AttackAnimationComponent)CreateComponent(index, typeof(AttackAnimationComponent));
        component.preAttackDuration = newPreAttackDuration;
        component.duringAttack = newDuringAttack;
        component.postAttackDuration = newPostAttackDuration;
        AddComponent(index, component);
    }

    /// <summary>
    /// All three durations must be passed even to change one; pass the others back from the current
    /// attackAnimation to keep them.
    /// </summary>
    public void ReplaceAttackAnimation(float newPreAttackDuration, float newDuringAttack, float newPostAttackDuration) {
        var index = GameComponentsLookup.AttackAnimation;
        var component = (AttackAnimationComponent)CreateComponent(index, typeof(AttackAnimationComponent));
        component.preAttackDuration = newPreAttackDuration;
        component.duringAttack = newDuringAttack;
        component.postAttackDuration = newPostAttackDuration;
        ReplaceComponent(index, component);
    }

    public void RemoveAttackAnimation() {
        RemoveComponent(GameComponentsLookup.AttackAnimation);
    }

    public AttackCommandComponent attackCommand { get { return (AttackCommandComponent)GetComponent(GameComponentsLookup.AttackCommand); } }
    public bool hasAttackCommand { get { return HasComponent(GameComponentsLookup.AttackCommand); } }

    /// <summary>
    /// lifetime and processed live inside the component, so assigning to attackCommand's fields
    /// directly bypasses Entitas change reporting; ReplaceAttackCommand with all three values
    /// builds a new component and reports the change.
    /// </summary>
    public void AddAttackCommand(UnityEngine.Vector3 newDirection, float newLifetime, bool newProcessed) {
        var index = GameComponentsLookup.AttackCommand;
        var component = (AttackCommandComponent)CreateComponent(index, typeof(AttackCommandComponent));
        component.direction = newDirection;
        component.lifetime = newLifetime;
        component.processed = newProcessed;
        AddComponent(index, component);
    }

    /// <summary>
    /// To flip processed alone, pass the current direction and lifetime from attackCommand together
    /// with the new flag.
    /// </summary>
    public void ReplaceAttackCommand(UnityEngine.Vector3 newDirection, float newLifetime, bool newProcessed) {
        var index = GameComponentsLookup.AttackCommand;
        var component = (AttackCommandComponent)CreateComponent(index, typeof(AttackCommandComponent));
        component.direction = newDirection;
        component.lifetime = newLifetime;
        component.processed = newProcessed;
        ReplaceComponent(index, component);
    }

    public void RemoveAttackCommand() {
        RemoveComponent(GameComponentsLookup.AttackCommand);
    }

    /// <summary>
    /// Flag at index 28, toggled the same way; as with every flag setter, the component is only
    /// added when the value actually changes from false to true.
    /// </summary>
    public bool isAttackDoHit {
        get { return HasComponent(GameComponentsLookup.AttackDoHit); }
        set {
            if (value != isAttackDoHit) {
                var index = GameComponentsLookup.AttackDoHit;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : attackDoHitComponent;
                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Casts index 29 to AttackEventInfoComponent, giving attackAngle and attackDuration; like the
    /// other getters it needs the component to be present before it is read.
    /// </summary>
    public AttackEventInfoComponent attackEventInfo { get { return (AttackEventInfoComponent)GetComponent(GameComponentsLookup.AttackEventInfo); } }
}

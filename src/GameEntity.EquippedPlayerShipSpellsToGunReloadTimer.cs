using ProjectStar;
public sealed partial class GameEntity {

    /// <summary>
    /// Index 96 must match the slot that the component lookup gives to
    /// EquippedPlayerShipSpellsComponent. Every accessor in this file pairs a fixed index with one
    /// component type in the same way, and a mismatched number makes the cast fail at runtime.
    /// </summary>
    public EquippedPlayerShipSpellsComponent equippedPlayerShipSpells { get { return (EquippedPlayerShipSpellsComponent)GetComponent(96); } }
    public bool hasEquippedPlayerShipSpells { get { return HasComponent(96); } }

    public void AddEquippedPlayerShipSpells(EquippedSpells newValue) {
        var index = 96;
        // CreateComponent may return a pooled instance for index 96 rather than a new one, so
        // every field is assigned before the instance is attached. Any field added to the
        // component must be set here and in the matching Replace.
        var component = (EquippedPlayerShipSpellsComponent)CreateComponent(index, typeof(EquippedPlayerShipSpellsComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// A new instance is built and passed to ReplaceComponent instead of editing the current one.
    /// Code that keeps a reference to the old component will not see the new value.
    /// </summary>
    public void ReplaceEquippedPlayerShipSpells(EquippedSpells newValue) {
        var index = 96;
        var component = (EquippedPlayerShipSpellsComponent)CreateComponent(index, typeof(EquippedPlayerShipSpellsComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveEquippedPlayerShipSpells() {
        RemoveComponent(96);
    }

    public EquippedShipBlueprintsComponent equippedShipBlueprints { get { return (EquippedShipBlueprintsComponent)GetComponent(97); } }
    public bool hasEquippedShipBlueprints { get { return HasComponent(97); } }

    public void AddEquippedShipBlueprints(ShipBlueprintCollection newValue) {
        var index = 97;
        var component = (EquippedShipBlueprintsComponent)CreateComponent(index, typeof(EquippedShipBlueprintsComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceEquippedShipBlueprints(ShipBlueprintCollection newValue) {
        var index = 97;
        var component = (EquippedShipBlueprintsComponent)CreateComponent(index, typeof(EquippedShipBlueprintsComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveEquippedShipBlueprints() {
        RemoveComponent(97);
    }

    public EquippedSpellsComponent equippedSpells { get { return (EquippedSpellsComponent)GetComponent(98); } }
    public bool hasEquippedSpells { get { return HasComponent(98); } }

    /// <summary>
    /// The owner is stored next to the spells. Both fields are set on every Add and Replace, and
    /// neither is kept from the previous component.
    /// </summary>
    public void AddEquippedSpells(GameEntity newOwner, EquippedSpells newValue) {
        var index = 98;
        var component = (EquippedSpellsComponent)CreateComponent(index, typeof(EquippedSpellsComponent));
        component.owner = newOwner;
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceEquippedSpells(GameEntity newOwner, EquippedSpells newValue) {
        var index = 98;
        var component = (EquippedSpellsComponent)CreateComponent(index, typeof(EquippedSpellsComponent));
        component.owner = newOwner;
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveEquippedSpells() {
        RemoveComponent(98);
    }

    public bool isFacePlayerWhenFlee {
        get { return HasComponent(99); }
        set {
            // Setting the flag to the value it already has does nothing, so a tag is never added
            // twice or removed when it is absent. The other is* flag properties below follow the
            // same pattern.
            if (value != isFacePlayerWhenFlee) {
                var index = 99;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    // A pooled instance for index 99 is reused when one is available. Otherwise
                    // the shared facePlayerWhenFleeComponent instance is used, so every entity
                    // carrying this flag holds the same object. The tag carries no data, so
                    // sharing it is harmless.
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : facePlayerWhenFleeComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    public FacingComponent facing { get { return (FacingComponent)GetComponent(100); } }
    public bool hasFacing { get { return HasComponent(100); } }

    /// <summary>
    /// All three fields are written on every call. A Replace that only means to change value must
    /// still pass the current wasFacingRight and wasFacingBack, or they are overwritten.
    /// </summary>
    public void AddFacing(UnityEngine.Vector3 newValue, bool newWasFacingRight, bool newWasFacingBack) {
        var index = 100;
        var component = (FacingComponent)CreateComponent(index, typeof(FacingComponent));
        component.value = newValue;
        component.wasFacingRight = newWasFacingRight;
        component.wasFacingBack = newWasFacingBack;
        AddComponent(index, component);
    }

    public void ReplaceFacing(UnityEngine.Vector3 newValue, bool newWasFacingRight, bool newWasFacingBack) {
        var index = 100;
        var component = (FacingComponent)CreateComponent(index, typeof(FacingComponent));
        component.value = newValue;
        component.wasFacingRight = newWasFacingRight;
        component.wasFacingBack = newWasFacingBack;
        ReplaceComponent(index, component);
    }

    public void RemoveFacing() {
        RemoveComponent(100);
    }

    public FadeDurationComponent fadeDuration { get { return (FadeDurationComponent)GetComponent(101); } }
    public bool hasFadeDuration { get { return HasComponent(101); } }

    public void AddFadeDuration(float newValue) {
        var index = 101;
        var component = (FadeDurationComponent)CreateComponent(index, typeof(FadeDurationComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceFadeDuration(float newValue) {
        var index = 101;
        var component = (FadeDurationComponent)CreateComponent(index, typeof(FadeDurationComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveFadeDuration() {
        RemoveComponent(101);
    }

    public bool isFinalPoint {
        get { return HasComponent(102); }
        set {
            if (value != isFinalPoint) {
                var index = 102;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : finalPointComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    public FiringPointComponent firingPoint { get { return (FiringPointComponent)GetComponent(103); } }
    public bool hasFiringPoint { get { return HasComponent(103); } }

    public void AddFiringPoint(FiringPoint newValue) {
        var index = 103;
        var component = (FiringPointComponent)CreateComponent(index, typeof(FiringPointComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceFiringPoint(FiringPoint newValue) {
        var index = 103;
        var component = (FiringPointComponent)CreateComponent(index, typeof(FiringPointComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveFiringPoint() {
        RemoveComponent(103);
    }

    public bool isFleeing {
        get { return HasComponent(104); }
        set {
            if (value != isFleeing) {
                var index = 104;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : fleeingComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// FleeingDistanceFromTarget has no Component suffix. The generated names here follow that type
    /// name as it stands.
    /// </summary>
    public FleeingDistanceFromTarget fleeingDistanceFromTarget { get { return (FleeingDistanceFromTarget)GetComponent(105); } }
    public bool hasFleeingDistanceFromTarget { get { return HasComponent(105); } }

    public void AddFleeingDistanceFromTarget(float newValue) {
        var index = 105;
        var component = (FleeingDistanceFromTarget)CreateComponent(index, typeof(FleeingDistanceFromTarget));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceFleeingDistanceFromTarget(float newValue) {
        var index = 105;
        var component = (FleeingDistanceFromTarget)CreateComponent(index, typeof(FleeingDistanceFromTarget));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveFleeingDistanceFromTarget() {
        RemoveComponent(105);
    }

    public bool isFloatBlocked {
        get { return HasComponent(106); }
        set {
            if (value != isFloatBlocked) {
                var index = 106;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : floatBlockedComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    public FloatTransitionEventComponent floatTransitionEvent { get { return (FloatTransitionEventComponent)GetComponent(107); } }
    public bool hasFloatTransitionEvent { get { return HasComponent(107); } }

    public void AddFloatTransitionEvent(FloatTransitionType newTransitionType) {
        var index = 107;
        var component = (FloatTransitionEventComponent)CreateComponent(index, typeof(FloatTransitionEventComponent));
        component.transitionType = newTransitionType;
        AddComponent(index, component);
    }

    public void ReplaceFloatTransitionEvent(FloatTransitionType newTransitionType) {
        var index = 107;
        var component = (FloatTransitionEventComponent)CreateComponent(index, typeof(FloatTransitionEventComponent));
        component.transitionType = newTransitionType;
        ReplaceComponent(index, component);
    }

    public void RemoveFloatTransitionEvent() {
        RemoveComponent(107);
    }

    public bool isFlyingTrait {
        get { return HasComponent(108); }
        set {
            if (value != isFlyingTrait) {
                var index = 108;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : flyingTraitComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    public FoamComponent foam { get { return (FoamComponent)GetComponent(109); } }
    public bool hasFoam { get { return HasComponent(109); } }

    public void AddFoam(UnityEngine.GameObject newValue) {
        var index = 109;
        var component = (FoamComponent)CreateComponent(index, typeof(FoamComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceFoam(UnityEngine.GameObject newValue) {
        var index = 109;
        var component = (FoamComponent)CreateComponent(index, typeof(FoamComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveFoam() {
        RemoveComponent(109);
    }

    public bool isFollowing {
        get { return HasComponent(110); }
        set {
            if (value != isFollowing) {
                var index = 110;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : followingComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    public bool isFreezeFacing {
        get { return HasComponent(111); }
        set {
            if (value != isFreezeFacing) {
                var index = 111;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : freezeFacingComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    public bool isFSMInteractable {
        get { return HasComponent(112); }
        set {
            if (value != isFSMInteractable) {
                var index = 112;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : fSMInteractableComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    public GameDestroyedListenerComponent gameDestroyedListener { get { return (GameDestroyedListenerComponent)GetComponent(113); } }
    public bool hasGameDestroyedListener { get { return HasComponent(113); } }

    public void AddGameDestroyedListener(System.Collections.Generic.List<IGameDestroyedListener> newValue) {
        var index = 113;
        var component = (GameDestroyedListenerComponent)CreateComponent(index, typeof(GameDestroyedListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceGameDestroyedListener(System.Collections.Generic.List<IGameDestroyedListener> newValue) {
        var index = 113;
        var component = (GameDestroyedListenerComponent)CreateComponent(index, typeof(GameDestroyedListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveGameDestroyedListener() {
        RemoveComponent(113);
    }

    /// <summary>
    /// This appends to the list already stored in the component, not to a copy, so anyone holding
    /// that list sees the new listener at once. A fresh list is made only on the first add. The
    /// list is then handed to Replace so that a change is reported for index 113. Adding the same
    /// listener twice puts it in the list twice.
    /// </summary>
    public void AddGameDestroyedListener(IGameDestroyedListener value) {
        var listeners = hasGameDestroyedListener
            ? gameDestroyedListener.value
            : new System.Collections.Generic.List<IGameDestroyedListener>();
        listeners.Add(value);
        ReplaceGameDestroyedListener(listeners);
    }

    /// <summary>
    /// Removing a listener needs the component to be present already. gameDestroyedListener returns
    /// whatever GetComponent(113) gives back and .value is read straight from it, so calling this
    /// before any listener was added fails. Removing a listener that is not in the list leaves
    /// Count as it was, and the list is still handed back through Replace.
    /// </summary>
    public void RemoveGameDestroyedListener(IGameDestroyedListener value, bool removeComponentWhenEmpty = true) {
        var listeners = gameDestroyedListener.value;
        listeners.Remove(value);
        // An empty list removes the whole component by default, so hasGameDestroyedListener turns
        // false after the last listener goes. Passing false keeps the component with an empty
        // list, and the entity still counts as having it.
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            RemoveGameDestroyedListener();
        } else {
            // The same list instance is passed back. Replace is still called after the in-place
            // edit so that the entity reports a change for index 113.
            ReplaceGameDestroyedListener(listeners);
        }
    }

    public GameDifficultyComponent gameDifficulty { get { return (GameDifficultyComponent)GetComponent(114); } }
    public bool hasGameDifficulty { get { return HasComponent(114); } }

    public void AddGameDifficulty(SaveGameDifficulty newValue) {
        var index = 114;
        var component = (GameDifficultyComponent)CreateComponent(index, typeof(GameDifficultyComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceGameDifficulty(SaveGameDifficulty newValue) {
        var index = 114;
        var component = (GameDifficultyComponent)CreateComponent(index, typeof(GameDifficultyComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveGameDifficulty() {
        RemoveComponent(114);
    }

    public GameDifficultyDamageModifierComponent gameDifficultyDamageModifier { get { return (GameDifficultyDamageModifierComponent)GetComponent(115); } }
    public bool hasGameDifficultyDamageModifier { get { return HasComponent(115); } }

    public void AddGameDifficultyDamageModifier(float newValue) {
        var index = 115;
        var component = (GameDifficultyDamageModifierComponent)CreateComponent(index, typeof(GameDifficultyDamageModifierComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceGameDifficultyDamageModifier(float newValue) {
        var index = 115;
        var component = (GameDifficultyDamageModifierComponent)CreateComponent(index, typeof(GameDifficultyDamageModifierComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveGameDifficultyDamageModifier() {
        RemoveComponent(115);
    }

    public GameDifficultyHeathModifierComponent gameDifficultyHeathModifier { get { return (GameDifficultyHeathModifierComponent)GetComponent(116); } }
    public bool hasGameDifficultyHeathModifier { get { return HasComponent(116); } }

    public void AddGameDifficultyHeathModifier(float newValue) {
        var index = 116;
        var component = (GameDifficultyHeathModifierComponent)CreateComponent(index, typeof(GameDifficultyHeathModifierComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceGameDifficultyHeathModifier(float newValue) {
        var index = 116;
        var component = (GameDifficultyHeathModifierComponent)CreateComponent(index, typeof(GameDifficultyHeathModifierComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveGameDifficultyHeathModifier() {
        RemoveComponent(116);
    }

    public GameEntityIdComponent gameEntityId { get { return (GameEntityIdComponent)GetComponent(117); } }
    public bool hasGameEntityId { get { return HasComponent(117); } }

    public void AddGameEntityId(int newValue) {
        var index = 117;
        var component = (GameEntityIdComponent)CreateComponent(index, typeof(GameEntityIdComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceGameEntityId(int newValue) {
        var index = 117;
        var component = (GameEntityIdComponent)CreateComponent(index, typeof(GameEntityIdComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveGameEntityId() {
        RemoveComponent(117);
    }

    public GameOverEventComponent gameOverEvent { get { return (GameOverEventComponent)GetComponent(118); } }
    public bool hasGameOverEvent { get { return HasComponent(118); } }

    public void AddGameOverEvent(float newElapsed) {
        var index = 118;
        var component = (GameOverEventComponent)CreateComponent(index, typeof(GameOverEventComponent));
        component.elapsed = newElapsed;
        AddComponent(index, component);
    }

    public void ReplaceGameOverEvent(float newElapsed) {
        var index = 118;
        var component = (GameOverEventComponent)CreateComponent(index, typeof(GameOverEventComponent));
        component.elapsed = newElapsed;
        ReplaceComponent(index, component);
    }

    public void RemoveGameOverEvent() {
        RemoveComponent(118);
    }

    public GameOverNoSaveOverrideComponent gameOverNoSaveOverride { get { return (GameOverNoSaveOverrideComponent)GetComponent(119); } }
    public bool hasGameOverNoSaveOverride { get { return HasComponent(119); } }

    /// <summary>
    /// The target portal and the override flags are always set together. A Replace needs both
    /// values even when only one of them changes.
    /// </summary>
    public void AddGameOverNoSaveOverride(PortalID newTargetPortal, GameOverOverrideFlags newGameOverOverrideFlags) {
        var index = 119;
        var component = (GameOverNoSaveOverrideComponent)CreateComponent(index, typeof(GameOverNoSaveOverrideComponent));
        component.targetPortal = newTargetPortal;
        component.gameOverOverrideFlags = newGameOverOverrideFlags;
        AddComponent(index, component);
    }

    public void ReplaceGameOverNoSaveOverride(PortalID newTargetPortal, GameOverOverrideFlags newGameOverOverrideFlags) {
        var index = 119;
        var component = (GameOverNoSaveOverrideComponent)CreateComponent(index, typeof(GameOverNoSaveOverrideComponent));
        component.targetPortal = newTargetPortal;
        component.gameOverOverrideFlags = newGameOverOverrideFlags;
        ReplaceComponent(index, component);
    }

    public void RemoveGameOverNoSaveOverride() {
        RemoveComponent(119);
    }

    public bool isGlobalInteractBlocked {
        get { return HasComponent(120); }
        set {
            if (value != isGlobalInteractBlocked) {
                var index = 120;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : globalInteractBlockedComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    public GraphicObjContainerComponent graphicObjContainer { get { return (GraphicObjContainerComponent)GetComponent(121); } }
    public bool hasGraphicObjContainer { get { return HasComponent(121); } }

    public void AddGraphicObjContainer(UnityEngine.GameObject newGraphic) {
        var index = 121;
        var component = (GraphicObjContainerComponent)CreateComponent(index, typeof(GraphicObjContainerComponent));
        component.graphic = newGraphic;
        AddComponent(index, component);
    }

    public void ReplaceGraphicObjContainer(UnityEngine.GameObject newGraphic) {
        var index = 121;
        var component = (GraphicObjContainerComponent)CreateComponent(index, typeof(GraphicObjContainerComponent));
        component.graphic = newGraphic;
        ReplaceComponent(index, component);
    }

    public void RemoveGraphicObjContainer() {
        RemoveComponent(121);
    }

    public GunAmmoComponent gunAmmo { get { return (GunAmmoComponent)GetComponent(122); } }
    public bool hasGunAmmo { get { return HasComponent(122); } }

    /// <summary>
    /// specialAmmoCount is stored separately from the ValueGauge. Both must be supplied on each Add
    /// or Replace.
    /// </summary>
    public void AddGunAmmo(ValueGauge newValue, int newSpecialAmmoCount) {
        var index = 122;
        var component = (GunAmmoComponent)CreateComponent(index, typeof(GunAmmoComponent));
        component.value = newValue;
        component.specialAmmoCount = newSpecialAmmoCount;
        AddComponent(index, component);
    }

    public void ReplaceGunAmmo(ValueGauge newValue, int newSpecialAmmoCount) {
        var index = 122;
        var component = (GunAmmoComponent)CreateComponent(index, typeof(GunAmmoComponent));
        component.value = newValue;
        component.specialAmmoCount = newSpecialAmmoCount;
        ReplaceComponent(index, component);
    }

    public void RemoveGunAmmo() {
        RemoveComponent(122);
    }

    public GunReloadComponent gunReload { get { return (GunReloadComponent)GetComponent(123); } }
    public bool hasGunReload { get { return HasComponent(123); } }

    /// <summary>
    /// All three durations are replaced together on every call.
    /// </summary>
    public void AddGunReload(float newBulletReloadDuration, float newClipReloadDuration, float newStartDelayDuration) {
        var index = 123;
        var component = (GunReloadComponent)CreateComponent(index, typeof(GunReloadComponent));
        component.bulletReloadDuration = newBulletReloadDuration;
        component.clipReloadDuration = newClipReloadDuration;
        component.startDelayDuration = newStartDelayDuration;
        AddComponent(index, component);
    }

    public void ReplaceGunReload(float newBulletReloadDuration, float newClipReloadDuration, float newStartDelayDuration) {
        var index = 123;
        var component = (GunReloadComponent)CreateComponent(index, typeof(GunReloadComponent));
        component.bulletReloadDuration = newBulletReloadDuration;
        component.clipReloadDuration = newClipReloadDuration;
        component.startDelayDuration = newStartDelayDuration;
        ReplaceComponent(index, component);
    }

    public void RemoveGunReload() {
        RemoveComponent(123);
    }

    public GunReloadProgressComponent gunReloadProgress { get { return (GunReloadProgressComponent)GetComponent(124); } }
    public bool hasGunReloadProgress { get { return HasComponent(124); } }

    public void AddGunReloadProgress(float newProgress) {
        var index = 124;
        var component = (GunReloadProgressComponent)CreateComponent(index, typeof(GunReloadProgressComponent));
        component.progress = newProgress;
        AddComponent(index, component);
    }

    public void ReplaceGunReloadProgress(float newProgress) {
        var index = 124;
        var component = (GunReloadProgressComponent)CreateComponent(index, typeof(GunReloadProgressComponent));
        component.progress = newProgress;
        ReplaceComponent(index, component);
    }

    public void RemoveGunReloadProgress() {
        RemoveComponent(124);
    }

    public GunReloadProgressListenerComponent gunReloadProgressListener { get { return (GunReloadProgressListenerComponent)GetComponent(125); } }
    public bool hasGunReloadProgressListener { get { return HasComponent(125); } }

    public void AddGunReloadProgressListener(System.Collections.Generic.List<IGunReloadProgressListener> newValue) {
        var index = 125;
        var component = (GunReloadProgressListenerComponent)CreateComponent(index, typeof(GunReloadProgressListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceGunReloadProgressListener(System.Collections.Generic.List<IGunReloadProgressListener> newValue) {
        var index = 125;
        var component = (GunReloadProgressListenerComponent)CreateComponent(index, typeof(GunReloadProgressListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveGunReloadProgressListener() {
        RemoveComponent(125);
    }

    /// <summary>
    /// The first call creates the list. Later calls mutate the stored list in place and then run
    /// Replace so that a change for index 125 is reported. Duplicates are not filtered out.
    /// </summary>
    public void AddGunReloadProgressListener(IGunReloadProgressListener value) {
        var listeners = hasGunReloadProgressListener
            ? gunReloadProgressListener.value
            : new System.Collections.Generic.List<IGunReloadProgressListener>();
        listeners.Add(value);
        ReplaceGunReloadProgressListener(listeners);
    }

    /// <summary>
    /// This works like RemoveGameDestroyedListener(IGameDestroyedListener, bool) but for index 125.
    /// The component has to be present, because .value is read without checking
    /// hasGunReloadProgressListener. By default the component is removed once the last listener is
    /// gone.
    /// </summary>
    public void RemoveGunReloadProgressListener(IGunReloadProgressListener value, bool removeComponentWhenEmpty = true) {
        var listeners = gunReloadProgressListener.value;
        listeners.Remove(value);
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            RemoveGunReloadProgressListener();
        } else {
            ReplaceGunReloadProgressListener(listeners);
        }
    }

    public GunReloadTimerComponent gunReloadTimer { get { return (GunReloadTimerComponent)GetComponent(126); } }
    public bool hasGunReloadTimer { get { return HasComponent(126); } }

    /// <summary>
    /// All seven fields are assigned before AddComponent, so a reused pooled instance never keeps
    /// an earlier callback or elapsed time. The callback is a delegate reference held by the
    /// component until it is replaced or removed.
    /// </summary>
    public void AddGunReloadTimer(float newTimeElapsed, float newStartDelay, float newTimeDestination, GunReloadStatus newReloadStatus, System.Action newCallback, float newPauseDuration, int newCurrReloadingGunMaxAmmo) {
        var index = 126;
        var component = (GunReloadTimerComponent)CreateComponent(index, typeof(GunReloadTimerComponent));
        component.timeElapsed = newTimeElapsed;
        component.startDelay = newStartDelay;
        component.timeDestination = newTimeDestination;
        component.reloadStatus = newReloadStatus;
        component.callback = newCallback;
        component.pauseDuration = newPauseDuration;
        component.currReloadingGunMaxAmmo = newCurrReloadingGunMaxAmmo;
        AddComponent(index, component);
    }
}

/*
 * Gives GameEntity typed accessors for a run of its components, each keyed by a constant from
 * GameComponentsLookup. Most components that carry data get four pieces: a getter that casts the
 * result of GetComponent, a has-check built on HasComponent, and Add/Replace methods. The
 * Add/Replace methods get an instance from CreateComponent, fill every field from the arguments,
 * then hand it to AddComponent or ReplaceComponent. Remove methods pass only the index. Marker
 * components with no fields are exposed as a single bool property whose setter adds or removes the
 * component, and the members here keep state only through those component slots.
 */
using ProjectStar;
public sealed partial class GameEntity
{
    /// <summary>
    /// Rebuilds the whole reload-timer state in one call by overwriting all seven fields from the
    /// arguments. A caller that changes one value must pass the current values of the other six
    /// back in. newCallback is kept as the delegate instance given, and newCurrReloadingGunMaxAmmo
    /// is stored as is with no range check here.
    /// </summary>
    public void ReplaceGunReloadTimer(float newTimeElapsed, float newStartDelay, float newTimeDestination, GunReloadStatus newReloadStatus, System.Action newCallback, float newPauseDuration, int newCurrReloadingGunMaxAmmo) {
        var index = GameComponentsLookup.GunReloadTimer;
        // The explicit cast assumes CreateComponent returns an object of the requested type; any
        // other type would throw InvalidCastException here, before a single field is set.
        var component = (GunReloadTimerComponent)CreateComponent(index, typeof(GunReloadTimerComponent));
        component.timeElapsed = newTimeElapsed;
        component.startDelay = newStartDelay;
        component.timeDestination = newTimeDestination;
        component.reloadStatus = newReloadStatus;
        component.callback = newCallback;
        component.pauseDuration = newPauseDuration;
        component.currReloadingGunMaxAmmo = newCurrReloadingGunMaxAmmo;
        // All assignments come before this call, so the component passed on is already complete.
        // Moving the call above them would hand over a component whose fields still hold earlier
        // or default values.
        ReplaceComponent(index, component);
    }

    /// <summary>
    /// Takes only the lookup index; no field of the component is read or cleared by this method.
    /// </summary>
    public void RemoveGunReloadTimer() {
        RemoveComponent(GameComponentsLookup.GunReloadTimer);
    }
    /// <summary>
    /// Has no presence check of its own: it simply casts whatever GetComponent returns for this
    /// index, so test hasHealCompletedEvent before reading it.
    /// </summary>
    public HealCompletedEventComponent healCompletedEvent { get { return (HealCompletedEventComponent)GetComponent(GameComponentsLookup.HealCompletedEvent); } }
    public bool hasHealCompletedEvent { get { return HasComponent(GameComponentsLookup.HealCompletedEvent); } }

    /// <summary>
    /// GameEntity is a class, so the component keeps a reference to the same entity object the
    /// caller passed, not a copy of it.
    /// </summary>
    public void AddHealCompletedEvent(GameEntity newHealer) {
        var index = GameComponentsLookup.HealCompletedEvent;
        var component = (HealCompletedEventComponent)CreateComponent(index, typeof(HealCompletedEventComponent));
        component.healer = newHealer;
        AddComponent(index, component);
    }

    /// <summary>
    /// Matches AddHealCompletedEvent line for line except for the last call, which is
    /// ReplaceComponent rather than AddComponent.
    /// </summary>
    public void ReplaceHealCompletedEvent(GameEntity newHealer) {
        var index = GameComponentsLookup.HealCompletedEvent;
        var component = (HealCompletedEventComponent)CreateComponent(index, typeof(HealCompletedEventComponent));
        component.healer = newHealer;
        ReplaceComponent(index, component);
    }

    public void RemoveHealCompletedEvent() {
        RemoveComponent(GameComponentsLookup.HealCompletedEvent);
    }
    /// <summary>
    /// entity.healer returns this entity's HealerComponent, while the healer field inside the heal
    /// event and heal-region components is a GameEntity; the same name refers to different types.
    /// </summary>
    public HealerComponent healer { get { return (HealerComponent)GetComponent(GameComponentsLookup.Healer); } }
    public bool hasHealer { get { return HasComponent(GameComponentsLookup.Healer); } }

    /// <summary>
    /// Four settings go in together: a float factor, an int fixed value, a float interval and the
    /// isHealing flag. None of them is validated, so a zero or negative healInterval reaches the
    /// component unchanged.
    /// </summary>
    public void AddHealer(float newHealFactor, int newHealFixedValue, float newHealInterval, bool newIsHealing) {
        var index = GameComponentsLookup.Healer;
        var component = (HealerComponent)CreateComponent(index, typeof(HealerComponent));
        component.healFactor = newHealFactor;
        component.healFixedValue = newHealFixedValue;
        component.healInterval = newHealInterval;
        component.isHealing = newIsHealing;
        AddComponent(index, component);
    }

    /// <summary>
    /// Every field is rewritten, so toggling only isHealing means passing the other three back in.
    /// For example, with h = healer, call ReplaceHealer(h.healFactor, h.healFixedValue,
    /// h.healInterval, true).
    /// </summary>
    public void ReplaceHealer(float newHealFactor, int newHealFixedValue, float newHealInterval, bool newIsHealing) {
        var index = GameComponentsLookup.Healer;
        var component = (HealerComponent)CreateComponent(index, typeof(HealerComponent));
        component.healFactor = newHealFactor;
        component.healFixedValue = newHealFixedValue;
        component.healInterval = newHealInterval;
        component.isHealing = newIsHealing;
        ReplaceComponent(index, component);
    }

    public void RemoveHealer() {
        RemoveComponent(GameComponentsLookup.Healer);
    }
    /// <summary>
    /// The heal-start and heal-completed events live at separate indices, so nothing here stops an
    /// entity from holding both at once.
    /// </summary>
    public HealStartedEventComponent healStartedEvent { get { return (HealStartedEventComponent)GetComponent(GameComponentsLookup.HealStartedEvent); } }
    public bool hasHealStartedEvent { get { return HasComponent(GameComponentsLookup.HealStartedEvent); } }

    /// <summary>
    /// Stores the healer reference the same way the completed event does; only the lookup index and
    /// the component type differ.
    /// </summary>
    public void AddHealStartedEvent(GameEntity newHealer) {
        var index = GameComponentsLookup.HealStartedEvent;
        var component = (HealStartedEventComponent)CreateComponent(index, typeof(HealStartedEventComponent));
        component.healer = newHealer;
        AddComponent(index, component);
    }

    public void ReplaceHealStartedEvent(GameEntity newHealer) {
        var index = GameComponentsLookup.HealStartedEvent;
        var component = (HealStartedEventComponent)CreateComponent(index, typeof(HealStartedEventComponent));
        component.healer = newHealer;
        ReplaceComponent(index, component);
    }

    public void RemoveHealStartedEvent() {
        RemoveComponent(GameComponentsLookup.HealStartedEvent);
    }
    /// <summary>
    /// Health is a single int inside the component, so the number is read as health.value rather
    /// than from the property itself.
    /// </summary>
    public HealthComponent health { get { return (HealthComponent)GetComponent(GameComponentsLookup.Health); } }
    public bool hasHealth { get { return HasComponent(GameComponentsLookup.Health); } }

    public void AddHealth(int newValue) {
        var index = GameComponentsLookup.Health;
        var component = (HealthComponent)CreateComponent(index, typeof(HealthComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Accepts any int, including zero and negative values. Nothing here compares the value with
    /// healthStat, so any clamping has to happen before this call.
    /// </summary>
    public void ReplaceHealth(int newValue) {
        var index = GameComponentsLookup.Health;
        var component = (HealthComponent)CreateComponent(index, typeof(HealthComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveHealth() {
        RemoveComponent(GameComponentsLookup.Health);
    }
    /// <summary>
    /// The counter is stored as a float while Health is an int, so code moving a value between the
    /// two needs an explicit cast, which truncates (2.9f becomes 2).
    /// </summary>
    public HealthRegenTickCounterComponent healthRegenTickCounter { get { return (HealthRegenTickCounterComponent)GetComponent(GameComponentsLookup.HealthRegenTickCounter); } }
    public bool hasHealthRegenTickCounter { get { return HasComponent(GameComponentsLookup.HealthRegenTickCounter); } }

    public void AddHealthRegenTickCounter(float newValue) {
        var index = GameComponentsLookup.HealthRegenTickCounter;
        var component = (HealthRegenTickCounterComponent)CreateComponent(index, typeof(HealthRegenTickCounterComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceHealthRegenTickCounter(float newValue) {
        var index = GameComponentsLookup.HealthRegenTickCounter;
        var component = (HealthRegenTickCounterComponent)CreateComponent(index, typeof(HealthRegenTickCounterComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveHealthRegenTickCounter() {
        RemoveComponent(GameComponentsLookup.HealthRegenTickCounter);
    }
    public HealthStatComponent healthStat { get { return (HealthStatComponent)GetComponent(GameComponentsLookup.HealthStat); } }
    public bool hasHealthStat { get { return HasComponent(GameComponentsLookup.HealthStat); } }

    /// <summary>
    /// Stores newStat as given; this method neither reads nor changes the Gardaro.IntStat it
    /// receives.
    /// </summary>
    public void AddHealthStat(Gardaro.IntStat newStat) {
        var index = GameComponentsLookup.HealthStat;
        var component = (HealthStatComponent)CreateComponent(index, typeof(HealthStatComponent));
        component.stat = newStat;
        AddComponent(index, component);
    }

    public void ReplaceHealthStat(Gardaro.IntStat newStat) {
        var index = GameComponentsLookup.HealthStat;
        var component = (HealthStatComponent)CreateComponent(index, typeof(HealthStatComponent));
        component.stat = newStat;
        ReplaceComponent(index, component);
    }

    public void RemoveHealthStat() {
        RemoveComponent(GameComponentsLookup.HealthStat);
    }
    /// <summary>
    /// HitStop holds only a float, and HitStopEvent below holds a target GameObject. They are
    /// separate components with separate indices, so either can exist without the other.
    /// </summary>
    public HitStopComponent hitStop { get { return (HitStopComponent)GetComponent(GameComponentsLookup.HitStop); } }
    public bool hasHitStop { get { return HasComponent(GameComponentsLookup.HitStop); } }

    public void AddHitStop(float newValue) {
        var index = GameComponentsLookup.HitStop;
        var component = (HitStopComponent)CreateComponent(index, typeof(HitStopComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceHitStop(float newValue) {
        var index = GameComponentsLookup.HitStop;
        var component = (HitStopComponent)CreateComponent(index, typeof(HitStopComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveHitStop() {
        RemoveComponent(GameComponentsLookup.HitStop);
    }
    public HitStopEventComponent hitStopEvent { get { return (HitStopEventComponent)GetComponent(GameComponentsLookup.HitStopEvent); } }
    public bool hasHitStopEvent { get { return HasComponent(GameComponentsLookup.HitStopEvent); } }

    /// <summary>
    /// The target is a UnityEngine.GameObject rather than a GameEntity. If that object is later
    /// destroyed, the stored reference stays here and compares equal to null under Unity's
    /// overloaded equality.
    /// </summary>
    public void AddHitStopEvent(UnityEngine.GameObject newTarget) {
        var index = GameComponentsLookup.HitStopEvent;
        var component = (HitStopEventComponent)CreateComponent(index, typeof(HitStopEventComponent));
        component.target = newTarget;
        AddComponent(index, component);
    }

    public void ReplaceHitStopEvent(UnityEngine.GameObject newTarget) {
        var index = GameComponentsLookup.HitStopEvent;
        var component = (HitStopEventComponent)CreateComponent(index, typeof(HitStopEventComponent));
        component.target = newTarget;
        ReplaceComponent(index, component);
    }

    public void RemoveHitStopEvent() {
        RemoveComponent(GameComponentsLookup.HitStopEvent);
    }

    /// <summary>
    /// The component's presence is the flag's value. Assigning the value it already holds makes no
    /// base call, so setting isHitTarget = true twice adds the component only once.
    /// </summary>
    public bool isHitTarget {
        get { return HasComponent(GameComponentsLookup.HitTarget); }
        set {
            if (value != isHitTarget) {
                var index = GameComponentsLookup.HitTarget;
                if (value) {
                    // Reuses a pooled instance for this index when the pool holds one. When Count
                    // is 0, it falls back to the hitTargetComponent member instead.
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : hitTargetComponent;

                    AddComponent(index, component);
                } else {
                    // Removal goes through the same RemoveComponent call the data components use;
                    // marker flags have no separate Remove method.
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Has the same toggle shape as isHitTarget but is keyed to the HomingAroundSource index. The
    /// setter's guard reads HasComponent through the getter once before deciding.
    /// </summary>
    public bool isHomingAroundSource {
        get { return HasComponent(GameComponentsLookup.HomingAroundSource); }
        set {
            if (value != isHomingAroundSource) {
                var index = GameComponentsLookup.HomingAroundSource;
                if (value) {
                    // For example, with two pooled instances, setting the flag to true pops one
                    // and adds it to the entity, leaving one in the pool.
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : homingAroundSourceComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }
    /// <summary>
    /// Holds a plain int. Nothing here checks that the value is unique among entities, so two
    /// entities can be given the same id.
    /// </summary>
    public IdComponent id { get { return (IdComponent)GetComponent(GameComponentsLookup.Id); } }
    public bool hasId { get { return HasComponent(GameComponentsLookup.Id); } }

    public void AddId(int newValue) {
        var index = GameComponentsLookup.Id;
        var component = (IdComponent)CreateComponent(index, typeof(IdComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Replacing keeps the Id slot occupied throughout, whereas calling RemoveId and then AddId
    /// leaves it empty in between.
    /// </summary>
    public void ReplaceId(int newValue) {
        var index = GameComponentsLookup.Id;
        var component = (IdComponent)CreateComponent(index, typeof(IdComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveId() {
        RemoveComponent(GameComponentsLookup.Id);
    }
    /// <summary>
    /// Holds one float, durationRemaining. To change it, call ReplaceIFrame with the new remaining
    /// value; the getter only reads.
    /// </summary>
    public IFrameComponent iFrame { get { return (IFrameComponent)GetComponent(GameComponentsLookup.IFrame); } }
    public bool hasIFrame { get { return HasComponent(GameComponentsLookup.IFrame); } }

    /// <summary>
    /// No lower bound is enforced, so a zero or negative duration is stored exactly as passed.
    /// </summary>
    public void AddIFrame(float newDurationRemaining) {
        var index = GameComponentsLookup.IFrame;
        var component = (IFrameComponent)CreateComponent(index, typeof(IFrameComponent));
        component.durationRemaining = newDurationRemaining;
        AddComponent(index, component);
    }

    public void ReplaceIFrame(float newDurationRemaining) {
        var index = GameComponentsLookup.IFrame;
        var component = (IFrameComponent)CreateComponent(index, typeof(IFrameComponent));
        component.durationRemaining = newDurationRemaining;
        ReplaceComponent(index, component);
    }

    public void RemoveIFrame() {
        RemoveComponent(GameComponentsLookup.IFrame);
    }

    /// <summary>
    /// isInactive and isInActiveTrap below differ only by the capital A and use separate lookup
    /// indices, so setting one never touches the other.
    /// </summary>
    public bool isInactive {
        get { return HasComponent(GameComponentsLookup.Inactive); }
        set {
            if (value != isInactive) {
                var index = GameComponentsLookup.Inactive;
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

    public bool isInActiveTrap {
        get { return HasComponent(GameComponentsLookup.InActiveTrap); }
        set {
            if (value != isInActiveTrap) {
                var index = GameComponentsLookup.InActiveTrap;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    // The fallback here is inActiveTrapComponent, not inactiveComponent; the two
                    // names differ only by letter case.
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : inActiveTrapComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// When the flag is already absent, the guard skips a false assignment, so RemoveComponent runs
    /// only when the component is present.
    /// </summary>
    public bool isInCombatMode {
        get { return HasComponent(GameComponentsLookup.InCombatMode); }
        set {
            if (value != isInCombatMode) {
                var index = GameComponentsLookup.InCombatMode;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : inCombatModeComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    public bool isInCutscene {
        get { return HasComponent(GameComponentsLookup.InCutscene); }
        set {
            if (value != isInCutscene) {
                var index = GameComponentsLookup.InCutscene;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    // Trace: with the flag absent and value true, the guard passes, the pool is
                    // checked and one instance is added. A second true then fails the guard and
                    // returns without any call.
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : inCutsceneComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// This flag carries no data and is separate from InfinityTowerTimer further down; setting it
    /// neither adds nor needs the timer in this code.
    /// </summary>
    public bool isInfinity {
        get { return HasComponent(GameComponentsLookup.Infinity); }
        set {
            if (value != isInfinity) {
                var index = GameComponentsLookup.Infinity;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : infinityComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }
    public InfinityTowerTimerComponent infinityTowerTimer { get { return (InfinityTowerTimerComponent)GetComponent(GameComponentsLookup.InfinityTowerTimer); } }
    public bool hasInfinityTowerTimer { get { return HasComponent(GameComponentsLookup.InfinityTowerTimer); } }

    /// <summary>
    /// secondsRemaining and secondsTotal are stored separately and are not compared here, so
    /// remaining can exceed total. paused is kept beside them and does not stop either value from
    /// being set.
    /// </summary>
    public void AddInfinityTowerTimer(float newSecondsRemaining, float newSecondsTotal, bool newPaused) {
        var index = GameComponentsLookup.InfinityTowerTimer;
        var component = (InfinityTowerTimerComponent)CreateComponent(index, typeof(InfinityTowerTimerComponent));
        component.secondsRemaining = newSecondsRemaining;
        component.secondsTotal = newSecondsTotal;
        component.paused = newPaused;
        AddComponent(index, component);
    }

    /// <summary>
    /// Pausing means passing the same two second values with newPaused true; this method does not
    /// freeze or adjust the numbers itself.
    /// </summary>
    public void ReplaceInfinityTowerTimer(float newSecondsRemaining, float newSecondsTotal, bool newPaused) {
        var index = GameComponentsLookup.InfinityTowerTimer;
        var component = (InfinityTowerTimerComponent)CreateComponent(index, typeof(InfinityTowerTimerComponent));
        component.secondsRemaining = newSecondsRemaining;
        component.secondsTotal = newSecondsTotal;
        component.paused = newPaused;
        ReplaceComponent(index, component);
    }

    public void RemoveInfinityTowerTimer() {
        RemoveComponent(GameComponentsLookup.InfinityTowerTimer);
    }
    /// <summary>
    /// InHealRegion and InPotentialHealRegion each store a healer entity under their own index. An
    /// entity can hold both, pointing at the same healer or at different ones.
    /// </summary>
    public InHealRegionComponent inHealRegion { get { return (InHealRegionComponent)GetComponent(GameComponentsLookup.InHealRegion); } }
    public bool hasInHealRegion { get { return HasComponent(GameComponentsLookup.InHealRegion); } }

    public void AddInHealRegion(GameEntity newHealer) {
        var index = GameComponentsLookup.InHealRegion;
        var component = (InHealRegionComponent)CreateComponent(index, typeof(InHealRegionComponent));
        component.healer = newHealer;
        AddComponent(index, component);
    }

    public void ReplaceInHealRegion(GameEntity newHealer) {
        var index = GameComponentsLookup.InHealRegion;
        var component = (InHealRegionComponent)CreateComponent(index, typeof(InHealRegionComponent));
        component.healer = newHealer;
        ReplaceComponent(index, component);
    }

    public void RemoveInHealRegion() {
        RemoveComponent(GameComponentsLookup.InHealRegion);
    }
    /// <summary>
    /// Reads the stored direction; like the other getters, it does not check that the component is
    /// present.
    /// </summary>
    public InitialDirectionComponent initialDirection { get { return (InitialDirectionComponent)GetComponent(GameComponentsLookup.InitialDirection); } }
    public bool hasInitialDirection { get { return HasComponent(GameComponentsLookup.InitialDirection); } }

    /// <summary>
    /// UnityEngine.Vector3 is a struct, so the component receives its own copy, and later changes
    /// to the caller's vector do not reach it.
    /// </summary>
    public void AddInitialDirection(UnityEngine.Vector3 newValue) {
        var index = GameComponentsLookup.InitialDirection;
        var component = (InitialDirectionComponent)CreateComponent(index, typeof(InitialDirectionComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceInitialDirection(UnityEngine.Vector3 newValue) {
        var index = GameComponentsLookup.InitialDirection;
        var component = (InitialDirectionComponent)CreateComponent(index, typeof(InitialDirectionComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveInitialDirection() {
        RemoveComponent(GameComponentsLookup.InitialDirection);
    }
    /// <summary>
    /// Uses the same Vector3 type as InitialDirection but sits at a different index. Passing a
    /// position where a direction is expected compiles without any warning.
    /// </summary>
    public InitialPositionComponent initialPosition { get { return (InitialPositionComponent)GetComponent(GameComponentsLookup.InitialPosition); } }
    public bool hasInitialPosition { get { return HasComponent(GameComponentsLookup.InitialPosition); } }

    public void AddInitialPosition(UnityEngine.Vector3 newValue) {
        var index = GameComponentsLookup.InitialPosition;
        var component = (InitialPositionComponent)CreateComponent(index, typeof(InitialPositionComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceInitialPosition(UnityEngine.Vector3 newValue) {
        var index = GameComponentsLookup.InitialPosition;
        var component = (InitialPositionComponent)CreateComponent(index, typeof(InitialPositionComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveInitialPosition() {
        RemoveComponent(GameComponentsLookup.InitialPosition);
    }
    public InPotentialHealRegionComponent inPotentialHealRegion { get { return (InPotentialHealRegionComponent)GetComponent(GameComponentsLookup.InPotentialHealRegion); } }
    public bool hasInPotentialHealRegion { get { return HasComponent(GameComponentsLookup.InPotentialHealRegion); } }

    /// <summary>
    /// The healer passed here is stored under the potential-heal index only; the healer held by
    /// InHealRegion is left as it is.
    /// </summary>
    public void AddInPotentialHealRegion(GameEntity newHealer) {
        var index = GameComponentsLookup.InPotentialHealRegion;
        var component = (InPotentialHealRegionComponent)CreateComponent(index, typeof(InPotentialHealRegionComponent));
        component.healer = newHealer;
        AddComponent(index, component);
    }

    public void ReplaceInPotentialHealRegion(GameEntity newHealer) {
        var index = GameComponentsLookup.InPotentialHealRegion;
        var component = (InPotentialHealRegionComponent)CreateComponent(index, typeof(InPotentialHealRegionComponent));
        component.healer = newHealer;
        ReplaceComponent(index, component);
    }

    public void RemoveInPotentialHealRegion() {
        RemoveComponent(GameComponentsLookup.InPotentialHealRegion);
    }
    public InputStateCommandComponent inputStateCommand { get { return (InputStateCommandComponent)GetComponent(GameComponentsLookup.InputStateCommand); } }
    public bool hasInputStateCommand { get { return HasComponent(GameComponentsLookup.InputStateCommand); } }

    /// <summary>
    /// newState is a Nullable&lt;InputState&gt;, so null is accepted and stored as having no value.
    /// Readers must check HasValue before using Value, which throws InvalidOperationException when
    /// empty.
    /// </summary>
    public void AddInputStateCommand(InputStateCommand newValue, System.Nullable<InputState> newState) {
        var index = GameComponentsLookup.InputStateCommand;
        var component = (InputStateCommandComponent)CreateComponent(index, typeof(InputStateCommandComponent));
        component.value = newValue;
        component.state = newState;
        AddComponent(index, component);
    }

    /// <summary>
    /// Rewrites both the command and the optional state, so passing null for newState clears any
    /// state the previous component held.
    /// </summary>
    public void ReplaceInputStateCommand(InputStateCommand newValue, System.Nullable<InputState> newState) {
        var index = GameComponentsLookup.InputStateCommand;
        var component = (InputStateCommandComponent)CreateComponent(index, typeof(InputStateCommandComponent));
        component.value = newValue;
        component.state = newState;
        ReplaceComponent(index, component);
    }

    public void RemoveInputStateCommand() {
        RemoveComponent(GameComponentsLookup.InputStateCommand);
    }

    /// <summary>
    /// Follows the same guarded pool-or-fallback toggle as the other flags, with inShipComponent as
    /// the fallback for an empty pool.
    /// </summary>
    public bool isInShip {
        get { return HasComponent(GameComponentsLookup.InShip); }
        set {
            if (value != isInShip) {
                var index = GameComponentsLookup.InShip;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : inShipComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }
    public InstancePortalComponent instancePortal { get { return (InstancePortalComponent)GetComponent(GameComponentsLookup.InstancePortal); } }
    public bool hasInstancePortal { get { return HasComponent(GameComponentsLookup.InstancePortal); } }

    /// <summary>
    /// The entity keeps only a reference to the InstancePortalBehaviour passed in; the method
    /// neither reads nor configures it.
    /// </summary>
    public void AddInstancePortal(InstancePortalBehaviour newValue) {
        var index = GameComponentsLookup.InstancePortal;
        var component = (InstancePortalComponent)CreateComponent(index, typeof(InstancePortalComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceInstancePortal(InstancePortalBehaviour newValue) {
        var index = GameComponentsLookup.InstancePortal;
        var component = (InstancePortalComponent)CreateComponent(index, typeof(InstancePortalComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveInstancePortal() {
        RemoveComponent(GameComponentsLookup.InstancePortal);
    }
    public IntCounterComponent intCounter { get { return (IntCounterComponent)GetComponent(GameComponentsLookup.IntCounter); } }
    public bool hasIntCounter { get { return HasComponent(GameComponentsLookup.IntCounter); } }

    /// <summary>
    /// Has no bounds. Incrementing means calling ReplaceIntCounter(intCounter.value + 1), and at
    /// int.MaxValue that addition wraps to int.MinValue in C#'s default unchecked context.
    /// </summary>
    public void AddIntCounter(int newValue) {
        var index = GameComponentsLookup.IntCounter;
        var component = (IntCounterComponent)CreateComponent(index, typeof(IntCounterComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceIntCounter(int newValue) {
        var index = GameComponentsLookup.IntCounter;
        var component = (IntCounterComponent)CreateComponent(index, typeof(IntCounterComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveIntCounter() {
        RemoveComponent(GameComponentsLookup.IntCounter);
    }
    public InteractableComponent interactable { get { return (InteractableComponent)GetComponent(GameComponentsLookup.Interactable); } }
    public bool hasInteractable { get { return HasComponent(GameComponentsLookup.Interactable); } }

    /// <summary>
    /// enabledState is stored separately from the behaviour reference, so the component can hold
    /// false while value is non-null, or true with a null value.
    /// </summary>
    public void AddInteractable(bool newEnabledState, InteractableBehaviour newValue) {
        var index = GameComponentsLookup.Interactable;
        var component = (InteractableComponent)CreateComponent(index, typeof(InteractableComponent));
        component.enabledState = newEnabledState;
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceInteractable(bool newEnabledState, InteractableBehaviour newValue) {
        var index = GameComponentsLookup.Interactable;
        var component = (InteractableComponent)CreateComponent(index, typeof(InteractableComponent));
        component.enabledState = newEnabledState;
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveInteractable() {
        RemoveComponent(GameComponentsLookup.Interactable);
    }
    public InteractableFailInteractableEventComponent interactableFailInteractableEvent { get { return (InteractableFailInteractableEventComponent)GetComponent(GameComponentsLookup.InteractableFailInteractableEvent); } }
    public bool hasInteractableFailInteractableEvent { get { return HasComponent(GameComponentsLookup.InteractableFailInteractableEvent); } }

    /// <summary>
    /// The entity, together with the condition that failed, goes into one component. Both are
    /// stored as references exactly as passed.
    /// </summary>
    public void AddInteractableFailInteractableEvent(GameEntity newInteractableEntity, BaseInteractionCondition newFailedCondition) {
        var index = GameComponentsLookup.InteractableFailInteractableEvent;
        var component = (InteractableFailInteractableEventComponent)CreateComponent(index, typeof(InteractableFailInteractableEventComponent));
        component.interactableEntity = newInteractableEntity;
        component.failedCondition = newFailedCondition;
        AddComponent(index, component);
    }

    public void ReplaceInteractableFailInteractableEvent(GameEntity newInteractableEntity, BaseInteractionCondition newFailedCondition) {
        var index = GameComponentsLookup.InteractableFailInteractableEvent;
        var component = (InteractableFailInteractableEventComponent)CreateComponent(index, typeof(InteractableFailInteractableEventComponent));
        component.interactableEntity = newInteractableEntity;
        component.failedCondition = newFailedCondition;
        ReplaceComponent(index, component);
    }

    public void RemoveInteractableFailInteractableEvent() {
        RemoveComponent(GameComponentsLookup.InteractableFailInteractableEvent);
    }
    public InteractableFailValidateEventComponent interactableFailValidateEvent { get { return (InteractableFailValidateEventComponent)GetComponent(GameComponentsLookup.InteractableFailValidateEvent); } }
    public bool hasInteractableFailValidateEvent { get { return HasComponent(GameComponentsLookup.InteractableFailValidateEvent); } }

    /// <summary>
    /// Has the same two fields as the fail-interactable event but uses a separate index, so each
    /// failure kind can be present or removed on its own.
    /// </summary>
    public void AddInteractableFailValidateEvent(GameEntity newInteractableEntity, BaseInteractionCondition newFailedCondition) {
        var index = GameComponentsLookup.InteractableFailValidateEvent;
        var component = (InteractableFailValidateEventComponent)CreateComponent(index, typeof(InteractableFailValidateEventComponent));
        component.interactableEntity = newInteractableEntity;
        component.failedCondition = newFailedCondition;
        AddComponent(index, component);
    }

    public void ReplaceInteractableFailValidateEvent(GameEntity newInteractableEntity, BaseInteractionCondition newFailedCondition) {
        var index = GameComponentsLookup.InteractableFailValidateEvent;
        var component = (InteractableFailValidateEventComponent)CreateComponent(index, typeof(InteractableFailValidateEventComponent));
        component.interactableEntity = newInteractableEntity;
        component.failedCondition = newFailedCondition;
        ReplaceComponent(index, component);
    }

    public void RemoveInteractableFailValidateEvent() {
        RemoveComponent(GameComponentsLookup.InteractableFailValidateEvent);
    }
    public InteractableStatusComponent interactableStatus { get { return (InteractableStatusComponent)GetComponent(GameComponentsLookup.InteractableStatus); } }
    public bool hasInteractableStatus { get { return HasComponent(GameComponentsLookup.InteractableStatus); } }

    /// <summary>
    /// Stores the HashSet reference it receives and makes no copy, so a set the caller keeps using
    /// stays linked to the component. Passing null leaves the field null.
    /// </summary>
    public void AddInteractableStatus(bool newTriggered, System.Collections.Generic.HashSet<GameEntity> newTriggeredTargetEntities, InteractableAcceptDenyState newState, bool newSuccessfulInteraction) {
        var index = GameComponentsLookup.InteractableStatus;
        var component = (InteractableStatusComponent)CreateComponent(index, typeof(InteractableStatusComponent));
        component.triggered = newTriggered;
        component.triggeredTargetEntities = newTriggeredTargetEntities;
        component.state = newState;
        component.successfulInteraction = newSuccessfulInteraction;
        AddComponent(index, component);
    }

    /// <summary>
    /// Changing the existing set in place does not go through ReplaceComponent; only a call like
    /// this one, with the set passed again, does.
    /// </summary>
    public void ReplaceInteractableStatus(bool newTriggered, System.Collections.Generic.HashSet<GameEntity> newTriggeredTargetEntities, InteractableAcceptDenyState newState, bool newSuccessfulInteraction) {
        var index = GameComponentsLookup.InteractableStatus;
        var component = (InteractableStatusComponent)CreateComponent(index, typeof(InteractableStatusComponent));
        component.triggered = newTriggered;
        component.triggeredTargetEntities = newTriggeredTargetEntities;
        component.state = newState;
        component.successfulInteraction = newSuccessfulInteraction;
        ReplaceComponent(index, component);
    }

    public void RemoveInteractableStatus() {
        RemoveComponent(GameComponentsLookup.InteractableStatus);
    }
    public InteractableStatusUpdatedEventComponent interactableStatusUpdatedEvent { get { return (InteractableStatusUpdatedEventComponent)GetComponent(GameComponentsLookup.InteractableStatusUpdatedEvent); } }
    public bool hasInteractableStatusUpdatedEvent { get { return HasComponent(GameComponentsLookup.InteractableStatusUpdatedEvent); } }

    /// <summary>
    /// Both prevState and currState come from the caller, and nothing checks that they differ, so
    /// an update whose previous and current states are equal is stored too.
    /// </summary>
    public void AddInteractableStatusUpdatedEvent(GameEntity newInteractableOwnerEntity, InteractableAcceptDenyState newPrevState, InteractableAcceptDenyState newCurrState) {
        var index = GameComponentsLookup.InteractableStatusUpdatedEvent;
        var component = (InteractableStatusUpdatedEventComponent)CreateComponent(index, typeof(InteractableStatusUpdatedEventComponent));
        component.interactableOwnerEntity = newInteractableOwnerEntity;
        component.prevState = newPrevState;
        component.currState = newCurrState;
        AddComponent(index, component);
    }

    /// <summary>
    /// Builds the event afresh from all three arguments, so the owner entity must be passed again
    /// even when only the states change.
    /// </summary>
    public void ReplaceInteractableStatusUpdatedEvent(GameEntity newInteractableOwnerEntity, InteractableAcceptDenyState newPrevState, InteractableAcceptDenyState newCurrState) {
        var index = GameComponentsLookup.InteractableStatusUpdatedEvent;
        var component = (InteractableStatusUpdatedEventComponent)CreateComponent(index, typeof(InteractableStatusUpdatedEventComponent));
        component.interactableOwnerEntity = newInteractableOwnerEntity;
        component.prevState = newPrevState;
        component.currState = newCurrState;
        ReplaceComponent(index, component);
    }

    public void RemoveInteractableStatusUpdatedEvent() {
        RemoveComponent(GameComponentsLookup.InteractableStatusUpdatedEvent);
    }
    /// <summary>
    /// Reads the target-set update event by cast and, like the other getters, performs no presence
    /// check; pair it with the has-check on the next line.
    /// </summary>
    public InteractableTriggeredTargetEntitiesUpdatedEventComponent interactableTriggeredTargetEntitiesUpdatedEvent { get { return (InteractableTriggeredTargetEntitiesUpdatedEventComponent)GetComponent(GameComponentsLookup.InteractableTriggeredTargetEntitiesUpdatedEvent); } }
    public bool hasInteractableTriggeredTargetEntitiesUpdatedEvent { get { return HasComponent(GameComponentsLookup.InteractableTriggeredTargetEntitiesUpdatedEvent); } }
}

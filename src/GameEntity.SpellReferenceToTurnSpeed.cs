/*
 * Gives GameEntity typed access to a run of components that the Entitas entity stores by index,
 * from SpellReference through TurnSpeed. Data components get a getter, a has-check, Add, Replace
 * and Remove. Each Add and Replace draws an instance from that index's pool through
 * CreateComponent, writes every field, and passes it to AddComponent or ReplaceComponent, so the
 * entity raises its change events for groups and systems. Flag components carry no data: a bool
 * property adds or removes them, using either a pooled instance or a shared instance held in a
 * field. Every index comes from GameComponentsLookup, so each component type must stay paired with
 * its own index.
 */
using Core;
public sealed partial class GameEntity : Entitas.Entity, ITargetEntity, ITargetListEntity, ITargetPositionEntity, ITargetTransformEntity, ITimedBuffEntity, ITimerCallbackEntity, ITimerEntity, ITransformEntity {

    /// <summary>
    /// Sets the owner entity and the spell config in a single call. In Entitas, ReplaceComponent
    /// adds the component when the entity lacks it and swaps it in when present, so this works
    /// either way.
    /// </summary>
    public void ReplaceSpellReference(GameEntity newOwner, SpellLevelConfig newSpell) {
        var index = GameComponentsLookup.SpellReference;
        // CreateComponent can hand back a recycled instance from the pool that still holds an
        // earlier entity's values. That is why both fields are written before the component is
        // attached.
        var component = (SpellReferenceComponent)CreateComponent(index, typeof(SpellReferenceComponent));
        component.owner = newOwner;
        component.spell = newSpell;
        // Entitas raises the replaced event even when the new values equal the old ones. Reactive
        // systems watching SpellReference therefore run after every call.
        ReplaceComponent(index, component);
    }

    /// <summary>
    /// Entitas throws if the entity has no SpellReference, so check for it first when unsure. The
    /// removed instance goes back to the pool for the next CreateComponent.
    /// </summary>
    public void RemoveSpellReference() {
        RemoveComponent(GameComponentsLookup.SpellReference);
    }

    /// <summary>
    /// GetComponent throws in Entitas when the component is missing. Read spellTracker only after
    /// hasSpellTracker returns true.
    /// </summary>
    public SpellTrackerComponent spellTracker { get { return (SpellTrackerComponent)GetComponent(GameComponentsLookup.SpellTracker); } }
    public bool hasSpellTracker { get { return HasComponent(GameComponentsLookup.SpellTracker); } }

    /// <summary>
    /// Stores a dictionary from spell config to a list of entities. AddComponent throws if a
    /// SpellTracker is already present; use ReplaceSpellTracker to overwrite one.
    /// </summary>
    public void AddSpellTracker(System.Collections.Generic.Dictionary<SpellLevelConfig, System.Collections.Generic.List<GameEntity>> newValue) {
        var index = GameComponentsLookup.SpellTracker;
        var component = (SpellTrackerComponent)CreateComponent(index, typeof(SpellTrackerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Changing the dictionary's contents directly raises no entity event. Calling this with the
    /// same dictionary is the way to notify systems that react to SpellTracker changes.
    /// </summary>
    public void ReplaceSpellTracker(System.Collections.Generic.Dictionary<SpellLevelConfig, System.Collections.Generic.List<GameEntity>> newValue) {
        var index = GameComponentsLookup.SpellTracker;
        var component = (SpellTrackerComponent)CreateComponent(index, typeof(SpellTrackerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveSpellTracker() {
        RemoveComponent(GameComponentsLookup.SpellTracker);
    }

    /// <summary>
    /// The flag is the presence of the Spirit component itself. The getter is a HasComponent check,
    /// and the setter adds or removes the component.
    /// </summary>
    public bool isSpirit {
        get { return HasComponent(GameComponentsLookup.Spirit); }
        set {
            // The comparison makes repeated sets harmless. Setting true twice adds only once, and
            // setting false on an entity without the flag does nothing, so Entitas never throws
            // for a duplicate add or a missing remove.
            if (value != isSpirit) {
                var index = GameComponentsLookup.Spirit;
                if (value) {
                    // Reuses a Spirit instance from the pool when one is there (Count > 0).
                    // Otherwise it uses the instance held in spiritComponent, since a flag has no
                    // fields that could differ between entities.
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : spiritComponent;

                    AddComponent(index, component);
                } else {
                    // Entitas pushes the removed instance into the same pool that the true branch
                    // pops from.
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Same add-or-remove pattern as isSpirit, driven by whether the Sprinting component is
    /// present. When no pooled instance exists, it falls back to sprintingComponent.
    /// </summary>
    public bool isSprinting {
        get { return HasComponent(GameComponentsLookup.Sprinting); }
        set {
            if (value != isSprinting) {
                var index = GameComponentsLookup.Sprinting;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : sprintingComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Wraps a StarGuideBehaviour reference. Read starGuide.value only after hasStarGuide is true.
    /// </summary>
    public StarGuideComponent starGuide { get { return (StarGuideComponent)GetComponent(GameComponentsLookup.StarGuide); } }
    public bool hasStarGuide { get { return HasComponent(GameComponentsLookup.StarGuide); } }

    /// <summary>
    /// Throws if a StarGuide already exists on the entity; ReplaceStarGuide covers both the present
    /// and absent cases.
    /// </summary>
    public void AddStarGuide(StarGuideBehaviour newValue) {
        var index = GameComponentsLookup.StarGuide;
        var component = (StarGuideComponent)CreateComponent(index, typeof(StarGuideComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceStarGuide(StarGuideBehaviour newValue) {
        var index = GameComponentsLookup.StarGuide;
        var component = (StarGuideComponent)CreateComponent(index, typeof(StarGuideComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveStarGuide() {
        RemoveComponent(GameComponentsLookup.StarGuide);
    }

    /// <summary>
    /// Holds a StarGuideManagerBehaviour under its own index, separate from StarGuide, so an entity
    /// can carry either one, both or neither.
    /// </summary>
    public StarGuideManagerComponent starGuideManager { get { return (StarGuideManagerComponent)GetComponent(GameComponentsLookup.StarGuideManager); } }
    public bool hasStarGuideManager { get { return HasComponent(GameComponentsLookup.StarGuideManager); } }

    public void AddStarGuideManager(StarGuideManagerBehaviour newValue) {
        var index = GameComponentsLookup.StarGuideManager;
        var component = (StarGuideManagerComponent)CreateComponent(index, typeof(StarGuideManagerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Swapping the manager reference through this method, rather than editing the component in
    /// place, lets Entitas fire the replaced event.
    /// </summary>
    public void ReplaceStarGuideManager(StarGuideManagerBehaviour newValue) {
        var index = GameComponentsLookup.StarGuideManager;
        var component = (StarGuideManagerComponent)CreateComponent(index, typeof(StarGuideManagerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveStarGuideManager() {
        RemoveComponent(GameComponentsLookup.StarGuideManager);
    }

    /// <summary>
    /// Flag property for StopAddPlayerEvent. Setting it to true adds the component, setting it to
    /// false removes it, and setting it to its current value does nothing.
    /// </summary>
    public bool isStopAddPlayerEvent {
        get { return HasComponent(GameComponentsLookup.StopAddPlayerEvent); }
        set {
            if (value != isStopAddPlayerEvent) {
                var index = GameComponentsLookup.StopAddPlayerEvent;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : stopAddPlayerEventComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// The component type is StrafeLane, and it carries an int in value. For example, after
    /// AddStrafeLane(1), a call to ReplaceStrafeLane(2) leaves strafeLane.value at 2 and raises one
    /// replaced event.
    /// </summary>
    public StrafeLane strafeLane { get { return (StrafeLane)GetComponent(GameComponentsLookup.StrafeLane); } }
    public bool hasStrafeLane { get { return HasComponent(GameComponentsLookup.StrafeLane); } }

    /// <summary>
    /// Throws if the entity already has a StrafeLane. Entities whose lane may already be set should
    /// call ReplaceStrafeLane.
    /// </summary>
    public void AddStrafeLane(int newValue) {
        var index = GameComponentsLookup.StrafeLane;
        var component = (StrafeLane)CreateComponent(index, typeof(StrafeLane));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceStrafeLane(int newValue) {
        var index = GameComponentsLookup.StrafeLane;
        var component = (StrafeLane)CreateComponent(index, typeof(StrafeLane));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveStrafeLane() {
        RemoveComponent(GameComponentsLookup.StrafeLane);
    }

    /// <summary>
    /// Flag property for StrafeMovement, following the same guarded add and remove as the other
    /// flags, with strafeMovementComponent as the fallback instance.
    /// </summary>
    public bool isStrafeMovement {
        get { return HasComponent(GameComponentsLookup.StrafeMovement); }
        set {
            if (value != isStrafeMovement) {
                var index = GameComponentsLookup.StrafeMovement;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : strafeMovementComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Holds a Gardaro.IntStat object in stat. Getting the component and changing that object does
    /// not go through ReplaceComponent, so no Entitas event follows.
    /// </summary>
    public StrengthStatComponent strengthStat { get { return (StrengthStatComponent)GetComponent(GameComponentsLookup.StrengthStat); } }
    public bool hasStrengthStat { get { return HasComponent(GameComponentsLookup.StrengthStat); } }

    public void AddStrengthStat(Gardaro.IntStat newStat) {
        var index = GameComponentsLookup.StrengthStat;
        var component = (StrengthStatComponent)CreateComponent(index, typeof(StrengthStatComponent));
        component.stat = newStat;
        AddComponent(index, component);
    }

    /// <summary>
    /// Use this to put a different IntStat object in place. The pooled component is filled and
    /// swapped in, and observers of StrengthStat are notified.
    /// </summary>
    public void ReplaceStrengthStat(Gardaro.IntStat newStat) {
        var index = GameComponentsLookup.StrengthStat;
        var component = (StrengthStatComponent)CreateComponent(index, typeof(StrengthStatComponent));
        component.stat = newStat;
        ReplaceComponent(index, component);
    }

    public void RemoveStrengthStat() {
        RemoveComponent(GameComponentsLookup.StrengthStat);
    }

    /// <summary>
    /// Flag property for SwapWeaponBlocked. Because the setter compares first, clearing an unset
    /// flag or blocking twice never reaches RemoveComponent or AddComponent.
    /// </summary>
    public bool isSwapWeaponBlocked {
        get { return HasComponent(GameComponentsLookup.SwapWeaponBlocked); }
        set {
            if (value != isSwapWeaponBlocked) {
                var index = GameComponentsLookup.SwapWeaponBlocked;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : swapWeaponBlockedComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    public SwapWeaponCommandComponent swapWeaponCommand { get { return (SwapWeaponCommandComponent)GetComponent(GameComponentsLookup.SwapWeaponCommand); } }
    public bool hasSwapWeaponCommand { get { return HasComponent(GameComponentsLookup.SwapWeaponCommand); } }

    /// <summary>
    /// Fills all four fields of a SwapWeaponCommand: lifetime, processingStage, Rewired input event
    /// data and playAnimation. The call throws if one is already on the entity.
    /// </summary>
    public void AddSwapWeaponCommand(float newLifetime, int newProcessingStage, Rewired.InputActionEventData newInputActionEventData, bool newPlayAnimation) {
        var index = GameComponentsLookup.SwapWeaponCommand;
        var component = (SwapWeaponCommandComponent)CreateComponent(index, typeof(SwapWeaponCommandComponent));
        component.lifetime = newLifetime;
        component.processingStage = newProcessingStage;
        component.inputActionEventData = newInputActionEventData;
        component.playAnimation = newPlayAnimation;
        AddComponent(index, component);
    }

    /// <summary>
    /// Every field is overwritten, so advancing one of them means passing the others back in. For
    /// example, ReplaceSwapWeaponCommand(c.lifetime, c.processingStage + 1, c.inputActionEventData,
    /// c.playAnimation) moves stage 0 to stage 1 and keeps the rest.
    /// </summary>
    public void ReplaceSwapWeaponCommand(float newLifetime, int newProcessingStage, Rewired.InputActionEventData newInputActionEventData, bool newPlayAnimation) {
        var index = GameComponentsLookup.SwapWeaponCommand;
        var component = (SwapWeaponCommandComponent)CreateComponent(index, typeof(SwapWeaponCommandComponent));
        component.lifetime = newLifetime;
        component.processingStage = newProcessingStage;
        component.inputActionEventData = newInputActionEventData;
        component.playAnimation = newPlayAnimation;
        ReplaceComponent(index, component);
    }

    public void RemoveSwapWeaponCommand() {
        RemoveComponent(GameComponentsLookup.SwapWeaponCommand);
    }

    /// <summary>
    /// Stores one GameEntity in target. Read it through takeDamageEvent.target after
    /// hasTakeDamageEvent.
    /// </summary>
    public TakeDamageEventComponent takeDamageEvent { get { return (TakeDamageEventComponent)GetComponent(GameComponentsLookup.TakeDamageEvent); } }
    public bool hasTakeDamageEvent { get { return HasComponent(GameComponentsLookup.TakeDamageEvent); } }

    public void AddTakeDamageEvent(GameEntity newTarget) {
        var index = GameComponentsLookup.TakeDamageEvent;
        var component = (TakeDamageEventComponent)CreateComponent(index, typeof(TakeDamageEventComponent));
        component.target = newTarget;
        AddComponent(index, component);
    }

    public void ReplaceTakeDamageEvent(GameEntity newTarget) {
        var index = GameComponentsLookup.TakeDamageEvent;
        var component = (TakeDamageEventComponent)CreateComponent(index, typeof(TakeDamageEventComponent));
        component.target = newTarget;
        ReplaceComponent(index, component);
    }

    public void RemoveTakeDamageEvent() {
        RemoveComponent(GameComponentsLookup.TakeDamageEvent);
    }

    /// <summary>
    /// The target property returns the TargetComponent, not the entity. The entity referenced is
    /// target.value.
    /// </summary>
    public TargetComponent target { get { return (TargetComponent)GetComponent(GameComponentsLookup.Target); } }
    public bool hasTarget { get { return HasComponent(GameComponentsLookup.Target); } }

    /// <summary>
    /// Throws when a Target is already present. ReplaceTarget changes the referenced entity and
    /// also adds the component when it is absent.
    /// </summary>
    public void AddTarget(GameEntity newValue) {
        var index = GameComponentsLookup.Target;
        var component = (TargetComponent)CreateComponent(index, typeof(TargetComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceTarget(GameEntity newValue) {
        var index = GameComponentsLookup.Target;
        var component = (TargetComponent)CreateComponent(index, typeof(TargetComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveTarget() {
        RemoveComponent(GameComponentsLookup.Target);
    }

    /// <summary>
    /// Flag property for TargetGroup, toggled by adding or removing the component. When the pool is
    /// empty, it falls back to targetGroupComponent.
    /// </summary>
    public bool isTargetGroup {
        get { return HasComponent(GameComponentsLookup.TargetGroup); }
        set {
            if (value != isTargetGroup) {
                var index = GameComponentsLookup.TargetGroup;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : targetGroupComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Holds a List&lt;GameEntity&gt; in list. Adding to or removing from that list raises no
    /// entity event; ReplaceTargetList does.
    /// </summary>
    public TargetListComponent targetList { get { return (TargetListComponent)GetComponent(GameComponentsLookup.TargetList); } }
    public bool hasTargetList { get { return HasComponent(GameComponentsLookup.TargetList); } }

    public void AddTargetList(System.Collections.Generic.List<GameEntity> newList) {
        var index = GameComponentsLookup.TargetList;
        var component = (TargetListComponent)CreateComponent(index, typeof(TargetListComponent));
        component.list = newList;
        AddComponent(index, component);
    }

    public void ReplaceTargetList(System.Collections.Generic.List<GameEntity> newList) {
        var index = GameComponentsLookup.TargetList;
        var component = (TargetListComponent)CreateComponent(index, typeof(TargetListComponent));
        component.list = newList;
        ReplaceComponent(index, component);
    }

    public void RemoveTargetList() {
        RemoveComponent(GameComponentsLookup.TargetList);
    }

    /// <summary>
    /// Holds a Vector3 in value. Moving the target position is done through ReplaceTargetPosition
    /// so that systems keyed on this component see the change.
    /// </summary>
    public TargetPositionComponent targetPosition { get { return (TargetPositionComponent)GetComponent(GameComponentsLookup.TargetPosition); } }
    public bool hasTargetPosition { get { return HasComponent(GameComponentsLookup.TargetPosition); } }

    public void AddTargetPosition(UnityEngine.Vector3 newValue) {
        var index = GameComponentsLookup.TargetPosition;
        var component = (TargetPositionComponent)CreateComponent(index, typeof(TargetPositionComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceTargetPosition(UnityEngine.Vector3 newValue) {
        var index = GameComponentsLookup.TargetPosition;
        var component = (TargetPositionComponent)CreateComponent(index, typeof(TargetPositionComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveTargetPosition() {
        RemoveComponent(GameComponentsLookup.TargetPosition);
    }

    /// <summary>
    /// Holds a UnityEngine.Transform in value. This is a separate index from Transform, so an
    /// entity can keep its own transform and a target transform side by side.
    /// </summary>
    public TargetTransformComponent targetTransform { get { return (TargetTransformComponent)GetComponent(GameComponentsLookup.TargetTransform); } }
    public bool hasTargetTransform { get { return HasComponent(GameComponentsLookup.TargetTransform); } }

    public void AddTargetTransform(UnityEngine.Transform newValue) {
        var index = GameComponentsLookup.TargetTransform;
        var component = (TargetTransformComponent)CreateComponent(index, typeof(TargetTransformComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceTargetTransform(UnityEngine.Transform newValue) {
        var index = GameComponentsLookup.TargetTransform;
        var component = (TargetTransformComponent)CreateComponent(index, typeof(TargetTransformComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveTargetTransform() {
        RemoveComponent(GameComponentsLookup.TargetTransform);
    }

    /// <summary>
    /// Holds a Sigtrap.Relays.Relay in value. Replacing the component installs a different relay
    /// object rather than changing listeners on the current one.
    /// </summary>
    public TeleportCallbackComponent teleportCallback { get { return (TeleportCallbackComponent)GetComponent(GameComponentsLookup.TeleportCallback); } }
    public bool hasTeleportCallback { get { return HasComponent(GameComponentsLookup.TeleportCallback); } }

    public void AddTeleportCallback(Sigtrap.Relays.Relay newValue) {
        var index = GameComponentsLookup.TeleportCallback;
        var component = (TeleportCallbackComponent)CreateComponent(index, typeof(TeleportCallbackComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceTeleportCallback(Sigtrap.Relays.Relay newValue) {
        var index = GameComponentsLookup.TeleportCallback;
        var component = (TeleportCallbackComponent)CreateComponent(index, typeof(TeleportCallbackComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveTeleportCallback() {
        RemoveComponent(GameComponentsLookup.TeleportCallback);
    }

    /// <summary>
    /// Holds a HashSet of Vector3Int cells. A set ignores duplicates, so adding an already stored
    /// cell leaves the count unchanged, and no entity event fires for additions made straight to
    /// the set.
    /// </summary>
    public TerrainExploredCellsTableComponent terrainExploredCellsTable { get { return (TerrainExploredCellsTableComponent)GetComponent(GameComponentsLookup.TerrainExploredCellsTable); } }
    public bool hasTerrainExploredCellsTable { get { return HasComponent(GameComponentsLookup.TerrainExploredCellsTable); } }

    public void AddTerrainExploredCellsTable(System.Collections.Generic.HashSet<UnityEngine.Vector3Int> newValue) {
        var index = GameComponentsLookup.TerrainExploredCellsTable;
        var component = (TerrainExploredCellsTableComponent)CreateComponent(index, typeof(TerrainExploredCellsTableComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Passing the current set back in is enough to raise the replaced event after its contents
    /// change.
    /// </summary>
    public void ReplaceTerrainExploredCellsTable(System.Collections.Generic.HashSet<UnityEngine.Vector3Int> newValue) {
        var index = GameComponentsLookup.TerrainExploredCellsTable;
        var component = (TerrainExploredCellsTableComponent)CreateComponent(index, typeof(TerrainExploredCellsTableComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveTerrainExploredCellsTable() {
        RemoveComponent(GameComponentsLookup.TerrainExploredCellsTable);
    }

    /// <summary>
    /// Tilt carries two floats, value and goal. Both are set together by Add and Replace.
    /// </summary>
    public TiltComponent tilt { get { return (TiltComponent)GetComponent(GameComponentsLookup.Tilt); } }
    public bool hasTilt { get { return HasComponent(GameComponentsLookup.Tilt); } }

    public void AddTilt(float newValue, float newGoal) {
        var index = GameComponentsLookup.Tilt;
        var component = (TiltComponent)CreateComponent(index, typeof(TiltComponent));
        component.value = newValue;
        component.goal = newGoal;
        AddComponent(index, component);
    }

    /// <summary>
    /// To change only goal, pass the current value back: ReplaceTilt(tilt.value, 30f) keeps value
    /// as it was and sets goal to 30.
    /// </summary>
    public void ReplaceTilt(float newValue, float newGoal) {
        var index = GameComponentsLookup.Tilt;
        var component = (TiltComponent)CreateComponent(index, typeof(TiltComponent));
        component.value = newValue;
        component.goal = newGoal;
        ReplaceComponent(index, component);
    }

    public void RemoveTilt() {
        RemoveComponent(GameComponentsLookup.Tilt);
    }

    /// <summary>
    /// Same value and goal layout as Tilt but on its own index. Having a Tilt does not imply having
    /// a TiltSpeed.
    /// </summary>
    public TiltSpeedComponent tiltSpeed { get { return (TiltSpeedComponent)GetComponent(GameComponentsLookup.TiltSpeed); } }
    public bool hasTiltSpeed { get { return HasComponent(GameComponentsLookup.TiltSpeed); } }

    public void AddTiltSpeed(float newValue, float newGoal) {
        var index = GameComponentsLookup.TiltSpeed;
        var component = (TiltSpeedComponent)CreateComponent(index, typeof(TiltSpeedComponent));
        component.value = newValue;
        component.goal = newGoal;
        AddComponent(index, component);
    }

    public void ReplaceTiltSpeed(float newValue, float newGoal) {
        var index = GameComponentsLookup.TiltSpeed;
        var component = (TiltSpeedComponent)CreateComponent(index, typeof(TiltSpeedComponent));
        component.value = newValue;
        component.goal = newGoal;
        ReplaceComponent(index, component);
    }

    public void RemoveTiltSpeed() {
        RemoveComponent(GameComponentsLookup.TiltSpeed);
    }

    /// <summary>
    /// Holds a list of CombatTimedBuff and a Relay&lt;BuffEventType&gt; in one component. Add and
    /// Replace always set both, so the relay must be supplied again even when only the list
    /// changes.
    /// </summary>
    public TimedBuffComponent timedBuff { get { return (TimedBuffComponent)GetComponent(GameComponentsLookup.TimedBuff); } }
    public bool hasTimedBuff { get { return HasComponent(GameComponentsLookup.TimedBuff); } }

    public void AddTimedBuff(System.Collections.Generic.List<CombatTimedBuff> newList, Sigtrap.Relays.Relay<BuffEventType> newBuffRelay) {
        var index = GameComponentsLookup.TimedBuff;
        var component = (TimedBuffComponent)CreateComponent(index, typeof(TimedBuffComponent));
        component.list = newList;
        component.buffRelay = newBuffRelay;
        AddComponent(index, component);
    }

    public void ReplaceTimedBuff(System.Collections.Generic.List<CombatTimedBuff> newList, Sigtrap.Relays.Relay<BuffEventType> newBuffRelay) {
        var index = GameComponentsLookup.TimedBuff;
        var component = (TimedBuffComponent)CreateComponent(index, typeof(TimedBuffComponent));
        component.list = newList;
        component.buffRelay = newBuffRelay;
        ReplaceComponent(index, component);
    }

    public void RemoveTimedBuff() {
        RemoveComponent(GameComponentsLookup.TimedBuff);
    }

    /// <summary>
    /// Holds a List&lt;TimerCallbackInfo&gt; in infoTable. Edits to the list itself do not notify;
    /// ReplaceTimerCallback does.
    /// </summary>
    public TimerCallbackComponent timerCallback { get { return (TimerCallbackComponent)GetComponent(GameComponentsLookup.TimerCallback); } }
    public bool hasTimerCallback { get { return HasComponent(GameComponentsLookup.TimerCallback); } }

    public void AddTimerCallback(System.Collections.Generic.List<TimerCallbackInfo> newInfoTable) {
        var index = GameComponentsLookup.TimerCallback;
        var component = (TimerCallbackComponent)CreateComponent(index, typeof(TimerCallbackComponent));
        component.infoTable = newInfoTable;
        AddComponent(index, component);
    }

    public void ReplaceTimerCallback(System.Collections.Generic.List<TimerCallbackInfo> newInfoTable) {
        var index = GameComponentsLookup.TimerCallback;
        var component = (TimerCallbackComponent)CreateComponent(index, typeof(TimerCallbackComponent));
        component.infoTable = newInfoTable;
        ReplaceComponent(index, component);
    }

    public void RemoveTimerCallback() {
        RemoveComponent(GameComponentsLookup.TimerCallback);
    }

    /// <summary>
    /// Holds a single float, elapsed. It is read as timer.elapsed after hasTimer is true.
    /// </summary>
    public TimerComponent timer { get { return (TimerComponent)GetComponent(GameComponentsLookup.Timer); } }
    public bool hasTimer { get { return HasComponent(GameComponentsLookup.Timer); } }

    public void AddTimer(float newElapsed) {
        var index = GameComponentsLookup.Timer;
        var component = (TimerComponent)CreateComponent(index, typeof(TimerComponent));
        component.elapsed = newElapsed;
        AddComponent(index, component);
    }

    /// <summary>
    /// Each call fires the replaced event. For example, calling ReplaceTimer(timer.elapsed +
    /// 0.016f) once per frame from 0 reaches about 0.16 after ten calls and notifies observers ten
    /// times.
    /// </summary>
    public void ReplaceTimer(float newElapsed) {
        var index = GameComponentsLookup.Timer;
        var component = (TimerComponent)CreateComponent(index, typeof(TimerComponent));
        component.elapsed = newElapsed;
        ReplaceComponent(index, component);
    }

    public void RemoveTimer() {
        RemoveComponent(GameComponentsLookup.Timer);
    }

    /// <summary>
    /// Tint bundles a TintType, a UnityEngine.Color and a float duration. All three are written on
    /// every Add and Replace.
    /// </summary>
    public TintComponent tint { get { return (TintComponent)GetComponent(GameComponentsLookup.Tint); } }
    public bool hasTint { get { return HasComponent(GameComponentsLookup.Tint); } }

    public void AddTint(TintType newTintType, UnityEngine.Color newColor, float newDuration) {
        var index = GameComponentsLookup.Tint;
        var component = (TintComponent)CreateComponent(index, typeof(TintComponent));
        component.tintType = newTintType;
        component.color = newColor;
        component.duration = newDuration;
        AddComponent(index, component);
    }

    public void ReplaceTint(TintType newTintType, UnityEngine.Color newColor, float newDuration) {
        var index = GameComponentsLookup.Tint;
        var component = (TintComponent)CreateComponent(index, typeof(TintComponent));
        component.tintType = newTintType;
        component.color = newColor;
        component.duration = newDuration;
        ReplaceComponent(index, component);
    }

    public void RemoveTint() {
        RemoveComponent(GameComponentsLookup.Tint);
    }

    /// <summary>
    /// Holds a UnityEngine.TrailRenderer in value. Removing the component only drops the reference
    /// from the entity.
    /// </summary>
    public TrailRendererComponent trailRenderer { get { return (TrailRendererComponent)GetComponent(GameComponentsLookup.TrailRenderer); } }
    public bool hasTrailRenderer { get { return HasComponent(GameComponentsLookup.TrailRenderer); } }

    public void AddTrailRenderer(UnityEngine.TrailRenderer newValue) {
        var index = GameComponentsLookup.TrailRenderer;
        var component = (TrailRendererComponent)CreateComponent(index, typeof(TrailRendererComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceTrailRenderer(UnityEngine.TrailRenderer newValue) {
        var index = GameComponentsLookup.TrailRenderer;
        var component = (TrailRendererComponent)CreateComponent(index, typeof(TrailRendererComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveTrailRenderer() {
        RemoveComponent(GameComponentsLookup.TrailRenderer);
    }

    /// <summary>
    /// The property name transform returns the TransformComponent; the Unity Transform is
    /// transform.value. Check hasTransform first, since GetComponent throws when the component is
    /// missing.
    /// </summary>
    public TransformComponent transform { get { return (TransformComponent)GetComponent(GameComponentsLookup.Transform); } }
    public bool hasTransform { get { return HasComponent(GameComponentsLookup.Transform); } }

    public void AddTransform(UnityEngine.Transform newValue) {
        var index = GameComponentsLookup.Transform;
        var component = (TransformComponent)CreateComponent(index, typeof(TransformComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceTransform(UnityEngine.Transform newValue) {
        var index = GameComponentsLookup.Transform;
        var component = (TransformComponent)CreateComponent(index, typeof(TransformComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveTransform() {
        RemoveComponent(GameComponentsLookup.Transform);
    }

    /// <summary>
    /// Pairs a target position with a TransitionType. Both are overwritten on each Replace, so pass
    /// the current type back when only the position changes.
    /// </summary>
    public TransitioningComponent transitioning { get { return (TransitioningComponent)GetComponent(GameComponentsLookup.Transitioning); } }
    public bool hasTransitioning { get { return HasComponent(GameComponentsLookup.Transitioning); } }

    public void AddTransitioning(UnityEngine.Vector3 newTargetPosition, TransitionType newTransitionType) {
        var index = GameComponentsLookup.Transitioning;
        var component = (TransitioningComponent)CreateComponent(index, typeof(TransitioningComponent));
        component.targetPosition = newTargetPosition;
        component.transitionType = newTransitionType;
        AddComponent(index, component);
    }

    public void ReplaceTransitioning(UnityEngine.Vector3 newTargetPosition, TransitionType newTransitionType) {
        var index = GameComponentsLookup.Transitioning;
        var component = (TransitioningComponent)CreateComponent(index, typeof(TransitioningComponent));
        component.targetPosition = newTargetPosition;
        component.transitionType = newTransitionType;
        ReplaceComponent(index, component);
    }

    public void RemoveTransitioning() {
        RemoveComponent(GameComponentsLookup.Transitioning);
    }

    /// <summary>
    /// Flag property for Trap, with trapComponent as the instance used when the pool is empty.
    /// </summary>
    public bool isTrap {
        get { return HasComponent(GameComponentsLookup.Trap); }
        set {
            if (value != isTrap) {
                var index = GameComponentsLookup.Trap;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : trapComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Flag property for TriggerableInteractable. It is independent of TriggerableInteractableType,
    /// which carries the icon value under a separate index.
    /// </summary>
    public bool isTriggerableInteractable {
        get { return HasComponent(GameComponentsLookup.TriggerableInteractable); }
        set {
            if (value != isTriggerableInteractable) {
                var index = GameComponentsLookup.TriggerableInteractable;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : triggerableInteractableComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Holds a WorldUIButton.ButtonIcon in value. Replace it to change the icon, so any system
    /// reacting to this index runs.
    /// </summary>
    public TriggerableInteractableTypeComponent triggerableInteractableType { get { return (TriggerableInteractableTypeComponent)GetComponent(GameComponentsLookup.TriggerableInteractableType); } }
    public bool hasTriggerableInteractableType { get { return HasComponent(GameComponentsLookup.TriggerableInteractableType); } }

    public void AddTriggerableInteractableType(WorldUIButton.ButtonIcon newValue) {
        var index = GameComponentsLookup.TriggerableInteractableType;
        var component = (TriggerableInteractableTypeComponent)CreateComponent(index, typeof(TriggerableInteractableTypeComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceTriggerableInteractableType(WorldUIButton.ButtonIcon newValue) {
        var index = GameComponentsLookup.TriggerableInteractableType;
        var component = (TriggerableInteractableTypeComponent)CreateComponent(index, typeof(TriggerableInteractableTypeComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveTriggerableInteractableType() {
        RemoveComponent(GameComponentsLookup.TriggerableInteractableType);
    }

    /// <summary>
    /// Holds a HashSet&lt;GameEntity&gt; in hashSet. The set keeps each entity at most once, and
    /// changes made directly to it are not reported by the entity.
    /// </summary>
    public TriggerHashSetComponent triggerHashSet { get { return (TriggerHashSetComponent)GetComponent(GameComponentsLookup.TriggerHashSet); } }
    public bool hasTriggerHashSet { get { return HasComponent(GameComponentsLookup.TriggerHashSet); } }

    public void AddTriggerHashSet(System.Collections.Generic.HashSet<GameEntity> newHashSet) {
        var index = GameComponentsLookup.TriggerHashSet;
        var component = (TriggerHashSetComponent)CreateComponent(index, typeof(TriggerHashSetComponent));
        component.hashSet = newHashSet;
        AddComponent(index, component);
    }

    public void ReplaceTriggerHashSet(System.Collections.Generic.HashSet<GameEntity> newHashSet) {
        var index = GameComponentsLookup.TriggerHashSet;
        var component = (TriggerHashSetComponent)CreateComponent(index, typeof(TriggerHashSetComponent));
        component.hashSet = newHashSet;
        ReplaceComponent(index, component);
    }

    public void RemoveTriggerHashSet() {
        RemoveComponent(GameComponentsLookup.TriggerHashSet);
    }

    /// <summary>
    /// TurnSpeed uses the same value and goal pair of floats as Tilt and TiltSpeed, stored under
    /// its own index.
    /// </summary>
    public TurnSpeedComponent turnSpeed { get { return (TurnSpeedComponent)GetComponent(GameComponentsLookup.TurnSpeed); } }
    public bool hasTurnSpeed { get { return HasComponent(GameComponentsLookup.TurnSpeed); } }

    public void AddTurnSpeed(float newValue, float newGoal) {
        var index = GameComponentsLookup.TurnSpeed;
        var component = (TurnSpeedComponent)CreateComponent(index, typeof(TurnSpeedComponent));
        component.value = newValue;
        component.goal = newGoal;
        AddComponent(index, component);
    }

    /// <summary>
    /// Both floats are written each time, so a caller changing only goal passes turnSpeed.value
    /// back. ReplaceTurnSpeed(turnSpeed.value, 5f) on an entity without TurnSpeed adds it with that
    /// value and goal 5.
    /// </summary>
    public void ReplaceTurnSpeed(float newValue, float newGoal) {
        var index = GameComponentsLookup.TurnSpeed;
        var component = (TurnSpeedComponent)CreateComponent(index, typeof(TurnSpeedComponent));
        component.value = newValue;
        component.goal = newGoal;
        ReplaceComponent(index, component);
    }

    public void RemoveTurnSpeed() {
        RemoveComponent(GameComponentsLookup.TurnSpeed);
    }
}

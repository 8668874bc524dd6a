/*
 * Adds typed access on GameEntity for a run of Entitas components, from the main sprite pair
 * through the original local scale. Most data components get a getter and a has-check, plus Add,
 * Replace and Remove methods that all address the component by its slot number in
 * GameComponentsLookup. Marker components such as Monster, Moving and NPC are exposed as bool
 * properties that add or remove the component. New instances come from CreateComponent, which may
 * reuse a pooled object, so every field is written before the component is attached. The
 * not-enough-gun-ammo listener component also gets helpers that edit its listener list in place.
 */
using Entitas;
using Core;
using ProjectStar;

public sealed partial class GameEntity : Entitas.Entity, IAoeCastingHitEntity, IAoeColliderTypeEntity, IAoeCollisionEntity, IAoeInfoEntity, IAoeTickEntity, IAoeTickingHitEntity, IAttackEventInfoEntity, ICombatAgentEntity, ICombatAgentListEntity, ICombatLogEntity, ICombatProxyAgentEntity, ICulledVisualsEntity, IDestroyedEntity, IDirectionEntity, IEnemyAllegianceEntity, IEnemyOwnedProxyEntity, IFadeDurationEntity, IGameEntityIdEntity, IHitTargetEntity, IIdEntity, IInactiveEntity, IInputStateCommandEntity, IIntCounterEntity, IInteractCommandEntity, IInteractCommandUpdateEntity, IManaEntity, IOnReviveCallbackEntity, IPlayerAllegianceEntity, IPlayerOwnedProxyEntity, IPositionAttachEntity, IPositionEntity, IProjectileInfoEntity, IProjectileReferenceEntity, IProxyTargetAlliesEntity, IProxyTargetEnemiesEntity, IProxyTargetSelfEntity, IShipCannonAttackConfigEntity, IShipSpecialAttackConfigEntity, ISourceEntity, ISourceTransformEntity, ISpawnerOverrideDurationEntity, ISpawnTableItemEntity, ITargetEntity, ITargetListEntity, ITargetPositionEntity, ITargetTransformEntity, ITimedBuffEntity, ITimerCallbackEntity, ITimerEntity, ITransformEntity {

    /// <summary>
    /// Attaches a MainSprite component holding both GameObject references exactly as passed, with
    /// no null check on either. Entitas raises an error if the entity already has this component,
    /// so use ReplaceMainSprite to change the references on an entity that has one.
    /// </summary>
    public void AddMainSprite(UnityEngine.GameObject newMain, UnityEngine.GameObject newMain_Back) {
        // The lookup index picks both the component's slot on the entity and the pool it is drawn
        // from, so it must belong to the same component type as the cast on the next line.
        var index = GameComponentsLookup.MainSprite;
        // CreateComponent may return a recycled MainSpriteComponent that still holds the
        // references of its last owner, which is why both fields are overwritten before the
        // component is attached.
        var component = (MainSpriteComponent)CreateComponent(index, typeof(MainSpriteComponent));
        component.main = newMain;
        component.main_Back = newMain_Back;
        AddComponent(index, component);
    }

    /// <summary>
    /// Replace is the form to use when the entity may or may not already have the component.
    /// Entitas adds it when absent and otherwise swaps in the new instance and raises a replace
    /// event, even if the two GameObjects are the same ones stored before.
    /// </summary>
    public void ReplaceMainSprite(UnityEngine.GameObject newMain, UnityEngine.GameObject newMain_Back) {
        var index = GameComponentsLookup.MainSprite;
        var component = (MainSpriteComponent)CreateComponent(index, typeof(MainSpriteComponent));
        component.main = newMain;
        component.main_Back = newMain_Back;
        // Passing a freshly created instance, rather than editing the stored one, is what lets
        // Entitas treat this as a change that reactive systems and groups can observe.
        ReplaceComponent(index, component);
    }

    /// <summary>
    /// Entitas raises an error when the component is absent, so callers should check for it first
    /// if they are not sure the entity has one.
    /// </summary>
    public void RemoveMainSprite() {
        RemoveComponent(GameComponentsLookup.MainSprite);
    }

    /// <summary>
    /// The getter casts whatever is stored at the ManaBar index, and Entitas raises an error when
    /// nothing is stored there, so check hasManaBar before reading it.
    /// </summary>
    public ManaBarComponent manaBar { get { return (ManaBarComponent)GetComponent(GameComponentsLookup.ManaBar); } }
    public bool hasManaBar { get { return HasComponent(GameComponentsLookup.ManaBar); } }

    /// <summary>
    /// Stores the ManaBarBehaviour reference as given. The entity only points at the behaviour
    /// object and does not own or create it.
    /// </summary>
    public void AddManaBar(ManaBarBehaviour newValue) {
        var index = GameComponentsLookup.ManaBar;
        var component = (ManaBarComponent)CreateComponent(index, typeof(ManaBarComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Reattaching a component that wraps the same ManaBarBehaviour still counts as a replacement,
    /// so listeners fire even when the reference has not changed.
    /// </summary>
    public void ReplaceManaBar(ManaBarBehaviour newValue) {
        var index = GameComponentsLookup.ManaBar;
        var component = (ManaBarComponent)CreateComponent(index, typeof(ManaBarComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveManaBar() {
        RemoveComponent(GameComponentsLookup.ManaBar);
    }

    /// <summary>
    /// Reading mana.value gives the ValueGauge object held by the component. Changes made through
    /// that object are not reported to Entitas unless ReplaceMana is called afterwards.
    /// </summary>
    public ManaComponent mana { get { return (ManaComponent)GetComponent(GameComponentsLookup.Mana); } }
    public bool hasMana { get { return HasComponent(GameComponentsLookup.Mana); } }

    /// <summary>
    /// Use this once per entity; further updates to the stored gauge go through ReplaceMana.
    /// </summary>
    public void AddMana(ValueGauge newValue) {
        var index = GameComponentsLookup.Mana;
        var component = (ManaComponent)CreateComponent(index, typeof(ManaComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Call this after changing the gauge when systems need to react. Passing the same ValueGauge
    /// instance back in is enough to raise the replace event.
    /// </summary>
    public void ReplaceMana(ValueGauge newValue) {
        var index = GameComponentsLookup.Mana;
        var component = (ManaComponent)CreateComponent(index, typeof(ManaComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveMana() {
        RemoveComponent(GameComponentsLookup.Mana);
    }

    public MapIconDisplayLinkComponent mapIconDisplayLink { get { return (MapIconDisplayLinkComponent)GetComponent(GameComponentsLookup.MapIconDisplayLink); } }
    public bool hasMapIconDisplayLink { get { return HasComponent(GameComponentsLookup.MapIconDisplayLink); } }

    /// <summary>
    /// Stores an icon type and a reference to another GameEntity as the owner. Only the reference
    /// is kept, so if the owner entity is destroyed this component still points at it.
    /// </summary>
    public void AddMapIconDisplayLink(MapIconType newDisplayType, GameEntity newOwner) {
        var index = GameComponentsLookup.MapIconDisplayLink;
        var component = (MapIconDisplayLinkComponent)CreateComponent(index, typeof(MapIconDisplayLinkComponent));
        component.displayType = newDisplayType;
        component.owner = newOwner;
        AddComponent(index, component);
    }

    /// <summary>
    /// Both fields are always rewritten. To change only the owner, pass the current
    /// mapIconDisplayLink.displayType back in.
    /// </summary>
    public void ReplaceMapIconDisplayLink(MapIconType newDisplayType, GameEntity newOwner) {
        var index = GameComponentsLookup.MapIconDisplayLink;
        var component = (MapIconDisplayLinkComponent)CreateComponent(index, typeof(MapIconDisplayLinkComponent));
        component.displayType = newDisplayType;
        component.owner = newOwner;
        ReplaceComponent(index, component);
    }

    public void RemoveMapIconDisplayLink() {
        RemoveComponent(GameComponentsLookup.MapIconDisplayLink);
    }

    public MapMarkerWorldComponent mapMarkerWorld { get { return (MapMarkerWorldComponent)GetComponent(GameComponentsLookup.MapMarkerWorld); } }
    public bool hasMapMarkerWorld { get { return HasComponent(GameComponentsLookup.MapMarkerWorld); } }

    /// <summary>
    /// Stores the MapMarkerWorldBehaviour reference unchanged. Like the other Add methods, it fails
    /// if the entity already carries the component.
    /// </summary>
    public void AddMapMarkerWorld(MapMarkerWorldBehaviour newValue) {
        var index = GameComponentsLookup.MapMarkerWorld;
        var component = (MapMarkerWorldComponent)CreateComponent(index, typeof(MapMarkerWorldComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceMapMarkerWorld(MapMarkerWorldBehaviour newValue) {
        var index = GameComponentsLookup.MapMarkerWorld;
        var component = (MapMarkerWorldComponent)CreateComponent(index, typeof(MapMarkerWorldComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveMapMarkerWorld() {
        RemoveComponent(GameComponentsLookup.MapMarkerWorld);
    }

    public MapMarkerWorldIndexComponent mapMarkerWorldIndex { get { return (MapMarkerWorldIndexComponent)GetComponent(GameComponentsLookup.MapMarkerWorldIndex); } }
    public bool hasMapMarkerWorldIndex { get { return HasComponent(GameComponentsLookup.MapMarkerWorldIndex); } }

    /// <summary>
    /// Stores the int exactly as given. Nothing here checks its range or whether another entity
    /// already holds the same number.
    /// </summary>
    public void AddMapMarkerWorldIndex(int newIndex) {
        var index = GameComponentsLookup.MapMarkerWorldIndex;
        var component = (MapMarkerWorldIndexComponent)CreateComponent(index, typeof(MapMarkerWorldIndexComponent));
        component.index = newIndex;
        AddComponent(index, component);
    }

    /// <summary>
    /// Replacing the index raises a replace event even when newIndex equals the stored value.
    /// </summary>
    public void ReplaceMapMarkerWorldIndex(int newIndex) {
        var index = GameComponentsLookup.MapMarkerWorldIndex;
        var component = (MapMarkerWorldIndexComponent)CreateComponent(index, typeof(MapMarkerWorldIndexComponent));
        component.index = newIndex;
        ReplaceComponent(index, component);
    }

    public void RemoveMapMarkerWorldIndex() {
        RemoveComponent(GameComponentsLookup.MapMarkerWorldIndex);
    }

    public MaxMoveSpeedComponent maxMoveSpeed { get { return (MaxMoveSpeedComponent)GetComponent(GameComponentsLookup.MaxMoveSpeed); } }
    public bool hasMaxMoveSpeed { get { return HasComponent(GameComponentsLookup.MaxMoveSpeed); } }

    /// <summary>
    /// All three speeds are written together, with no ordering or range check between them. To
    /// change one, read the other two first; for example, with current 5, actual 5 and original 5,
    /// lowering current to 3 is ReplaceMaxMoveSpeed(3, maxMoveSpeed.actual, maxMoveSpeed.original).
    /// </summary>
    public void AddMaxMoveSpeed(float newCurrent, float newActual, float newOriginal) {
        var index = GameComponentsLookup.MaxMoveSpeed;
        var component = (MaxMoveSpeedComponent)CreateComponent(index, typeof(MaxMoveSpeedComponent));
        component.current = newCurrent;
        component.actual = newActual;
        component.original = newOriginal;
        AddComponent(index, component);
    }

    /// <summary>
    /// Because a pooled instance may hold stale speeds, all three values are assigned every time
    /// before the replace.
    /// </summary>
    public void ReplaceMaxMoveSpeed(float newCurrent, float newActual, float newOriginal) {
        var index = GameComponentsLookup.MaxMoveSpeed;
        var component = (MaxMoveSpeedComponent)CreateComponent(index, typeof(MaxMoveSpeedComponent));
        component.current = newCurrent;
        component.actual = newActual;
        component.original = newOriginal;
        ReplaceComponent(index, component);
    }

    public void RemoveMaxMoveSpeed() {
        RemoveComponent(GameComponentsLookup.MaxMoveSpeed);
    }

    /// <summary>
    /// Nothing in this code links this command component to MaxMoveSpeed or MoveSpeed; each is read
    /// and written on its own.
    /// </summary>
    public MeleeAttackCommandComponent meleeAttackCommand { get { return (MeleeAttackCommandComponent)GetComponent(GameComponentsLookup.MeleeAttackCommand); } }
    public bool hasMeleeAttackCommand { get { return HasComponent(GameComponentsLookup.MeleeAttackCommand); } }

    /// <summary>
    /// Stores the UnitMainAttackConfig reference; the config object itself is shared with the
    /// caller, not duplicated.
    /// </summary>
    public void AddMeleeAttackCommand(UnitMainAttackConfig newConfig) {
        var index = GameComponentsLookup.MeleeAttackCommand;
        var component = (MeleeAttackCommandComponent)CreateComponent(index, typeof(MeleeAttackCommandComponent));
        component.config = newConfig;
        AddComponent(index, component);
    }

    public void ReplaceMeleeAttackCommand(UnitMainAttackConfig newConfig) {
        var index = GameComponentsLookup.MeleeAttackCommand;
        var component = (MeleeAttackCommandComponent)CreateComponent(index, typeof(MeleeAttackCommandComponent));
        component.config = newConfig;
        ReplaceComponent(index, component);
    }

    public void RemoveMeleeAttackCommand() {
        RemoveComponent(GameComponentsLookup.MeleeAttackCommand);
    }

    public MonsterBehaviourComponent monsterBehaviour { get { return (MonsterBehaviourComponent)GetComponent(GameComponentsLookup.MonsterBehaviour); } }
    public bool hasMonsterBehaviour { get { return HasComponent(GameComponentsLookup.MonsterBehaviour); } }

    /// <summary>
    /// Stores the MonsterBehaviour reference; removing the component later only clears the entity's
    /// link and does not touch that object.
    /// </summary>
    public void AddMonsterBehaviour(MonsterBehaviour newValue) {
        var index = GameComponentsLookup.MonsterBehaviour;
        var component = (MonsterBehaviourComponent)CreateComponent(index, typeof(MonsterBehaviourComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceMonsterBehaviour(MonsterBehaviour newValue) {
        var index = GameComponentsLookup.MonsterBehaviour;
        var component = (MonsterBehaviourComponent)CreateComponent(index, typeof(MonsterBehaviourComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveMonsterBehaviour() {
        RemoveComponent(GameComponentsLookup.MonsterBehaviour);
    }

    /// <summary>
    /// The flag is nothing more than whether the component is present; the getter answers with
    /// HasComponent and no stored bool exists.
    /// </summary>
    public bool isMonsterCaptured {
        get { return HasComponent(GameComponentsLookup.MonsterCaptured); }
        set {
            // Comparing with the current state first means that setting true twice, or false on an
            // entity without the flag, does nothing. That avoids Entitas errors for adding an
            // existing component or removing a missing one.
            if (value != isMonsterCaptured) {
                var index = GameComponentsLookup.MonsterCaptured;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    // A pooled instance is reused when one is available; otherwise the shared
                    // monsterCapturedComponent is attached. No fields are assigned before
                    // attaching in either case.
                    var component = componentPool.Count > 0 ? componentPool.Pop() : monsterCapturedComponent;

                    AddComponent(index, component);
                } else {
                    // Removing the flag hands the instance back to the index's pool, where the
                    // next true assignment can pop it.
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Uses its own index, separate from MonsterCaptured, so setting isMonster has no effect on
    /// isMonsterCaptured and the reverse.
    /// </summary>
    public bool isMonster {
        get { return HasComponent(GameComponentsLookup.Monster); }
        set {
            if (value != isMonster) {
                var index = GameComponentsLookup.Monster;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    // Follows the same pattern as the captured flag: pop from the pool when it is
                    // not empty, otherwise use monsterComponent.
                    var component = componentPool.Count > 0 ? componentPool.Pop() : monsterComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    public MonsterDetectorComponent monsterDetector { get { return (MonsterDetectorComponent)GetComponent(GameComponentsLookup.MonsterDetector); } }
    public bool hasMonsterDetector { get { return HasComponent(GameComponentsLookup.MonsterDetector); } }

    /// <summary>
    /// Stores the detector behaviour reference; the detection settings live in MonsterDetectorInfo,
    /// which is a separate component added on its own.
    /// </summary>
    public void AddMonsterDetector(MonsterDetectorBehaviour newValue) {
        var index = GameComponentsLookup.MonsterDetector;
        var component = (MonsterDetectorComponent)CreateComponent(index, typeof(MonsterDetectorComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceMonsterDetector(MonsterDetectorBehaviour newValue) {
        var index = GameComponentsLookup.MonsterDetector;
        var component = (MonsterDetectorComponent)CreateComponent(index, typeof(MonsterDetectorComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveMonsterDetector() {
        RemoveComponent(GameComponentsLookup.MonsterDetector);
    }

    public MonsterDetectorInfoComponent monsterDetectorInfo { get { return (MonsterDetectorInfoComponent)GetComponent(GameComponentsLookup.MonsterDetectorInfo); } }
    public bool hasMonsterDetectorInfo { get { return HasComponent(GameComponentsLookup.MonsterDetectorInfo); } }

    /// <summary>
    /// Stores the target unit config, the required count, the radius and the duration as given. No
    /// value is clamped, so zero or negative numbers are kept as they are.
    /// </summary>
    public void AddMonsterDetectorInfo(UnitConfig newTargetUnit, int newRequiredCount, float newDetectionRadius, float newDetectionDuration) {
        var index = GameComponentsLookup.MonsterDetectorInfo;
        var component = (MonsterDetectorInfoComponent)CreateComponent(index, typeof(MonsterDetectorInfoComponent));
        component.targetUnit = newTargetUnit;
        component.requiredCount = newRequiredCount;
        component.detectionRadius = newDetectionRadius;
        component.detectionDuration = newDetectionDuration;
        AddComponent(index, component);
    }

    /// <summary>
    /// All four settings are rewritten together; to change only the radius, pass the other three
    /// back from monsterDetectorInfo.
    /// </summary>
    public void ReplaceMonsterDetectorInfo(UnitConfig newTargetUnit, int newRequiredCount, float newDetectionRadius, float newDetectionDuration) {
        var index = GameComponentsLookup.MonsterDetectorInfo;
        var component = (MonsterDetectorInfoComponent)CreateComponent(index, typeof(MonsterDetectorInfoComponent));
        component.targetUnit = newTargetUnit;
        component.requiredCount = newRequiredCount;
        component.detectionRadius = newDetectionRadius;
        component.detectionDuration = newDetectionDuration;
        ReplaceComponent(index, component);
    }

    public void RemoveMonsterDetectorInfo() {
        RemoveComponent(GameComponentsLookup.MonsterDetectorInfo);
    }

    /// <summary>
    /// This getter casts to MonsterDetectorRequestor, the component class stored at this index,
    /// and, like the others, raises an error when it is absent.
    /// </summary>
    public MonsterDetectorRequestor monsterDetectorRequestor { get { return (MonsterDetectorRequestor)GetComponent(GameComponentsLookup.MonsterDetectorRequestor); } }
    public bool hasMonsterDetectorRequestor { get { return HasComponent(GameComponentsLookup.MonsterDetectorRequestor); } }

    /// <summary>
    /// Stores the GameObject reference as given, so the component points at that object until it is
    /// replaced or removed.
    /// </summary>
    public void AddMonsterDetectorRequestor(UnityEngine.GameObject newValue) {
        var index = GameComponentsLookup.MonsterDetectorRequestor;
        var component = (MonsterDetectorRequestor)CreateComponent(index, typeof(MonsterDetectorRequestor));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceMonsterDetectorRequestor(UnityEngine.GameObject newValue) {
        var index = GameComponentsLookup.MonsterDetectorRequestor;
        var component = (MonsterDetectorRequestor)CreateComponent(index, typeof(MonsterDetectorRequestor));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveMonsterDetectorRequestor() {
        RemoveComponent(GameComponentsLookup.MonsterDetectorRequestor);
    }

    public MonsterDetectorResultInfoComponent monsterDetectorResultInfo { get { return (MonsterDetectorResultInfoComponent)GetComponent(GameComponentsLookup.MonsterDetectorResultInfo); } }
    public bool hasMonsterDetectorResultInfo { get { return HasComponent(GameComponentsLookup.MonsterDetectorResultInfo); } }

    /// <summary>
    /// Both HashSets are stored by reference, not copied, so later edits the caller makes to either
    /// set show through the component without any Entitas event. Passing the same set for both
    /// arguments makes the two fields the same object.
    /// </summary>
    public void AddMonsterDetectorResultInfo(System.Collections.Generic.HashSet<GameEntity> newPrevDetectedMonsters, System.Collections.Generic.HashSet<GameEntity> newDetectedMonsters) {
        var index = GameComponentsLookup.MonsterDetectorResultInfo;
        var component = (MonsterDetectorResultInfoComponent)CreateComponent(index, typeof(MonsterDetectorResultInfoComponent));
        component.prevDetectedMonsters = newPrevDetectedMonsters;
        component.detectedMonsters = newDetectedMonsters;
        AddComponent(index, component);
    }

    /// <summary>
    /// Call this after filling the sets when other systems must be told that the detection results
    /// changed; editing the sets alone notifies nothing.
    /// </summary>
    public void ReplaceMonsterDetectorResultInfo(System.Collections.Generic.HashSet<GameEntity> newPrevDetectedMonsters, System.Collections.Generic.HashSet<GameEntity> newDetectedMonsters) {
        var index = GameComponentsLookup.MonsterDetectorResultInfo;
        var component = (MonsterDetectorResultInfoComponent)CreateComponent(index, typeof(MonsterDetectorResultInfoComponent));
        component.prevDetectedMonsters = newPrevDetectedMonsters;
        component.detectedMonsters = newDetectedMonsters;
        ReplaceComponent(index, component);
    }

    public void RemoveMonsterDetectorResultInfo() {
        RemoveComponent(GameComponentsLookup.MonsterDetectorResultInfo);
    }

    public MonsterTraitComponent monsterTrait { get { return (MonsterTraitComponent)GetComponent(GameComponentsLookup.MonsterTrait); } }
    public bool hasMonsterTrait { get { return HasComponent(GameComponentsLookup.MonsterTrait); } }

    /// <summary>
    /// Stores the MonsterTraitsTypes value unchanged; this method does no merging with any traits
    /// already on the entity.
    /// </summary>
    public void AddMonsterTrait(MonsterTraitsTypes newTraits) {
        var index = GameComponentsLookup.MonsterTrait;
        var component = (MonsterTraitComponent)CreateComponent(index, typeof(MonsterTraitComponent));
        component.traits = newTraits;
        AddComponent(index, component);
    }

    /// <summary>
    /// Replaces the whole traits value, so keeping existing traits means the caller has to combine
    /// them before calling.
    /// </summary>
    public void ReplaceMonsterTrait(MonsterTraitsTypes newTraits) {
        var index = GameComponentsLookup.MonsterTrait;
        var component = (MonsterTraitComponent)CreateComponent(index, typeof(MonsterTraitComponent));
        component.traits = newTraits;
        ReplaceComponent(index, component);
    }

    public void RemoveMonsterTrait() {
        RemoveComponent(GameComponentsLookup.MonsterTrait);
    }

    public MoveSpeedComponent moveSpeed { get { return (MoveSpeedComponent)GetComponent(GameComponentsLookup.MoveSpeed); } }
    public bool hasMoveSpeed { get { return HasComponent(GameComponentsLookup.MoveSpeed); } }

    /// <summary>
    /// Holds a single float for the move speed, separate from the three values in MaxMoveSpeed;
    /// nothing here keeps the two in step.
    /// </summary>
    public void AddMoveSpeed(float newValue) {
        var index = GameComponentsLookup.MoveSpeed;
        var component = (MoveSpeedComponent)CreateComponent(index, typeof(MoveSpeedComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceMoveSpeed(float newValue) {
        var index = GameComponentsLookup.MoveSpeed;
        var component = (MoveSpeedComponent)CreateComponent(index, typeof(MoveSpeedComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveMoveSpeed() {
        RemoveComponent(GameComponentsLookup.MoveSpeed);
    }

    /// <summary>
    /// Same presence-as-flag pattern: Moving exists only while isMoving is true, and repeated
    /// assignments of the same value are ignored.
    /// </summary>
    public bool isMoving {
        get { return HasComponent(GameComponentsLookup.Moving); }
        set {
            if (value != isMoving) {
                var index = GameComponentsLookup.Moving;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    // Prefers a pooled instance and falls back to movingComponent when the pool
                    // for this index is empty.
                    var component = componentPool.Count > 0 ? componentPool.Pop() : movingComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    public NavAgentTarget navAgentTarget { get { return (NavAgentTarget)GetComponent(GameComponentsLookup.NavAgentTarget); } }
    public bool hasNavAgentTarget { get { return HasComponent(GameComponentsLookup.NavAgentTarget); } }

    /// <summary>
    /// Stores the GameObject reference for NavAgentTarget as given; the component is cast as
    /// NavAgentTarget, the type stored at this index.
    /// </summary>
    public void AddNavAgentTarget(UnityEngine.GameObject newValue) {
        var index = GameComponentsLookup.NavAgentTarget;
        var component = (NavAgentTarget)CreateComponent(index, typeof(NavAgentTarget));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceNavAgentTarget(UnityEngine.GameObject newValue) {
        var index = GameComponentsLookup.NavAgentTarget;
        var component = (NavAgentTarget)CreateComponent(index, typeof(NavAgentTarget));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveNavAgentTarget() {
        RemoveComponent(GameComponentsLookup.NavAgentTarget);
    }

    public NavMeshAgentComponent navMeshAgent { get { return (NavMeshAgentComponent)GetComponent(GameComponentsLookup.NavMeshAgent); } }
    public bool hasNavMeshAgent { get { return HasComponent(GameComponentsLookup.NavMeshAgent); } }

    /// <summary>
    /// Keeps a reference to the Unity NavMeshAgent component; removing this entity component does
    /// not disable or destroy that agent.
    /// </summary>
    public void AddNavMeshAgent(UnityEngine.AI.NavMeshAgent newValue) {
        var index = GameComponentsLookup.NavMeshAgent;
        var component = (NavMeshAgentComponent)CreateComponent(index, typeof(NavMeshAgentComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceNavMeshAgent(UnityEngine.AI.NavMeshAgent newValue) {
        var index = GameComponentsLookup.NavMeshAgent;
        var component = (NavMeshAgentComponent)CreateComponent(index, typeof(NavMeshAgentComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveNavMeshAgent() {
        RemoveComponent(GameComponentsLookup.NavMeshAgent);
    }

    public NavPath navPath { get { return (NavPath)GetComponent(GameComponentsLookup.NavPath); } }
    public bool hasNavPath { get { return HasComponent(GameComponentsLookup.NavPath); } }

    /// <summary>
    /// Stores the NavMeshPath by reference together with an int position. Nothing here checks that
    /// currPoint lies within the path's corners, so callers must keep it in range.
    /// </summary>
    public void AddNavPath(UnityEngine.AI.NavMeshPath newPath, int newCurrPoint) {
        var index = GameComponentsLookup.NavPath;
        var component = (NavPath)CreateComponent(index, typeof(NavPath));
        component.path = newPath;
        component.currPoint = newCurrPoint;
        AddComponent(index, component);
    }

    /// <summary>
    /// Advancing along the path means calling this with the same path object and a new currPoint,
    /// which also raises a replace event for observers.
    /// </summary>
    public void ReplaceNavPath(UnityEngine.AI.NavMeshPath newPath, int newCurrPoint) {
        var index = GameComponentsLookup.NavPath;
        var component = (NavPath)CreateComponent(index, typeof(NavPath));
        component.path = newPath;
        component.currPoint = newCurrPoint;
        ReplaceComponent(index, component);
    }

    public void RemoveNavPath() {
        RemoveComponent(GameComponentsLookup.NavPath);
    }

    /// <summary>
    /// Presence flag for the not-enough-gun-ammo event; setting true adds it once and setting false
    /// removes it, and equal assignments do nothing.
    /// </summary>
    public bool isNotEnoughGunAmmoEvent {
        get { return HasComponent(GameComponentsLookup.NotEnoughGunAmmoEvent); }
        set {
            if (value != isNotEnoughGunAmmoEvent) {
                var index = GameComponentsLookup.NotEnoughGunAmmoEvent;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0 ? componentPool.Pop() : notEnoughGunAmmoEventComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    public NotEnoughGunAmmoEventListenerComponent notEnoughGunAmmoEventListener { get { return (NotEnoughGunAmmoEventListenerComponent)GetComponent(GameComponentsLookup.NotEnoughGunAmmoEventListener); } }
    public bool hasNotEnoughGunAmmoEventListener { get { return HasComponent(GameComponentsLookup.NotEnoughGunAmmoEventListener); } }

    /// <summary>
    /// Stores the given listener list by reference. Callers that build the list themselves share it
    /// with the component afterwards.
    /// </summary>
    public void AddNotEnoughGunAmmoEventListener(System.Collections.Generic.List<INotEnoughGunAmmoEventListener> newValue) {
        var index = GameComponentsLookup.NotEnoughGunAmmoEventListener;
        var component = (NotEnoughGunAmmoEventListenerComponent)CreateComponent(index, typeof(NotEnoughGunAmmoEventListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceNotEnoughGunAmmoEventListener(System.Collections.Generic.List<INotEnoughGunAmmoEventListener> newValue) {
        var index = GameComponentsLookup.NotEnoughGunAmmoEventListener;
        var component = (NotEnoughGunAmmoEventListenerComponent)CreateComponent(index, typeof(NotEnoughGunAmmoEventListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveNotEnoughGunAmmoEventListener() {
        RemoveComponent(GameComponentsLookup.NotEnoughGunAmmoEventListener);
    }

    /// <summary>
    /// If the listener component exists, its current list is extended in place; otherwise a new
    /// list is made. Adding the same listener twice puts it in the list twice. For example,
    /// starting with no component, adding A creates [A], and adding B then gives [A, B] in the same
    /// list object.
    /// </summary>
    public void AddNotEnoughGunAmmoEventListener(INotEnoughGunAmmoEventListener value) {
        var listeners = hasNotEnoughGunAmmoEventListener
            ? notEnoughGunAmmoEventListener.value
            : new System.Collections.Generic.List<INotEnoughGunAmmoEventListener>();
        listeners.Add(value);
        // Replace is used instead of Add because it both creates the component on first use and
        // re-stores it later, so the listener component ends up present either way.
        ReplaceNotEnoughGunAmmoEventListener(listeners);
    }

    /// <summary>
    /// Requires the listener component to be present, since its list is read straight away and the
    /// getter raises an error otherwise.
    /// </summary>
    public void RemoveNotEnoughGunAmmoEventListener(INotEnoughGunAmmoEventListener value, bool removeComponentWhenEmpty = true) {
        var listeners = notEnoughGunAmmoEventListener.value;
        // List.Remove drops only the first matching entry and leaves the list unchanged when the
        // listener is not in it; the branch below still runs in both cases.
        listeners.Remove(value);
        // With [A] and removeComponentWhenEmpty true, removing A leaves zero listeners and the
        // component is removed. With the flag false, the component stays with an empty list.
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            RemoveNotEnoughGunAmmoEventListener();
        } else {
            // The same list is stored again through Replace so observers see the change even
            // though the list object itself is unchanged.
            ReplaceNotEnoughGunAmmoEventListener(listeners);
        }
    }

    /// <summary>
    /// NPC presence flag; it follows the same pop-or-fallback path with nPCComponent and ignores
    /// repeated assignments.
    /// </summary>
    public bool isNPC {
        get { return HasComponent(GameComponentsLookup.NPC); }
        set {
            if (value != isNPC) {
                var index = GameComponentsLookup.NPC;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0 ? componentPool.Pop() : nPCComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    public ObjectiveInteractorComponent objectiveInteractor { get { return (ObjectiveInteractorComponent)GetComponent(GameComponentsLookup.ObjectiveInteractor); } }
    public bool hasObjectiveInteractor { get { return HasComponent(GameComponentsLookup.ObjectiveInteractor); } }

    /// <summary>
    /// Stores a reference to another GameEntity. The referenced entity is not checked and may later
    /// be destroyed while this reference remains.
    /// </summary>
    public void AddObjectiveInteractor(GameEntity newValue) {
        var index = GameComponentsLookup.ObjectiveInteractor;
        var component = (ObjectiveInteractorComponent)CreateComponent(index, typeof(ObjectiveInteractorComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceObjectiveInteractor(GameEntity newValue) {
        var index = GameComponentsLookup.ObjectiveInteractor;
        var component = (ObjectiveInteractorComponent)CreateComponent(index, typeof(ObjectiveInteractorComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveObjectiveInteractor() {
        RemoveComponent(GameComponentsLookup.ObjectiveInteractor);
    }

    public OnDeathAnimCompleteEventComponent onDeathAnimCompleteEvent { get { return (OnDeathAnimCompleteEventComponent)GetComponent(GameComponentsLookup.OnDeathAnimCompleteEvent); } }
    public bool hasOnDeathAnimCompleteEvent { get { return HasComponent(GameComponentsLookup.OnDeathAnimCompleteEvent); } }

    /// <summary>
    /// Stores the Relay object used for the death-animation-complete event. Replacing it swaps the
    /// whole Relay, so subscribers added to the previous Relay are not moved to the new one by this
    /// code.
    /// </summary>
    public void AddOnDeathAnimCompleteEvent(Sigtrap.Relays.Relay newValue) {
        var index = GameComponentsLookup.OnDeathAnimCompleteEvent;
        var component = (OnDeathAnimCompleteEventComponent)CreateComponent(index, typeof(OnDeathAnimCompleteEventComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceOnDeathAnimCompleteEvent(Sigtrap.Relays.Relay newValue) {
        var index = GameComponentsLookup.OnDeathAnimCompleteEvent;
        var component = (OnDeathAnimCompleteEventComponent)CreateComponent(index, typeof(OnDeathAnimCompleteEventComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveOnDeathAnimCompleteEvent() {
        RemoveComponent(GameComponentsLookup.OnDeathAnimCompleteEvent);
    }

    public OnDeathEventComponent onDeathEvent { get { return (OnDeathEventComponent)GetComponent(GameComponentsLookup.OnDeathEvent); } }
    public bool hasOnDeathEvent { get { return HasComponent(GameComponentsLookup.OnDeathEvent); } }

    /// <summary>
    /// Holds the Relay for the death event, separate from the death-animation-complete Relay;
    /// subscribing to one does not subscribe to the other.
    /// </summary>
    public void AddOnDeathEvent(Sigtrap.Relays.Relay newValue) {
        var index = GameComponentsLookup.OnDeathEvent;
        var component = (OnDeathEventComponent)CreateComponent(index, typeof(OnDeathEventComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceOnDeathEvent(Sigtrap.Relays.Relay newValue) {
        var index = GameComponentsLookup.OnDeathEvent;
        var component = (OnDeathEventComponent)CreateComponent(index, typeof(OnDeathEventComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveOnDeathEvent() {
        RemoveComponent(GameComponentsLookup.OnDeathEvent);
    }

    public OnHitIFrameDataComponent onHitIFrameData { get { return (OnHitIFrameDataComponent)GetComponent(GameComponentsLookup.OnHitIFrameData); } }
    public bool hasOnHitIFrameData { get { return HasComponent(GameComponentsLookup.OnHitIFrameData); } }

    /// <summary>
    /// Stores the invulnerability duration as a float with no range check, so zero or negative
    /// values are kept as given.
    /// </summary>
    public void AddOnHitIFrameData(float newIFrameDuration) {
        var index = GameComponentsLookup.OnHitIFrameData;
        var component = (OnHitIFrameDataComponent)CreateComponent(index, typeof(OnHitIFrameDataComponent));
        component.iFrameDuration = newIFrameDuration;
        AddComponent(index, component);
    }

    public void ReplaceOnHitIFrameData(float newIFrameDuration) {
        var index = GameComponentsLookup.OnHitIFrameData;
        var component = (OnHitIFrameDataComponent)CreateComponent(index, typeof(OnHitIFrameDataComponent));
        component.iFrameDuration = newIFrameDuration;
        ReplaceComponent(index, component);
    }

    public void RemoveOnHitIFrameData() {
        RemoveComponent(GameComponentsLookup.OnHitIFrameData);
    }

    public OnReviveCallbackComponent onReviveCallback { get { return (OnReviveCallbackComponent)GetComponent(GameComponentsLookup.OnReviveCallback); } }
    public bool hasOnReviveCallback { get { return HasComponent(GameComponentsLookup.OnReviveCallback); } }

    /// <summary>
    /// Stores the Relay used as the revive callback; as with the death relays, replacing it leaves
    /// the old Relay's subscribers attached to the old object.
    /// </summary>
    public void AddOnReviveCallback(Sigtrap.Relays.Relay newValue) {
        var index = GameComponentsLookup.OnReviveCallback;
        var component = (OnReviveCallbackComponent)CreateComponent(index, typeof(OnReviveCallbackComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceOnReviveCallback(Sigtrap.Relays.Relay newValue) {
        var index = GameComponentsLookup.OnReviveCallback;
        var component = (OnReviveCallbackComponent)CreateComponent(index, typeof(OnReviveCallbackComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveOnReviveCallback() {
        RemoveComponent(GameComponentsLookup.OnReviveCallback);
    }

    /// <summary>
    /// Reading originalLocalScale.value gives a Vector3 copy, because Vector3 is a struct, so
    /// changing that copy does not alter the stored scale.
    /// </summary>
    public OriginalLocalScaleComponent originalLocalScale { get { return (OriginalLocalScaleComponent)GetComponent(GameComponentsLookup.OriginalLocalScale); } }
    public bool hasOriginalLocalScale { get { return HasComponent(GameComponentsLookup.OriginalLocalScale); } }

    /// <summary>
    /// The Vector3 is copied in by value, so later changes to the vector the caller passed in, such
    /// as a transform's scale it was read from, do not affect the stored scale.
    /// </summary>
    public void AddOriginalLocalScale(UnityEngine.Vector3 newValue) {
        var index = GameComponentsLookup.OriginalLocalScale;
        var component = (OriginalLocalScaleComponent)CreateComponent(index, typeof(OriginalLocalScaleComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Overwrites the stored scale with a new copy and raises a replace event, whether or not the
    /// component was already present.
    /// </summary>
    public void ReplaceOriginalLocalScale(UnityEngine.Vector3 newValue) {
        var index = GameComponentsLookup.OriginalLocalScale;
        var component = (OriginalLocalScaleComponent)CreateComponent(index, typeof(OriginalLocalScaleComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }
}

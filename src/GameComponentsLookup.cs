/// <summary>
/// Maps each Game component to a fixed integer slot and back. Every constant is an index,
/// componentNames and componentTypes hold that component's name and class at the same position, and
/// TotalComponents gives the number of slots. GameEntity passes these constants to GetComponent,
/// HasComponent, CreateComponent, GetComponentPool, AddComponent, ReplaceComponent and
/// RemoveComponent, so a constant, its two array entries and the accessors that use it must all
/// agree. The values run from 0 to 139 with no gaps or repeats, so plain array indexing works in
/// place of any search. Inserting or reordering a component means renumbering every later constant
/// and shifting both arrays in step.
/// </summary>
public static class GameComponentsLookup {
    /// <summary>
    /// Numbering starts at zero so a constant can directly index componentNames, componentTypes or
    /// any array sized by TotalComponents; ActiveScreenEffectPlayer owns slot 0, and every
    /// GameEntity accessor for it reads or writes that slot only.
    /// </summary>
    public const int ActiveScreenEffectPlayer = 0;
    public const int ActiveWeaponChangedEvent = 1;
    /// <summary>
    /// AddPlayerEvent is a flag slot: its component class has no fields, so GameEntity exposes it
    /// as the isAddPlayerEvent boolean instead of Add, Replace and Remove methods that take values.
    /// </summary>
    public const int AddPlayerEvent = 2;
    public const int AdvancedStatModifiers = 3;
    public const int AgentDestination = 4;
    public const int AgentPreviousDestination = 5;
    public const int AnchorPosOffset = 6;
    public const int AngleOffset = 7;
    public const int Animation = 8;
    /// <summary>
    /// AnimationDone (9) is another flag slot, as are AoeCastingHit (16), AoeCollision (18),
    /// AoeTick (20), AoeTickingHit (21), AttachedProjectile (24) and AttackDoHit (28); each gets an
    /// isX property on GameEntity rather than value-taking methods.
    /// </summary>
    public const int AnimationDone = 9;
    public const int AnimationFlags = 10;
    public const int AnimationProgress = 11;
    public const int Animator = 12;
    /// <summary>
    /// Indices 13, 14 and 15 hold components whose value is a List of listeners; GameEntity adds
    /// overloads for these three that add or remove a single listener and then re-store the list at
    /// the same index.
    /// </summary>
    public const int AnyActiveWeaponChangedEventListener = 13;
    public const int AnyShipEnterBlockedListener = 14;
    public const int AnyShipEnterBlockedRemovedListener = 15;
    /// <summary>
    /// Each of these slots is independent of its neighbours: adding the component at 16 has no
    /// effect on the one at 17, even where the names share a prefix.
    /// </summary>
    public const int AoeCastingHit = 16;
    public const int AoeColliderType = 17;
    public const int AoeCollision = 18;
    public const int AoeInfo = 19;
    public const int AoeTick = 20;
    public const int AoeTickingHit = 21;
    public const int ArtPrefabReference = 22;
    public const int AttachableFloat = 23;
    public const int AttachedProjectile = 24;
    public const int AttachedVfxTracker = 25;
    /// <summary>
    /// AttackAnimation at 26 is the only slot here whose component carries three fields, all
    /// floats, set together by AddAttackAnimation and ReplaceAttackAnimation.
    /// </summary>
    public const int AttackAnimation = 26;
    /// <summary>
    /// Worked lookup for this slot: componentNames[GameComponentsLookup.AttackCommand] is
    /// componentNames[27], which is "AttackCommand", and componentTypes[27] is
    /// typeof(AttackCommandComponent).
    /// </summary>
    public const int AttackCommand = 27;
    public const int AttackDoHit = 28;
    /// <summary>
    /// AttackEventInfo sits at 29; its component class holds attackAngle and attackDuration, and
    /// GameEntity reads it through the attackEventInfo getter with this index.
    /// </summary>
    public const int AttackEventInfo = 29;
    /// <summary>
    /// Every value from here on still equals its position in both arrays; for example
    /// CharacterController is 30, so componentNames[30] is "CharacterController" and
    /// componentTypes[30] is typeof(CharacterControllerComponent).
    /// </summary>
    public const int CharacterController = 30;
    public const int CombatAgent = 31;
    public const int CombatAgentList = 32;
    public const int CombatLog = 33;
    public const int CombatProxyAgent = 34;
    public const int CulledVisuals = 35;
    /// <summary>
    /// Slots are fixed by these numbers, not by name order: Destroyed (36) comes before
    /// DespawningEffect (37), so sorting the names would not reproduce the indices and a new
    /// component's slot must be chosen by number.
    /// </summary>
    public const int Destroyed = 36;
    public const int DespawningEffect = 37;
    public const int Direction = 38;
    public const int EnemyAllegiance = 39;
    public const int EnemyOwnedProxy = 40;
    public const int EquippedWeapon = 41;
    public const int EquippedWeaponSwitchCommand = 42;
    public const int EquippedWeaponSwitchingState = 43;
    public const int FadeDuration = 44;
    /// <summary>
    /// GameEntityId (45), Id (49) and NetworkId (64) are three separate slots with separate
    /// component types, so setting one of them never sets or replaces the others.
    /// </summary>
    public const int GameEntityId = 45;
    public const int HitBack = 46;
    public const int HitImpulse = 47;
    public const int HitTarget = 48;
    public const int Id = 49;
    public const int Inactive = 50;
    public const int InputAxisCommand = 51;
    public const int InputCollisionCommand = 52;
    public const int InputState = 53;
    public const int InputStateCommand = 54;
    public const int IntCounter = 55;
    public const int InteractCommand = 56;
    public const int InteractCommandUpdate = 57;
    public const int IsColliding = 58;
    public const int Knockback = 59;
    public const int Lifetime = 60;
    public const int LocalVelocity = 61;
    public const int MainSceneObjectsPass = 62;
    public const int MaskIndex = 63;
    public const int NetworkId = 64;
    public const int NetworkMessageUpdate = 65;
    public const int NpcAi = 66;
    public const int NpcStats = 67;
    public const int NpcStatsData = 68;
    public const int Owner = 69;
    public const int PixelArtPositionFix = 70;
    public const int PlayerAllegiance = 71;
    public const int PlayerOwnedProxy = 72;
    public const int PlayerReference = 73;
    public const int PositionAttach = 74;
    public const int PrimaryWeapon = 75;
    public const int PrimaryWeaponPrefabReference = 76;
    public const int ProximityDetector = 77;
    public const int ProximityElement = 78;
    public const int Rigidbody = 79;
    public const int RigidbodyCollisionStopper = 80;
    public const int RigidbodyOfChild = 81;
    public const int RotationOverrideList = 82;
    public const int RpcCommand = 83;
    public const int RunningState = 84;
    public const int Scale = 85;
    public const int ScreenPosFollower = 86;
    public const int ShadowFollow = 87;
    public const int ShaderBlink = 88;
    public const int ShaderBlinkMaterials = 89;
    public const int ShaderProperties = 90;
    public const int ShaderPropertiesCache = 91;
    public const int ShaderPropertyAnimation = 92;
    public const int ShipCannonAttackConfig = 93;
    public const int ShipSpecialAttackConfig = 94;
    public const int ShipStateMachine = 95;
    public const int SimpleProjectileMover = 96;
    public const int SimpleProjectileMoverSpawnCommand = 97;
    public const int SmoothLookAt = 98;
    public const int SourceEntity = 99;
    public const int SourceTransform = 100;
    public const int SpawnCommand = 101;
    /// <summary>
    /// SpawnerOverrideDuration (102) and SpawnFromEffectsParent (103) also sit in this order by
    /// number rather than by any sort of their names; keep the arrays matching the numbers, not an
    /// alphabet.
    /// </summary>
    public const int SpawnerOverrideDuration = 102;
    public const int SpawnFromEffectsParent = 103;
    public const int SpawnLocation = 104;
    public const int SpawnTable = 105;
    public const int SpawnTableItem = 106;
    public const int Speed = 107;
    public const int SpinningImpactMover = 108;
    public const int Sprite = 109;
    public const int SpriteSwitcher = 110;
    public const int SpriteSwitcherAsset = 111;
    public const int SpriteSwitchers = 112;
    public const int StatModifiers = 113;
    public const int StatusEffectElement = 114;
    public const int StatusEffectTypeInfo = 115;
    public const int Target = 116;
    public const int TargetList = 117;
    public const int TargetPosition = 118;
    public const int TargetProvider = 119;
    public const int TargetTransform = 120;
    public const int Throw = 121;
    public const int ThrowableBacktrackCommand = 122;
    public const int ThrowDestroyer = 123;
    public const int ThrowDestroyerCommand = 124;
    public const int ThrowLerper = 125;
    /// <summary>
    /// Timer (126) through TimerSoulAbsorbExplosion (131) are six distinct indices, so an entity
    /// can hold several of these components at once, each in its own slot.
    /// </summary>
    public const int Timer = 126;
    public const int TimerCallback = 127;
    public const int TimerDestroyer = 128;
    public const int TimerDisabler = 129;
    public const int TimerEnabler = 130;
    public const int TimerSoulAbsorbExplosion = 131;
    public const int Transform = 132;
    public const int UnitTypeInfo = 133;
    public const int VelocityFollow = 134;
    public const int ViewFader = 135;
    public const int ViewFaderAlpha = 136;
    public const int VisibleBasedOnGraphicVersion = 137;
    public const int WeaponColliderElement = 138;
    /// <summary>
    /// ZSorter is the highest index, 139; a component added after it would take 140, and
    /// TotalComponents would then have to become 141.
    /// </summary>
    public const int ZSorter = 139;

    /// <summary>
    /// One past the highest index (139 + 1 = 140), and equal to the length of both arrays below; an
    /// array sized by this value has exactly one slot per constant, so a constant of 140 or more
    /// would fall outside it.
    /// </summary>
    public const int TotalComponents = 140;

    /// <summary>
    /// componentNames[i] is the name of the component whose constant equals i; for example
    /// componentNames[GameComponentsLookup.AoeTick] is componentNames[20], "AoeTick". Each string
    /// matches its constant's name, without the Component suffix that the class names carry.
    /// </summary>
    public static readonly string[] componentNames = {
        "ActiveScreenEffectPlayer",
        "ActiveWeaponChangedEvent",
        "AddPlayerEvent",
        "AdvancedStatModifiers",
        "AgentDestination",
        "AgentPreviousDestination",
        "AnchorPosOffset",
        "AngleOffset",
        "Animation",
        "AnimationDone",
        "AnimationFlags",
        "AnimationProgress",
        "Animator",
        "AnyActiveWeaponChangedEventListener",
        "AnyShipEnterBlockedListener",
        "AnyShipEnterBlockedRemovedListener",
        "AoeCastingHit",
        "AoeColliderType",
        "AoeCollision",
        "AoeInfo",
        "AoeTick",
        "AoeTickingHit",
        "ArtPrefabReference",
        "AttachableFloat",
        "AttachedProjectile",
        "AttachedVfxTracker",
        "AttackAnimation",
        "AttackCommand",
        "AttackDoHit",
        "AttackEventInfo",
        "CharacterController",
        "CombatAgent",
        "CombatAgentList",
        "CombatLog",
        "CombatProxyAgent",
        "CulledVisuals",
        "Destroyed",
        "DespawningEffect",
        "Direction",
        "EnemyAllegiance",
        "EnemyOwnedProxy",
        "EquippedWeapon",
        "EquippedWeaponSwitchCommand",
        "EquippedWeaponSwitchingState",
        "FadeDuration",
        "GameEntityId",
        "HitBack",
        "HitImpulse",
        "HitTarget",
        "Id",
        "Inactive",
        "InputAxisCommand",
        "InputCollisionCommand",
        "InputState",
        "InputStateCommand",
        "IntCounter",
        "InteractCommand",
        "InteractCommandUpdate",
        "IsColliding",
        "Knockback",
        "Lifetime",
        "LocalVelocity",
        "MainSceneObjectsPass",
        "MaskIndex",
        "NetworkId",
        "NetworkMessageUpdate",
        "NpcAi",
        "NpcStats",
        "NpcStatsData",
        "Owner",
        "PixelArtPositionFix",
        "PlayerAllegiance",
        "PlayerOwnedProxy",
        "PlayerReference",
        "PositionAttach",
        "PrimaryWeapon",
        "PrimaryWeaponPrefabReference",
        "ProximityDetector",
        "ProximityElement",
        "Rigidbody",
        "RigidbodyCollisionStopper",
        "RigidbodyOfChild",
        "RotationOverrideList",
        "RpcCommand",
        "RunningState",
        "Scale",
        "ScreenPosFollower",
        "ShadowFollow",
        "ShaderBlink",
        "ShaderBlinkMaterials",
        "ShaderProperties",
        "ShaderPropertiesCache",
        "ShaderPropertyAnimation",
        "ShipCannonAttackConfig",
        "ShipSpecialAttackConfig",
        "ShipStateMachine",
        "SimpleProjectileMover",
        "SimpleProjectileMoverSpawnCommand",
        "SmoothLookAt",
        "SourceEntity",
        "SourceTransform",
        "SpawnCommand",
        "SpawnerOverrideDuration",
        "SpawnFromEffectsParent",
        "SpawnLocation",
        "SpawnTable",
        "SpawnTableItem",
        "Speed",
        "SpinningImpactMover",
        "Sprite",
        "SpriteSwitcher",
        "SpriteSwitcherAsset",
        "SpriteSwitchers",
        "StatModifiers",
        "StatusEffectElement",
        "StatusEffectTypeInfo",
        "Target",
        "TargetList",
        "TargetPosition",
        "TargetProvider",
        "TargetTransform",
        "Throw",
        "ThrowableBacktrackCommand",
        "ThrowDestroyer",
        "ThrowDestroyerCommand",
        "ThrowLerper",
        "Timer",
        "TimerCallback",
        "TimerDestroyer",
        "TimerDisabler",
        "TimerEnabler",
        "TimerSoulAbsorbExplosion",
        "Transform",
        "UnitTypeInfo",
        "VelocityFollow",
        "ViewFader",
        "ViewFaderAlpha",
        "VisibleBasedOnGraphicVersion",
        "WeaponColliderElement",
        "ZSorter"
    };

    /// <summary>
    /// componentTypes[i] is the component class for index i, in the same order as componentNames;
    /// for example componentTypes[26] is AttackAnimationComponent, the same type GameEntity passes
    /// to CreateComponent for index 26.
    /// </summary>
    public static readonly System.Type[] componentTypes = {
        typeof(ActiveScreenEffectPlayerComponent),
        typeof(ActiveWeaponChangedEventComponent),
        typeof(AddPlayerEventComponent),
        typeof(AdvancedStatModifiersComponent),
        typeof(AgentDestinationComponent),
        typeof(AgentPreviousDestinationComponent),
        typeof(AnchorPosOffsetComponent),
        typeof(AngleOffsetComponent),
        typeof(AnimationComponent),
        typeof(AnimationDoneComponent),
        typeof(AnimationFlagsComponent),
        typeof(AnimationProgressComponent),
        typeof(AnimatorComponent),
        typeof(AnyActiveWeaponChangedEventListenerComponent),
        typeof(AnyShipEnterBlockedListenerComponent),
        typeof(AnyShipEnterBlockedRemovedListenerComponent),
        typeof(AoeCastingHitComponent),
        typeof(AoeColliderTypeComponent),
        typeof(AoeCollisionComponent),
        typeof(AoeInfoComponent),
        typeof(AoeTickComponent),
        typeof(AoeTickingHitComponent),
        typeof(ArtPrefabReferenceComponent),
        typeof(AttachableFloatComponent),
        typeof(AttachedProjectileComponent),
        typeof(AttachedVfxTrackerComponent),
        typeof(AttackAnimationComponent),
        typeof(AttackCommandComponent),
        typeof(AttackDoHitComponent),
        typeof(AttackEventInfoComponent),
        typeof(CharacterControllerComponent),
        typeof(CombatAgentComponent),
        typeof(CombatAgentListComponent),
        typeof(CombatLogComponent),
        typeof(CombatProxyAgentComponent),
        typeof(CulledVisualsComponent),
        typeof(DestroyedComponent),
        typeof(DespawningEffectComponent),
        typeof(DirectionComponent),
        typeof(EnemyAllegianceComponent),
        typeof(EnemyOwnedProxyComponent),
        typeof(EquippedWeaponComponent),
        typeof(EquippedWeaponSwitchCommandComponent),
        typeof(EquippedWeaponSwitchingStateComponent),
        typeof(FadeDurationComponent),
        typeof(GameEntityIdComponent),
        typeof(HitBackComponent),
        typeof(HitImpulseComponent),
        typeof(HitTargetComponent),
        typeof(IdComponent),
        typeof(InactiveComponent),
        typeof(InputAxisCommandComponent),
        typeof(InputCollisionCommandComponent),
        typeof(InputStateComponent),
        typeof(InputStateCommandComponent),
        typeof(IntCounterComponent),
        typeof(InteractCommandComponent),
        typeof(InteractCommandUpdateComponent),
        typeof(IsCollidingComponent),
        typeof(KnockbackComponent),
        typeof(LifetimeComponent),
        typeof(LocalVelocityComponent),
        typeof(MainSceneObjectsPassComponent),
        typeof(MaskIndexComponent),
        typeof(NetworkIdComponent),
        typeof(NetworkMessageUpdateComponent),
        typeof(NpcAiComponent),
        typeof(NpcStatsComponent),
        typeof(NpcStatsDataComponent),
        typeof(OwnerComponent),
        typeof(PixelArtPositionFixComponent),
        typeof(PlayerAllegianceComponent),
        typeof(PlayerOwnedProxyComponent),
        typeof(PlayerReferenceComponent),
        typeof(PositionAttachComponent),
        typeof(PrimaryWeaponComponent),
        typeof(PrimaryWeaponPrefabReferenceComponent),
        typeof(ProximityDetectorComponent),
        typeof(ProximityElementComponent),
        typeof(RigidbodyComponent),
        typeof(RigidbodyCollisionStopperComponent),
        typeof(RigidbodyOfChildComponent),
        typeof(RotationOverrideListComponent),
        typeof(RpcCommandComponent),
        typeof(RunningStateComponent),
        typeof(ScaleComponent),
        typeof(ScreenPosFollowerComponent),
        typeof(ShadowFollowComponent),
        typeof(ShaderBlinkComponent),
        typeof(ShaderBlinkMaterialsComponent),
        typeof(ShaderPropertiesComponent),
        typeof(ShaderPropertiesCacheComponent),
        typeof(ShaderPropertyAnimationComponent),
        typeof(ShipCannonAttackConfigComponent),
        typeof(ShipSpecialAttackConfigComponent),
        typeof(ShipStateMachineComponent),
        typeof(SimpleProjectileMoverComponent),
        typeof(SimpleProjectileMoverSpawnCommandComponent),
        typeof(SmoothLookAtComponent),
        typeof(SourceEntityComponent),
        typeof(SourceTransformComponent),
        typeof(SpawnCommandComponent),
        typeof(SpawnerOverrideDurationComponent),
        typeof(SpawnFromEffectsParentComponent),
        typeof(SpawnLocationComponent),
        typeof(SpawnTableComponent),
        typeof(SpawnTableItemComponent),
        typeof(SpeedComponent),
        typeof(SpinningImpactMoverComponent),
        typeof(SpriteComponent),
        typeof(SpriteSwitcherComponent),
        typeof(SpriteSwitcherAssetComponent),
        typeof(SpriteSwitchersComponent),
        typeof(StatModifiersComponent),
        typeof(StatusEffectElementComponent),
        typeof(StatusEffectTypeInfoComponent),
        typeof(TargetComponent),
        typeof(TargetListComponent),
        typeof(TargetPositionComponent),
        typeof(TargetProviderComponent),
        typeof(TargetTransformComponent),
        typeof(ThrowComponent),
        typeof(ThrowableBacktrackCommandComponent),
        typeof(ThrowDestroyerComponent),
        typeof(ThrowDestroyerCommandComponent),
        typeof(ThrowLerperComponent),
        typeof(TimerComponent),
        typeof(TimerCallbackComponent),
        typeof(TimerDestroyerComponent),
        typeof(TimerDisablerComponent),
        typeof(TimerEnablerComponent),
        typeof(TimerSoulAbsorbExplosionComponent),
        typeof(TransformComponent),
        typeof(UnitTypeInfoComponent),
        typeof(VelocityFollowComponent),
        typeof(ViewFaderComponent),
        typeof(ViewFaderAlphaComponent),
        typeof(VisibleBasedOnGraphicVersionComponent),
        typeof(WeaponColliderElementComponent),
        typeof(ZSorterComponent)
    };
}

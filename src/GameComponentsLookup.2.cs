public static partial class GameComponentsLookup {
    /// <summary>
    /// Values run from 0 here to 67 at the end with no gaps or repeats, in alphabetical order of
    /// name. Each value is the slot number a matcher passes to AllOf, so renumbering a constant
    /// changes which component every matcher built from it selects.
    /// </summary>
    public const int ActiveScreenEffectPlayer = 0;
    public const int ActiveWeaponChangedEvent = 1;
    public const int AddPlayerEvent = 2;
    public const int AdvancedStatModifiers = 3;
    public const int AgentDestination = 4;
    public const int AgentPreviousDestination = 5;
    public const int AnchorPosOffset = 6;
    public const int AngleOffset = 7;
    public const int Animation = 8;
    public const int AnimationDone = 9;
    public const int AnimationFlags = 10;
    public const int AnimationProgress = 11;
    public const int Animator = 12;
    /// <summary>
    /// Listener components get ordinary slots of their own. This one is 13, distinct from
    /// ActiveWeaponChangedEvent at 1, so code that wants the listener must use this index and not
    /// the event's.
    /// </summary>
    public const int AnyActiveWeaponChangedEventListener = 13;
    public const int AnyShipEnterBlockedListener = 14;
    public const int AnyShipEnterBlockedRemovedListener = 15;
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
    public const int AttackAnimation = 26;
    public const int AttackCommand = 27;
    public const int AttackDoHit = 28;
    public const int AttackEventInfo = 29;
    public const int Attacking = 30;
    public const int AttackReference = 31;
    public const int AttackTellView = 32;
    public const int AttackTint = 33;
    public const int AwardedQuestItems = 34;
    /// <summary>
    /// BaseEnemyBehaviour at 35 and BehaviourTree at 36 are separate slots, so a matcher on
    /// BaseEnemyBehaviour requires only this component and not BehaviourTree.
    /// </summary>
    public const int BaseEnemyBehaviour = 35;
    public const int BehaviourTree = 36;
    public const int BlockEffectCooldown = 37;
    public const int BlockFreezeDuration = 38;
    public const int BossTrait = 39;
    public const int BurnCounter = 40;
    public const int CannonCooldown = 41;
    public const int Capsule = 42;
    public const int CharacterController = 43;
    public const int CharacterGender = 44;
    public const int ChargeAttacking = 45;
    public const int ChargeConfig = 46;
    public const int ChargingAttack = 47;
    public const int Chest = 48;
    public const int ChestInteractor = 49;
    public const int CollatedAoeAttacks = 50;
    public const int CollectibleCollectedEvent = 51;
    public const int CollectibleMagnetEvent = 52;
    public const int CollectibleReference = 53;
    public const int Collider = 54;
    public const int CombatAgent = 55;
    public const int CombatAgentHealthUpdatedEvent = 56;
    public const int CombatAgentList = 57;
    public const int CombatAggroDuration = 58;
    public const int CombatChecked = 59;
    public const int CombatLog = 60;
    public const int CombatProxyAgent = 61;
    public const int Culled = 62;
    public const int CulledVisuals = 63;
    public const int CurrentChargerAttackEntities = 64;
    public const int CurrentProjectileHitEntities = 65;
    public const int CurrentSensorRadius = 66;
    /// <summary>
    /// The highest value, 67, makes 68 slots in all. Any array indexed by these constants needs at
    /// least 68 entries for CutSceneFastForwardBlocked to fall inside it.
    /// </summary>
    public const int CutSceneFastForwardBlocked = 67;
}

/*
 * Creates one shared instance of each of 113 component types and keeps it as a private static
 * readonly field of GameEntity, which is an Entitas.Entity subclass. Because the fields are
 * static, every GameEntity in the process uses the same object for a given type, instead of each
 * entity allocating its own. Marking them readonly stops the references from being replaced once
 * the type initializer has set them. Being private, they can be reached only from members of
 * GameEntity, across all of its partial declarations. A shared instance is sound only for a
 * component whose state never has to differ between entities.
 */
using ProjectStar;
using Core;
public sealed partial class GameEntity : Entitas.Entity, IAoeCastingHitEntity, IAoeColliderTypeEntity, IAoeCollisionEntity, IAoeInfoEntity, IAoeTickEntity, IAoeTickingHitEntity, IAttackEventInfoEntity, ICombatAgentEntity, ICombatAgentListEntity, ICombatLogEntity, ICombatProxyAgentEntity, ICulledVisualsEntity, IDestroyedEntity, IDirectionEntity, IEnemyAllegianceEntity, IEnemyOwnedProxyEntity, IFadeDurationEntity, IGameEntityIdEntity, IHitTargetEntity, IIdEntity, IInactiveEntity, IInputStateCommandEntity, IIntCounterEntity, IInteractCommandEntity, IInteractCommandUpdateEntity, IManaEntity, IOnReviveCallbackEntity, IPlayerAllegianceEntity, IPlayerOwnedProxyEntity, IPositionAttachEntity, IPositionEntity, IProjectileInfoEntity, IProjectileReferenceEntity, IProxyTargetAlliesEntity, IProxyTargetEnemiesEntity, IProxyTargetSelfEntity, IShipCannonAttackConfigEntity, IShipSpecialAttackConfigEntity, ISourceEntity, ISourceTransformEntity, ISpawnerOverrideDurationEntity, ISpawnTableItemEntity, ITargetEntity, ITargetListEntity, ITargetPositionEntity, ITargetTransformEntity, ITimedBuffEntity, ITimerCallbackEntity, ITimerEntity, ITransformEntity {

    /// <summary>
    /// These initializers run once, in textual order from here down, when GameEntity's type
    /// initializer runs. If any constructor in this list throws, the runtime raises a
    /// TypeInitializationException. After that, GameEntity cannot be used for the rest of the
    /// process.
    /// </summary>
    static readonly AddPlayerEventComponent addPlayerEventComponent = new AddPlayerEventComponent();
    static readonly AnimationDoneComponent animationDoneComponent = new AnimationDoneComponent();
    /// <summary>
    /// The stem AoeCastingHit also appears in IAoeCastingHitEntity in the class's interface list.
    /// The same is true of the AoeCollision, AoeTick and AoeTickingHit fields just below.
    /// </summary>
    static readonly AoeCastingHitComponent aoeCastingHitComponent = new AoeCastingHitComponent();
    static readonly AoeCollisionComponent aoeCollisionComponent = new AoeCollisionComponent();
    static readonly AoeTickComponent aoeTickComponent = new AoeTickComponent();
    static readonly AoeTickingHitComponent aoeTickingHitComponent = new AoeTickingHitComponent();
    static readonly AttachedProjectileComponent attachedProjectileComponent = new AttachedProjectileComponent();
    static readonly AttackDoHitComponent attackDoHitComponent = new AttackDoHitComponent();
    static readonly AttackingComponent attackingComponent = new AttackingComponent();
    /// <summary>
    /// Where a type name has no Component suffix, as with BossTrait or ChargingAttack, the field
    /// name still ends in Component. The field and type names therefore differ, so search by type
    /// name when tracing a use.
    /// </summary>
    static readonly BossTrait bossTraitComponent = new BossTrait();
    static readonly ChargeAttackingComponent chargeAttackingComponent = new ChargeAttackingComponent();
    static readonly ChargingAttack chargingAttackComponent = new ChargingAttack();
    static readonly CollectibleMagnetEventComponent collectibleMagnetEventComponent = new CollectibleMagnetEventComponent();
    static readonly CombatCheckedComponent combatCheckedComponent = new CombatCheckedComponent();
    /// <summary>
    /// Culled and CulledVisuals are two separate types, and each gets its own instance. Only the
    /// CulledVisuals stem matches an interface the class implements, ICulledVisualsEntity.
    /// </summary>
    static readonly Culled culledComponent = new Culled();
    static readonly CulledVisuals culledVisualsComponent = new CulledVisuals();
    static readonly CutSceneFastForwardBlockedComponent cutSceneFastForwardBlockedComponent = new CutSceneFastForwardBlockedComponent();
    static readonly CutSceneFastForwardComponent cutSceneFastForwardComponent = new CutSceneFastForwardComponent();
    static readonly DashAttackUnlockedComponent dashAttackUnlockedComponent = new DashAttackUnlockedComponent();
    static readonly DeathEventProcessedComponent deathEventProcessedComponent = new DeathEventProcessedComponent();
    /// <summary>
    /// If two entities are handed this field's value, they hold the same object, so a reference
    /// comparison between them is true. Any change made to it through one entity would be visible
    /// through all of them.
    /// </summary>
    static readonly DestroyedComponent destroyedComponent = new DestroyedComponent();
    static readonly DestructibleComponent destructibleComponent = new DestructibleComponent();
    static readonly DisableHitFlash disableHitFlashComponent = new DisableHitFlash();
    /// <summary>
    /// EnemyAllegianceComponent shares its stem with IEnemyAllegianceEntity. Likewise,
    /// EnemyOwnedProxyComponent below shares its stem with IEnemyOwnedProxyEntity.
    /// </summary>
    static readonly EnemyAllegianceComponent enemyAllegianceComponent = new EnemyAllegianceComponent();
    static readonly EnemyComponent enemyComponent = new EnemyComponent();
    static readonly EnemyOwnedProxyComponent enemyOwnedProxyComponent = new EnemyOwnedProxyComponent();
    static readonly EquipmentUpgradeShopInteractableComponent equipmentUpgradeShopInteractableComponent = new EquipmentUpgradeShopInteractableComponent();
    static readonly FacePlayerWhenFlee facePlayerWhenFleeComponent = new FacePlayerWhenFlee();
    static readonly FinalPoint finalPointComponent = new FinalPoint();
    static readonly Fleeing fleeingComponent = new Fleeing();
    static readonly FloatBlockedComponent floatBlockedComponent = new FloatBlockedComponent();
    static readonly FlyingTrait flyingTraitComponent = new FlyingTrait();
    static readonly FollowingComponent followingComponent = new FollowingComponent();
    static readonly FreezeFacing freezeFacingComponent = new FreezeFacing();
    /// <summary>
    /// The list is sorted by field name, ignoring case, which is why fSMInteractableComponent comes
    /// after freezeFacingComponent. Moving a line only changes the order in which these
    /// constructors run.
    /// </summary>
    static readonly FSMInteractableComponent fSMInteractableComponent = new FSMInteractableComponent();
    static readonly GlobalInteractBlockedComponent globalInteractBlockedComponent = new GlobalInteractBlockedComponent();
    static readonly HitTargetComponent hitTargetComponent = new HitTargetComponent();
    static readonly HomingAroundSourceComponent homingAroundSourceComponent = new HomingAroundSourceComponent();
    /// <summary>
    /// InactiveComponent and InActiveTrapComponent differ in the case of one letter and are
    /// separate types. Only the first shares its stem with an interface here, IInactiveEntity.
    /// </summary>
    static readonly InactiveComponent inactiveComponent = new InactiveComponent();
    static readonly InActiveTrapComponent inActiveTrapComponent = new InActiveTrapComponent();
    static readonly InCombatModeComponent inCombatModeComponent = new InCombatModeComponent();
    static readonly InCutsceneComponent inCutsceneComponent = new InCutsceneComponent();
    static readonly InfinityComponent infinityComponent = new InfinityComponent();
    static readonly InShipComponent inShipComponent = new InShipComponent();
    static readonly InteractBlockedComponent interactBlockedComponent = new InteractBlockedComponent();
    static readonly InvincibleComponent invincibleComponent = new InvincibleComponent();
    static readonly InvulnerableComponent invulnerableComponent = new InvulnerableComponent();
    /// <summary>
    /// The field and its type share the exact name inWaterComponent. Inside the class, C# binds
    /// that simple name to the field in expressions, and to the type after new or in a declaration.
    /// </summary>
    static readonly inWaterComponent inWaterComponent = new inWaterComponent();
    static readonly JustSpawnedComponent justSpawnedComponent = new JustSpawnedComponent();
    static readonly KilledComponent killedComponent = new KilledComponent();
    static readonly LastBossComponent lastBossComponent = new LastBossComponent();
    static readonly LootDropEventComponent lootDropEventComponent = new LootDropEventComponent();
    static readonly MonsterCapturedComponent monsterCapturedComponent = new MonsterCapturedComponent();
    static readonly MonsterComponent monsterComponent = new MonsterComponent();
    static readonly MovingComponent movingComponent = new MovingComponent();
    static readonly NotEnoughGunAmmoEventComponent notEnoughGunAmmoEventComponent = new NotEnoughGunAmmoEventComponent();
    /// <summary>
    /// Only the first letter of the type name is lowered to make the field name. The acronym NPC
    /// therefore becomes nPCComponent, just as FSMInteractableComponent became
    /// fSMInteractableComponent.
    /// </summary>
    static readonly NPCComponent nPCComponent = new NPCComponent();
    /// <summary>
    /// PlayerAllegianceComponent and PlayerOwnedProxyComponent match IPlayerAllegianceEntity and
    /// IPlayerOwnedProxyEntity in the interface list. They mirror the enemy-side pair above.
    /// </summary>
    static readonly PlayerAllegianceComponent playerAllegianceComponent = new PlayerAllegianceComponent();
    static readonly PlayerCannotBeAggroedComponent playerCannotBeAggroedComponent = new PlayerCannotBeAggroedComponent();
    static readonly PlayerCharacterComponent playerCharacterComponent = new PlayerCharacterComponent();
    static readonly PlayerControlledComponent playerControlledComponent = new PlayerControlledComponent();
    static readonly PlayerFlinchingComponent playerFlinchingComponent = new PlayerFlinchingComponent();
    static readonly PlayerOwnedProxyComponent playerOwnedProxyComponent = new PlayerOwnedProxyComponent();
    /// <summary>
    /// PlayerShipComponent, ShipComponent and PlayerShipHealthUpdatedEventComponent are three
    /// distinct types. One shared object cannot stand in for another type, so each needs its own
    /// line.
    /// </summary>
    static readonly PlayerShipComponent playerShipComponent = new PlayerShipComponent();
    static readonly PlayerShipHealthUpdatedEventComponent playerShipHealthUpdatedEventComponent = new PlayerShipHealthUpdatedEventComponent();
    static readonly PlayerSleepingComponent playerSleepingComponent = new PlayerSleepingComponent();
    static readonly PlayingBossDeathSlowMotionComponent playingBossDeathSlowMotionComponent = new PlayingBossDeathSlowMotionComponent();
    static readonly PreviouslyRollingComponent previouslyRollingComponent = new PreviouslyRollingComponent();
    static readonly PreviouslyRunningComponent previouslyRunningComponent = new PreviouslyRunningComponent();
    static readonly ProcessingDestinationRelayComponent processingDestinationRelayComponent = new ProcessingDestinationRelayComponent();
    static readonly ProjectileCollidableComponent projectileCollidableComponent = new ProjectileCollidableComponent();
    static readonly ProjectileComponent projectileComponent = new ProjectileComponent();
    static readonly PromptAddPlayerEventComponent promptAddPlayerEventComponent = new PromptAddPlayerEventComponent();
    static readonly ProxyDontDestroyOnCutsceneComponent proxyDontDestroyOnCutsceneComponent = new ProxyDontDestroyOnCutsceneComponent();
    /// <summary>
    /// Each of the three ProxyTarget types (Allies, Enemies, Self) has its own instance. Each also
    /// matches an IProxyTarget…Entity interface that the class implements.
    /// </summary>
    static readonly ProxyTargetAlliesComponent proxyTargetAlliesComponent = new ProxyTargetAlliesComponent();
    static readonly ProxyTargetEnemiesComponent proxyTargetEnemiesComponent = new ProxyTargetEnemiesComponent();
    static readonly ProxyTargetSelfComponent proxyTargetSelfComponent = new ProxyTargetSelfComponent();
    static readonly QuestAutoSaveBlockedComponent questAutoSaveBlockedComponent = new QuestAutoSaveBlockedComponent();
    /// <summary>
    /// QuestFsmUpdateEveryFrame, NextFrame and ThisFrame are separate types with separate
    /// instances. The sort order places them EveryFrame, NextFrame, ThisFrame, which is
    /// alphabetical order, not any order of use.
    /// </summary>
    static readonly QuestFsmUpdateEveryFrameComponent questFsmUpdateEveryFrameComponent = new QuestFsmUpdateEveryFrameComponent();
    static readonly QuestFsmUpdateNextFrameComponent questFsmUpdateNextFrameComponent = new QuestFsmUpdateNextFrameComponent();
    static readonly QuestFsmUpdateThisFrameComponent questFsmUpdateThisFrameComponent = new QuestFsmUpdateThisFrameComponent();
    static readonly RemovePlayerEventComponent removePlayerEventComponent = new RemovePlayerEventComponent();
    static readonly RespawnPlayersEventComponent respawnPlayersEventComponent = new RespawnPlayersEventComponent();
    static readonly RevivableComponent revivableComponent = new RevivableComponent();
    static readonly RollBlockedComponent rollBlockedComponent = new RollBlockedComponent();
    static readonly RollingComponent rollingComponent = new RollingComponent();
    static readonly SaveParrotDestructibleColliderComponent saveParrotDestructibleColliderComponent = new SaveParrotDestructibleColliderComponent();
    static readonly SaveStoneInRangeComponent saveStoneInRangeComponent = new SaveStoneInRangeComponent();
    static readonly SaveStoneUpdateEventComponent saveStoneUpdateEventComponent = new SaveStoneUpdateEventComponent();
    static readonly SelfHealingComponent selfHealingComponent = new SelfHealingComponent();
    static readonly ShieldBlockingComponent shieldBlockingComponent = new ShieldBlockingComponent();
    static readonly ShieldReflectiveComponent shieldReflectiveComponent = new ShieldReflectiveComponent();
    /// <summary>
    /// ShipComponent sorts ahead of ShipEnterBlockedComponent because, ignoring case, "shipc" comes
    /// before "shipe" in the field names.
    /// </summary>
    static readonly ShipComponent shipComponent = new ShipComponent();
    static readonly ShipEnterBlockedComponent shipEnterBlockedComponent = new ShipEnterBlockedComponent();
    static readonly ShipEnterEventComponent shipEnterEventComponent = new ShipEnterEventComponent();
    static readonly ShipExitEventComponent shipExitEventComponent = new ShipExitEventComponent();
    static readonly ShipInteriorEnterEventComponent shipInteriorEnterEventComponent = new ShipInteriorEnterEventComponent();
    static readonly ShipSpecialAmmoCapacityUpdatedEventComponent shipSpecialAmmoCapacityUpdatedEventComponent = new ShipSpecialAmmoCapacityUpdatedEventComponent();
    static readonly SideScrollingModeComponent sideScrollingModeComponent = new SideScrollingModeComponent();
    static readonly SpecialAudioPlayComponent specialAudioPlayComponent = new SpecialAudioPlayComponent();
    static readonly SpellCastBlockedComponent spellCastBlockedComponent = new SpellCastBlockedComponent();
    /// <summary>
    /// Spirit is another type with no Component suffix. Its field is spiritComponent, and it sorts
    /// between spellCastBlockedComponent and sprintingComponent.
    /// </summary>
    static readonly Spirit spiritComponent = new Spirit();
    static readonly SprintingComponent sprintingComponent = new SprintingComponent();
    static readonly StopAddPlayerEventComponent stopAddPlayerEventComponent = new StopAddPlayerEventComponent();
    static readonly StrafeMovementComponent strafeMovementComponent = new StrafeMovementComponent();
    static readonly SwapWeaponBlockedComponent swapWeaponBlockedComponent = new SwapWeaponBlockedComponent();
    static readonly TargetGroupComponent targetGroupComponent = new TargetGroupComponent();
    static readonly TrapComponent trapComponent = new TrapComponent();
    static readonly TriggerableInteractableComponent triggerableInteractableComponent = new TriggerableInteractableComponent();
    static readonly UndamageableUnitComponent undamageableUnitComponent = new UndamageableUnitComponent();
    /// <summary>
    /// WaterTrait and inWaterComponent are different types, each with its own shared instance. The
    /// same holds for the other …Trait types, BossTrait and FlyingTrait.
    /// </summary>
    static readonly WaterTrait waterTraitComponent = new WaterTrait();
    static readonly Waypoint waypointComponent = new Waypoint();
    /// <summary>
    /// XAxisOnly is the last entry in the sorted list, so its constructor runs last among these
    /// initializers. A new field keeps the order only if it is inserted by name, ignoring case.
    /// </summary>
    static readonly XAxisOnly xAxisOnlyComponent = new XAxisOnly();
}

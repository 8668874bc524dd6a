/*
 * Gives each combat component a fixed integer index and pairs every index with a name and a
 * component type. The constants run from 0 to 54 in alphabetical order of the names, and
 * TotalComponents holds the count. componentNames and componentTypes list the same components in
 * that order, so one index reads matching entries from both arrays. Adding a component means
 * shifting every later constant, inserting at the same position in both arrays and raising
 * TotalComponents.
 */
using Entitas;
using ProjectStar;
using Core;
public static class CombatComponentsLookup {
    /// <summary>
    /// Each constant's value is also its position in both arrays. For example, index 0 reads
    /// "AnyUpdatedManaEventListener" and typeof(AnyUpdatedManaEventListenerComponent).
    /// </summary>
    public const int AnyUpdatedManaEventListener = 0;
    public const int AoeCastingHit = 1;
    public const int AoeColliderType = 2;
    public const int AoeCollision = 3;
    public const int AoeInfo = 4;
    public const int AoeTick = 5;
    public const int AoeTickingHit = 6;
    public const int Attack = 7;
    public const int AttackEventInfo = 8;
    public const int Collision = 9;
    public const int CollisionEnter = 10;
    public const int CollisionExit = 11;
    public const int CombatAgent = 12;
    public const int CombatAgentList = 13;
    public const int CombatDestroyedListener = 14;
    public const int CombatEvent = 15;
    public const int CombatLog = 16;
    public const int CombatProxyAgent = 17;
    public const int CriticalHit = 18;
    public const int DeathKnockback = 19;
    public const int Delay = 20;
    public const int Destroyed = 21;
    /// <summary>
    /// Destroyed is 21 in the combat numbering. Each context keeps its own lookup, so this value
    /// need not equal the audio context's Destroyed index, and the two should not be mixed.
    /// </summary>
    public const int DestructibleHitEvent = 22;
    public const int Direction = 23;
    public const int EnemyAllegiance = 24;
    public const int EnemyOwnedProxy = 25;
    public const int FixedEventValue = 26;
    public const int HitTarget = 27;
    public const int Inactive = 28;
    public const int IntCounter = 29;
    public const int Knockback = 30;
    /// <summary>
    /// Worked lookup: Mana = 31, so componentNames[31] is "Mana" and componentTypes[31] is
    /// ManaComponent.
    /// </summary>
    public const int Mana = 31;
    public const int ManaRegen = 32;
    public const int NotEnoughManaEvent = 33;
    public const int OnReviveCallback = 34;
    public const int PlayerAllegiance = 35;
    public const int PlayerOwnedProxy = 36;
    public const int Position = 37;
    public const int ProjectileCollision = 38;
    public const int ProjectileInfo = 39;
    public const int ProjectileReference = 40;
    public const int ProxyTargetAllies = 41;
    public const int ProxyTargetEnemies = 42;
    public const int ProxyTargetSelf = 43;
    public const int ShipCannonAttackConfig = 44;
    public const int ShipSpecialAttackConfig = 45;
    public const int Source = 46;
    public const int SourceTransform = 47;
    public const int Target = 48;
    public const int TargetList = 49;
    public const int TargetPosition = 50;
    public const int TargetTransform = 51;
    public const int TimedBuff = 52;
    public const int UpdatedManaEvent = 53;
    public const int WeaponSwingNumber = 54;

    /// <summary>
    /// One more than the highest index, 54, so an array sized by it has exactly one slot per index.
    /// </summary>
    public const int TotalComponents = 55;

    /// <summary>
    /// Holds 55 names in index order. The position of each string must equal its constant.
    /// </summary>
    public static readonly string[] componentNames = {
        "AnyUpdatedManaEventListener",
        "AoeCastingHit",
        "AoeColliderType",
        "AoeCollision",
        "AoeInfo",
        "AoeTick",
        "AoeTickingHit",
        "Attack",
        "AttackEventInfo",
        "Collision",
        "CollisionEnter",
        "CollisionExit",
        "CombatAgent",
        "CombatAgentList",
        "CombatDestroyedListener",
        "CombatEvent",
        "CombatLog",
        "CombatProxyAgent",
        "CriticalHit",
        "DeathKnockback",
        "Delay",
        "Destroyed",
        "DestructibleHitEvent",
        "Direction",
        "EnemyAllegiance",
        "EnemyOwnedProxy",
        "FixedEventValue",
        "HitTarget",
        "Inactive",
        "IntCounter",
        "Knockback",
        "Mana",
        "ManaRegen",
        "NotEnoughManaEvent",
        "OnReviveCallback",
        "PlayerAllegiance",
        "PlayerOwnedProxy",
        "Position",
        "ProjectileCollision",
        "ProjectileInfo",
        "ProjectileReference",
        "ProxyTargetAllies",
        "ProxyTargetEnemies",
        "ProxyTargetSelf",
        "ShipCannonAttackConfig",
        "ShipSpecialAttackConfig",
        "Source",
        "SourceTransform",
        "Target",
        "TargetList",
        "TargetPosition",
        "TargetTransform",
        "TimedBuff",
        "UpdatedManaEvent",
        "WeaponSwingNumber"
    };

    /// <summary>
    /// Lists types in the same order, so componentTypes[i] is the component class for index i. For
    /// example, AoeTick = 5 pairs with typeof(AoeTickComponent) at position 5.
    /// </summary>
    public static readonly System.Type[] componentTypes = {
        typeof(AnyUpdatedManaEventListenerComponent),
        typeof(AoeCastingHitComponent),
        typeof(AoeColliderTypeComponent),
        typeof(AoeCollisionComponent),
        typeof(AoeInfoComponent),
        typeof(AoeTickComponent),
        typeof(AoeTickingHitComponent),
        typeof(AttackComponent),
        typeof(AttackEventInfoComponent),
        typeof(CollisionComponent),
        typeof(CollisionEnterComponent),
        typeof(CollisionExitComponent),
        typeof(CombatAgentComponent),
        typeof(CombatAgentListComponent),
        typeof(CombatDestroyedListenerComponent),
        typeof(CombatEventComponent),
        typeof(CombatLogComponent),
        typeof(CombatProxyAgentComponent),
        typeof(CriticalHitComponent),
        typeof(DeathKnockbackComponent),
        typeof(DelayComponent),
        typeof(DestroyedComponent),
        typeof(DestructibleHitEventComponent),
        typeof(DirectionComponent),
        typeof(EnemyAllegianceComponent),
        typeof(EnemyOwnedProxyComponent),
        typeof(FixedEventValueComponent),
        typeof(HitTargetComponent),
        typeof(InactiveComponent),
        typeof(IntCounterComponent),
        typeof(KnockbackComponent),
        typeof(ManaComponent),
        typeof(ManaRegenComponent),
        typeof(NotEnoughManaEventComponent),
        typeof(OnReviveCallbackComponent),
        typeof(PlayerAllegianceComponent),
        typeof(PlayerOwnedProxyComponent),
        typeof(PositionComponent),
        typeof(ProjectileCollisionComponent),
        typeof(ProjectileInfoComponent),
        typeof(ProjectileReferenceComponent),
        typeof(ProxyTargetAlliesComponent),
        typeof(ProxyTargetEnemiesComponent),
        typeof(ProxyTargetSelfComponent),
        typeof(ShipCannonAttackConfigComponent),
        typeof(ShipSpecialAttackConfigComponent),
        typeof(SourceComponent),
        typeof(SourceTransformComponent),
        typeof(TargetComponent),
        typeof(TargetListComponent),
        typeof(TargetPositionComponent),
        typeof(TargetTransformComponent),
        typeof(TimedBuffComponent),
        typeof(UpdatedManaEventComponent),
        typeof(WeaponSwingNumberComponent)
    };
}

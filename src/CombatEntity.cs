using System.Collections.Generic;
using Entitas;
using ProjectStar;
using Core;

/// <summary>
/// Typed access to each combat component. Every accessor uses a fixed index, and that index must
/// match the component's position in the context's component list.
/// </summary>
public sealed class CombatEntity : Entitas.Entity, IAoeCastingHitEntity, IAoeColliderTypeEntity, IAoeCollisionEntity, IAoeInfoEntity, IAoeTickEntity, IAoeTickingHitEntity, IAttackEventInfoEntity, ICombatAgentEntity, ICombatAgentListEntity, ICombatLogEntity, ICombatProxyAgentEntity, IDestroyedEntity, IDirectionEntity, IEnemyAllegianceEntity, IEnemyOwnedProxyEntity, IHitTargetEntity, IInactiveEntity, IIntCounterEntity, IManaEntity, IOnReviveCallbackEntity, IPlayerAllegianceEntity, IPlayerOwnedProxyEntity, IPositionEntity, IProjectileInfoEntity, IProjectileReferenceEntity, IProxyTargetAlliesEntity, IProxyTargetEnemiesEntity, IProxyTargetSelfEntity, IShipCannonAttackConfigEntity, IShipSpecialAttackConfigEntity, ISourceEntity, ISourceTransformEntity, ITargetEntity, ITargetListEntity, ITargetPositionEntity, ITargetTransformEntity, ITimedBuffEntity
{
    /// <summary>
    /// One shared instance per flag type. These are safe to share because flag components carry no
    /// data.
    /// </summary>
    static readonly AoeCastingHitComponent aoeCastingHitComponent = new AoeCastingHitComponent();
    static readonly AoeCollisionComponent aoeCollisionComponent = new AoeCollisionComponent();
    static readonly AoeTickComponent aoeTickComponent = new AoeTickComponent();
    static readonly AoeTickingHitComponent aoeTickingHitComponent = new AoeTickingHitComponent();
    static readonly AttackComponent attackComponent = new AttackComponent();
    static readonly CollisionEnterComponent collisionEnterComponent = new CollisionEnterComponent();
    static readonly CollisionExitComponent collisionExitComponent = new CollisionExitComponent();
    static readonly CriticalHitComponent criticalHitComponent = new CriticalHitComponent();
    static readonly DeathKnockbackComponent deathKnockbackComponent = new DeathKnockbackComponent();
    static readonly DestroyedComponent destroyedComponent = new DestroyedComponent();
    static readonly DestructibleHitEventComponent destructibleHitEventComponent = new DestructibleHitEventComponent();
    static readonly EnemyAllegianceComponent enemyAllegianceComponent = new EnemyAllegianceComponent();
    static readonly EnemyOwnedProxyComponent enemyOwnedProxyComponent = new EnemyOwnedProxyComponent();
    static readonly HitTargetComponent hitTargetComponent = new HitTargetComponent();
    static readonly InactiveComponent inactiveComponent = new InactiveComponent();
    static readonly PlayerAllegianceComponent playerAllegianceComponent = new PlayerAllegianceComponent();
    static readonly PlayerOwnedProxyComponent playerOwnedProxyComponent = new PlayerOwnedProxyComponent();
    static readonly ProjectileCollisionComponent projectileCollisionComponent = new ProjectileCollisionComponent();
    static readonly ProxyTargetAlliesComponent proxyTargetAlliesComponent = new ProxyTargetAlliesComponent();
    static readonly ProxyTargetEnemiesComponent proxyTargetEnemiesComponent = new ProxyTargetEnemiesComponent();
    static readonly ProxyTargetSelfComponent proxyTargetSelfComponent = new ProxyTargetSelfComponent();

    /// <summary>
    /// Adds or removes a flag component. Setting a flag to the state it already has does nothing,
    /// so no add or remove event fires.
    /// </summary>
    void SetFlag(int index, bool value, IComponent sharedComponent)
    {
        if (value == HasComponent(index))
        {
            return;
        }

        if (value)
        {
            var componentPool = GetComponentPool(index);
            // Reuses a pooled instance when one is available. Otherwise it falls back to the
            // shared static instance, so turning a flag on does not allocate a new object.
            var component = componentPool.Count > 0 ? componentPool.Pop() : sharedComponent;
            AddComponent(index, component);
        }
        else
        {
            RemoveComponent(index);
        }
    }

    // AnyUpdatedManaEventListener (0)
    public AnyUpdatedManaEventListenerComponent anyUpdatedManaEventListener { get { return (AnyUpdatedManaEventListenerComponent)GetComponent(0); } }
    public bool hasAnyUpdatedManaEventListener { get { return HasComponent(0); } }

    /// <summary>
    /// Like every Add method here, this expects the component to be absent. In Entitas, adding a
    /// component that is already present throws.
    /// </summary>
    public void AddAnyUpdatedManaEventListener(List<IAnyUpdatedManaEventListener> newValue)
    {
        var index = 0;
        var component = (AnyUpdatedManaEventListenerComponent)CreateComponent(index, typeof(AnyUpdatedManaEventListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// The Replace methods also work when the component is absent, and then behave like Add. They
    /// fire a replace event even when the new value equals the old one.
    /// </summary>
    public void ReplaceAnyUpdatedManaEventListener(List<IAnyUpdatedManaEventListener> newValue)
    {
        var index = 0;
        var component = (AnyUpdatedManaEventListenerComponent)CreateComponent(index, typeof(AnyUpdatedManaEventListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveAnyUpdatedManaEventListener()
    {
        RemoveComponent(0);
    }

    /// <summary>
    /// Changes the existing list in place and then calls Replace. The replace event is what tells
    /// observers that the listener set changed. With no component yet, it starts a new list.
    /// </summary>
    public void AddAnyUpdatedManaEventListener(IAnyUpdatedManaEventListener value)
    {
        var listeners = hasAnyUpdatedManaEventListener
            ? anyUpdatedManaEventListener.value
            : new List<IAnyUpdatedManaEventListener>();
        listeners.Add(value);
        ReplaceAnyUpdatedManaEventListener(listeners);
    }

    /// <summary>
    /// The component must already exist, because the listener list is read without checking for it.
    /// Removing a listener that is not in the list leaves the list unchanged.
    /// </summary>
    public void RemoveAnyUpdatedManaEventListener(IAnyUpdatedManaEventListener value, bool removeComponentWhenEmpty = true)
    {
        var listeners = anyUpdatedManaEventListener.value;
        listeners.Remove(value);
        // When the list becomes empty it removes the whole component, unless the caller asks to
        // keep it. Otherwise it replaces the component so observers still see the change.
        if (removeComponentWhenEmpty && listeners.Count == 0)
        {
            RemoveAnyUpdatedManaEventListener();
        }
        else
        {
            ReplaceAnyUpdatedManaEventListener(listeners);
        }
    }

    // AoeCastingHit (1)
    public bool isAoeCastingHit
    {
        get { return HasComponent(1); }
        set { SetFlag(1, value, aoeCastingHitComponent); }
    }

    // AoeColliderType (2)
    public AoeColliderTypeComponent aoeColliderType { get { return (AoeColliderTypeComponent)GetComponent(2); } }
    public bool hasAoeColliderType { get { return HasComponent(2); } }

    public void AddAoeColliderType(AoeColliderType newValue)
    {
        var index = 2;
        var component = (AoeColliderTypeComponent)CreateComponent(index, typeof(AoeColliderTypeComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceAoeColliderType(AoeColliderType newValue)
    {
        var index = 2;
        var component = (AoeColliderTypeComponent)CreateComponent(index, typeof(AoeColliderTypeComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveAoeColliderType()
    {
        RemoveComponent(2);
    }

    // AoeCollision (3)
    public bool isAoeCollision
    {
        get { return HasComponent(3); }
        set { SetFlag(3, value, aoeCollisionComponent); }
    }

    // AoeInfo (4)
    public AoeInfoComponent aoeInfo { get { return (AoeInfoComponent)GetComponent(4); } }
    public bool hasAoeInfo { get { return HasComponent(4); } }

    public void AddAoeInfo(AoeInfo newValue)
    {
        var index = 4;
        var component = (AoeInfoComponent)CreateComponent(index, typeof(AoeInfoComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceAoeInfo(AoeInfo newValue)
    {
        var index = 4;
        var component = (AoeInfoComponent)CreateComponent(index, typeof(AoeInfoComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveAoeInfo()
    {
        RemoveComponent(4);
    }

    // AoeTick (5)
    public bool isAoeTick
    {
        get { return HasComponent(5); }
        set { SetFlag(5, value, aoeTickComponent); }
    }

    // AoeTickingHit (6)
    public bool isAoeTickingHit
    {
        get { return HasComponent(6); }
        set { SetFlag(6, value, aoeTickingHitComponent); }
    }

    // Attack (7)
    public bool isAttack
    {
        get { return HasComponent(7); }
        set { SetFlag(7, value, attackComponent); }
    }

    // AttackEventInfo (8)
    public AttackEventInfoComponent attackEventInfo { get { return (AttackEventInfoComponent)GetComponent(8); } }
    public bool hasAttackEventInfo { get { return HasComponent(8); } }

    public void AddAttackEventInfo(AttackEventInfo newValue)
    {
        var index = 8;
        var component = (AttackEventInfoComponent)CreateComponent(index, typeof(AttackEventInfoComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceAttackEventInfo(AttackEventInfo newValue)
    {
        var index = 8;
        var component = (AttackEventInfoComponent)CreateComponent(index, typeof(AttackEventInfoComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveAttackEventInfo()
    {
        RemoveComponent(8);
    }

    // Collision (9)
    public CollisionComponent collision { get { return (CollisionComponent)GetComponent(9); } }
    public bool hasCollision { get { return HasComponent(9); } }

    public void AddCollision(GameEntity newSource, GameEntity newOther)
    {
        var index = 9;
        var component = (CollisionComponent)CreateComponent(index, typeof(CollisionComponent));
        component.source = newSource;
        component.other = newOther;
        AddComponent(index, component);
    }

    public void ReplaceCollision(GameEntity newSource, GameEntity newOther)
    {
        var index = 9;
        var component = (CollisionComponent)CreateComponent(index, typeof(CollisionComponent));
        component.source = newSource;
        component.other = newOther;
        ReplaceComponent(index, component);
    }

    public void RemoveCollision()
    {
        RemoveComponent(9);
    }

    // CollisionEnter (10)
    public bool isCollisionEnter
    {
        get { return HasComponent(10); }
        set { SetFlag(10, value, collisionEnterComponent); }
    }

    // CollisionExit (11)
    public bool isCollisionExit
    {
        get { return HasComponent(11); }
        set { SetFlag(11, value, collisionExitComponent); }
    }

    // CombatAgent (12)
    public CombatAgentComponent combatAgent { get { return (CombatAgentComponent)GetComponent(12); } }
    public bool hasCombatAgent { get { return HasComponent(12); } }

    public void AddCombatAgent(CombatAgent newValue)
    {
        var index = 12;
        var component = (CombatAgentComponent)CreateComponent(index, typeof(CombatAgentComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceCombatAgent(CombatAgent newValue)
    {
        var index = 12;
        var component = (CombatAgentComponent)CreateComponent(index, typeof(CombatAgentComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveCombatAgent()
    {
        RemoveComponent(12);
    }

    // CombatAgentList (13)
    public CombatAgentListComponent combatAgentList { get { return (CombatAgentListComponent)GetComponent(13); } }
    public bool hasCombatAgentList { get { return HasComponent(13); } }

    public void AddCombatAgentList(List<CombatAgent> newList)
    {
        var index = 13;
        var component = (CombatAgentListComponent)CreateComponent(index, typeof(CombatAgentListComponent));
        component.list = newList;
        AddComponent(index, component);
    }

    public void ReplaceCombatAgentList(List<CombatAgent> newList)
    {
        var index = 13;
        var component = (CombatAgentListComponent)CreateComponent(index, typeof(CombatAgentListComponent));
        component.list = newList;
        ReplaceComponent(index, component);
    }

    public void RemoveCombatAgentList()
    {
        RemoveComponent(13);
    }

    // CombatDestroyedListener (14)
    public CombatDestroyedListenerComponent combatDestroyedListener { get { return (CombatDestroyedListenerComponent)GetComponent(14); } }
    public bool hasCombatDestroyedListener { get { return HasComponent(14); } }

    public void AddCombatDestroyedListener(List<ICombatDestroyedListener> newValue)
    {
        var index = 14;
        var component = (CombatDestroyedListenerComponent)CreateComponent(index, typeof(CombatDestroyedListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceCombatDestroyedListener(List<ICombatDestroyedListener> newValue)
    {
        var index = 14;
        var component = (CombatDestroyedListenerComponent)CreateComponent(index, typeof(CombatDestroyedListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveCombatDestroyedListener()
    {
        RemoveComponent(14);
    }

    /// <summary>
    /// Works like the mana listener helper: the list is changed in place and then Replace fires the
    /// change event.
    /// </summary>
    public void AddCombatDestroyedListener(ICombatDestroyedListener value)
    {
        var listeners = hasCombatDestroyedListener
            ? combatDestroyedListener.value
            : new List<ICombatDestroyedListener>();
        listeners.Add(value);
        ReplaceCombatDestroyedListener(listeners);
    }

    /// <summary>
    /// The component must be present before calling this. Passing false keeps an empty component
    /// attached instead of removing it.
    /// </summary>
    public void RemoveCombatDestroyedListener(ICombatDestroyedListener value, bool removeComponentWhenEmpty = true)
    {
        var listeners = combatDestroyedListener.value;
        listeners.Remove(value);
        if (removeComponentWhenEmpty && listeners.Count == 0)
        {
            RemoveCombatDestroyedListener();
        }
        else
        {
            ReplaceCombatDestroyedListener(listeners);
        }
    }

    // CombatEvent (15)
    public CombatEventComponent combatEvent { get { return (CombatEventComponent)GetComponent(15); } }
    public bool hasCombatEvent { get { return HasComponent(15); } }

    public void AddCombatEvent(CombatEvent newValue)
    {
        var index = 15;
        var component = (CombatEventComponent)CreateComponent(index, typeof(CombatEventComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceCombatEvent(CombatEvent newValue)
    {
        var index = 15;
        var component = (CombatEventComponent)CreateComponent(index, typeof(CombatEventComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveCombatEvent()
    {
        RemoveComponent(15);
    }

    // CombatLog (16)
    public CombatLogComponent combatLog { get { return (CombatLogComponent)GetComponent(16); } }
    public bool hasCombatLog { get { return HasComponent(16); } }

    public void AddCombatLog(CombatLog newValue)
    {
        var index = 16;
        var component = (CombatLogComponent)CreateComponent(index, typeof(CombatLogComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceCombatLog(CombatLog newValue)
    {
        var index = 16;
        var component = (CombatLogComponent)CreateComponent(index, typeof(CombatLogComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveCombatLog()
    {
        RemoveComponent(16);
    }

    // CombatProxyAgent (17)
    public CombatProxyAgentComponent combatProxyAgent { get { return (CombatProxyAgentComponent)GetComponent(17); } }
    public bool hasCombatProxyAgent { get { return HasComponent(17); } }

    public void AddCombatProxyAgent(GameEntity newSourceEntity, CombatProxyAgent newValue)
    {
        var index = 17;
        var component = (CombatProxyAgentComponent)CreateComponent(index, typeof(CombatProxyAgentComponent));
        component.sourceEntity = newSourceEntity;
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceCombatProxyAgent(GameEntity newSourceEntity, CombatProxyAgent newValue)
    {
        var index = 17;
        var component = (CombatProxyAgentComponent)CreateComponent(index, typeof(CombatProxyAgentComponent));
        component.sourceEntity = newSourceEntity;
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveCombatProxyAgent()
    {
        RemoveComponent(17);
    }

    // CriticalHit (18)
    public bool isCriticalHit
    {
        get { return HasComponent(18); }
        set { SetFlag(18, value, criticalHitComponent); }
    }

    // DeathKnockback (19)
    public bool isDeathKnockback
    {
        get { return HasComponent(19); }
        set { SetFlag(19, value, deathKnockbackComponent); }
    }

    // Delay (20)
    public DelayComponent delay { get { return (DelayComponent)GetComponent(20); } }
    public bool hasDelay { get { return HasComponent(20); } }

    public void AddDelay(float newValue)
    {
        var index = 20;
        var component = (DelayComponent)CreateComponent(index, typeof(DelayComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceDelay(float newValue)
    {
        var index = 20;
        var component = (DelayComponent)CreateComponent(index, typeof(DelayComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveDelay()
    {
        RemoveComponent(20);
    }

    // Destroyed (21)
    public bool isDestroyed
    {
        get { return HasComponent(21); }
        set { SetFlag(21, value, destroyedComponent); }
    }

    // DestructibleHitEvent (22)
    public bool isDestructibleHitEvent
    {
        get { return HasComponent(22); }
        set { SetFlag(22, value, destructibleHitEventComponent); }
    }

    // Direction (23)
    public DirectionComponent direction { get { return (DirectionComponent)GetComponent(23); } }
    public bool hasDirection { get { return HasComponent(23); } }

    public void AddDirection(UnityEngine.Vector3 newValue)
    {
        var index = 23;
        var component = (DirectionComponent)CreateComponent(index, typeof(DirectionComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceDirection(UnityEngine.Vector3 newValue)
    {
        var index = 23;
        var component = (DirectionComponent)CreateComponent(index, typeof(DirectionComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveDirection()
    {
        RemoveComponent(23);
    }

    // EnemyAllegiance (24)
    public bool isEnemyAllegiance
    {
        get { return HasComponent(24); }
        set { SetFlag(24, value, enemyAllegianceComponent); }
    }

    // EnemyOwnedProxy (25)
    public bool isEnemyOwnedProxy
    {
        get { return HasComponent(25); }
        set { SetFlag(25, value, enemyOwnedProxyComponent); }
    }

    // FixedEventValue (26)
    public FixedEventValueComponent fixedEventValue { get { return (FixedEventValueComponent)GetComponent(26); } }
    public bool hasFixedEventValue { get { return HasComponent(26); } }

    public void AddFixedEventValue(int newValue)
    {
        var index = 26;
        var component = (FixedEventValueComponent)CreateComponent(index, typeof(FixedEventValueComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceFixedEventValue(int newValue)
    {
        var index = 26;
        var component = (FixedEventValueComponent)CreateComponent(index, typeof(FixedEventValueComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveFixedEventValue()
    {
        RemoveComponent(26);
    }

    // HitTarget (27)
    public bool isHitTarget
    {
        get { return HasComponent(27); }
        set { SetFlag(27, value, hitTargetComponent); }
    }

    // Inactive (28)
    public bool isInactive
    {
        get { return HasComponent(28); }
        set { SetFlag(28, value, inactiveComponent); }
    }

    // IntCounter (29)
    public IntCounterComponent intCounter { get { return (IntCounterComponent)GetComponent(29); } }
    public bool hasIntCounter { get { return HasComponent(29); } }

    public void AddIntCounter(int newValue)
    {
        var index = 29;
        var component = (IntCounterComponent)CreateComponent(index, typeof(IntCounterComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceIntCounter(int newValue)
    {
        var index = 29;
        var component = (IntCounterComponent)CreateComponent(index, typeof(IntCounterComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveIntCounter()
    {
        RemoveComponent(29);
    }

    // Knockback (30)
    public KnockbackComponent knockback { get { return (KnockbackComponent)GetComponent(30); } }
    public bool hasKnockback { get { return HasComponent(30); } }

    /// <summary>
    /// The three values are written before AddComponent, so observers see a fully filled component
    /// when the add event fires.
    /// </summary>
    public void AddKnockback(float newDistance, float newDuration, EasingFunction.Ease newEase)
    {
        var index = 30;
        var component = (KnockbackComponent)CreateComponent(index, typeof(KnockbackComponent));
        component.distance = newDistance;
        component.duration = newDuration;
        component.ease = newEase;
        AddComponent(index, component);
    }

    public void ReplaceKnockback(float newDistance, float newDuration, EasingFunction.Ease newEase)
    {
        var index = 30;
        var component = (KnockbackComponent)CreateComponent(index, typeof(KnockbackComponent));
        component.distance = newDistance;
        component.duration = newDuration;
        component.ease = newEase;
        ReplaceComponent(index, component);
    }

    public void RemoveKnockback()
    {
        RemoveComponent(30);
    }

    // Mana (31)
    public ManaComponent mana { get { return (ManaComponent)GetComponent(31); } }
    public bool hasMana { get { return HasComponent(31); } }

    /// <summary>
    /// Stores a reference to the gauge, so the caller and this entity share the same object.
    /// </summary>
    public void AddMana(ValueGauge newValue)
    {
        var index = 31;
        var component = (ManaComponent)CreateComponent(index, typeof(ManaComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceMana(ValueGauge newValue)
    {
        var index = 31;
        var component = (ManaComponent)CreateComponent(index, typeof(ManaComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveMana()
    {
        RemoveComponent(31);
    }

    // ManaRegen (32)
    public ManaRegenComponent manaRegen { get { return (ManaRegenComponent)GetComponent(32); } }
    public bool hasManaRegen { get { return HasComponent(32); } }

    public void AddManaRegen(int newValue)
    {
        var index = 32;
        var component = (ManaRegenComponent)CreateComponent(index, typeof(ManaRegenComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceManaRegen(int newValue)
    {
        var index = 32;
        var component = (ManaRegenComponent)CreateComponent(index, typeof(ManaRegenComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveManaRegen()
    {
        RemoveComponent(32);
    }

    // NotEnoughManaEvent (33)
    public NotEnoughManaEventComponent notEnoughManaEvent { get { return (NotEnoughManaEventComponent)GetComponent(33); } }
    public bool hasNotEnoughManaEvent { get { return HasComponent(33); } }

    public void AddNotEnoughManaEvent(int newRequiredMana)
    {
        var index = 33;
        var component = (NotEnoughManaEventComponent)CreateComponent(index, typeof(NotEnoughManaEventComponent));
        component.requiredMana = newRequiredMana;
        AddComponent(index, component);
    }

    public void ReplaceNotEnoughManaEvent(int newRequiredMana)
    {
        var index = 33;
        var component = (NotEnoughManaEventComponent)CreateComponent(index, typeof(NotEnoughManaEventComponent));
        component.requiredMana = newRequiredMana;
        ReplaceComponent(index, component);
    }

    public void RemoveNotEnoughManaEvent()
    {
        RemoveComponent(33);
    }

    // OnReviveCallback (34)
    public OnReviveCallbackComponent onReviveCallback { get { return (OnReviveCallbackComponent)GetComponent(34); } }
    public bool hasOnReviveCallback { get { return HasComponent(34); } }

    public void AddOnReviveCallback(Sigtrap.Relays.Relay newValue)
    {
        var index = 34;
        var component = (OnReviveCallbackComponent)CreateComponent(index, typeof(OnReviveCallbackComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceOnReviveCallback(Sigtrap.Relays.Relay newValue)
    {
        var index = 34;
        var component = (OnReviveCallbackComponent)CreateComponent(index, typeof(OnReviveCallbackComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveOnReviveCallback()
    {
        RemoveComponent(34);
    }

    // PlayerAllegiance (35)
    public bool isPlayerAllegiance
    {
        get { return HasComponent(35); }
        set { SetFlag(35, value, playerAllegianceComponent); }
    }

    // PlayerOwnedProxy (36)
    public bool isPlayerOwnedProxy
    {
        get { return HasComponent(36); }
        set { SetFlag(36, value, playerOwnedProxyComponent); }
    }

    // Position (37)
    public PositionComponent position { get { return (PositionComponent)GetComponent(37); } }
    public bool hasPosition { get { return HasComponent(37); } }

    public void AddPosition(UnityEngine.Vector3 newValue)
    {
        var index = 37;
        var component = (PositionComponent)CreateComponent(index, typeof(PositionComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplacePosition(UnityEngine.Vector3 newValue)
    {
        var index = 37;
        var component = (PositionComponent)CreateComponent(index, typeof(PositionComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemovePosition()
    {
        RemoveComponent(37);
    }

    // ProjectileCollision (38)
    public bool isProjectileCollision
    {
        get { return HasComponent(38); }
        set { SetFlag(38, value, projectileCollisionComponent); }
    }

    // ProjectileInfo (39)
    public ProjectileInfoComponent projectileInfo { get { return (ProjectileInfoComponent)GetComponent(39); } }
    public bool hasProjectileInfo { get { return HasComponent(39); } }

    public void AddProjectileInfo(ProjectileInfo newValue)
    {
        var index = 39;
        var component = (ProjectileInfoComponent)CreateComponent(index, typeof(ProjectileInfoComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceProjectileInfo(ProjectileInfo newValue)
    {
        var index = 39;
        var component = (ProjectileInfoComponent)CreateComponent(index, typeof(ProjectileInfoComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveProjectileInfo()
    {
        RemoveComponent(39);
    }

    // ProjectileReference (40)
    public ProjectileReferenceComponent projectileReference { get { return (ProjectileReferenceComponent)GetComponent(40); } }
    public bool hasProjectileReference { get { return HasComponent(40); } }

    public void AddProjectileReference(GameEntity newValue)
    {
        var index = 40;
        var component = (ProjectileReferenceComponent)CreateComponent(index, typeof(ProjectileReferenceComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceProjectileReference(GameEntity newValue)
    {
        var index = 40;
        var component = (ProjectileReferenceComponent)CreateComponent(index, typeof(ProjectileReferenceComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveProjectileReference()
    {
        RemoveComponent(40);
    }

    // ProxyTargetAllies (41)
    public bool isProxyTargetAllies
    {
        get { return HasComponent(41); }
        set { SetFlag(41, value, proxyTargetAlliesComponent); }
    }

    // ProxyTargetEnemies (42)
    public bool isProxyTargetEnemies
    {
        get { return HasComponent(42); }
        set { SetFlag(42, value, proxyTargetEnemiesComponent); }
    }

    // ProxyTargetSelf (43)
    public bool isProxyTargetSelf
    {
        get { return HasComponent(43); }
        set { SetFlag(43, value, proxyTargetSelfComponent); }
    }

    // ShipCannonAttackConfig (44)
    public ShipCannonAttackConfigComponent shipCannonAttackConfig { get { return (ShipCannonAttackConfigComponent)GetComponent(44); } }
    public bool hasShipCannonAttackConfig { get { return HasComponent(44); } }

    public void AddShipCannonAttackConfig(ShipCannonAttackConfig newValue)
    {
        var index = 44;
        var component = (ShipCannonAttackConfigComponent)CreateComponent(index, typeof(ShipCannonAttackConfigComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceShipCannonAttackConfig(ShipCannonAttackConfig newValue)
    {
        var index = 44;
        var component = (ShipCannonAttackConfigComponent)CreateComponent(index, typeof(ShipCannonAttackConfigComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveShipCannonAttackConfig()
    {
        RemoveComponent(44);
    }

    // ShipSpecialAttackConfig (45)
    public ShipSpecialAttackConfigComponent shipSpecialAttackConfig { get { return (ShipSpecialAttackConfigComponent)GetComponent(45); } }
    public bool hasShipSpecialAttackConfig { get { return HasComponent(45); } }

    public void AddShipSpecialAttackConfig(ShipCannonAttackConfig newValue)
    {
        var index = 45;
        var component = (ShipSpecialAttackConfigComponent)CreateComponent(index, typeof(ShipSpecialAttackConfigComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceShipSpecialAttackConfig(ShipCannonAttackConfig newValue)
    {
        var index = 45;
        var component = (ShipSpecialAttackConfigComponent)CreateComponent(index, typeof(ShipSpecialAttackConfigComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveShipSpecialAttackConfig()
    {
        RemoveComponent(45);
    }

    // Source (46)
    public SourceComponent source { get { return (SourceComponent)GetComponent(46); } }
    public bool hasSource { get { return HasComponent(46); } }

    public void AddSource(GameEntity newValue)
    {
        var index = 46;
        var component = (SourceComponent)CreateComponent(index, typeof(SourceComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceSource(GameEntity newValue)
    {
        var index = 46;
        var component = (SourceComponent)CreateComponent(index, typeof(SourceComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveSource()
    {
        RemoveComponent(46);
    }

    // SourceTransform (47)
    public SourceTransformComponent sourceTransform { get { return (SourceTransformComponent)GetComponent(47); } }
    public bool hasSourceTransform { get { return HasComponent(47); } }

    public void AddSourceTransform(UnityEngine.Transform newValue)
    {
        var index = 47;
        var component = (SourceTransformComponent)CreateComponent(index, typeof(SourceTransformComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceSourceTransform(UnityEngine.Transform newValue)
    {
        var index = 47;
        var component = (SourceTransformComponent)CreateComponent(index, typeof(SourceTransformComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveSourceTransform()
    {
        RemoveComponent(47);
    }

    // Target (48)
    public TargetComponent target { get { return (TargetComponent)GetComponent(48); } }
    public bool hasTarget { get { return HasComponent(48); } }

    public void AddTarget(GameEntity newValue)
    {
        var index = 48;
        var component = (TargetComponent)CreateComponent(index, typeof(TargetComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceTarget(GameEntity newValue)
    {
        var index = 48;
        var component = (TargetComponent)CreateComponent(index, typeof(TargetComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveTarget()
    {
        RemoveComponent(48);
    }

    // TargetList (49)
    public TargetListComponent targetList { get { return (TargetListComponent)GetComponent(49); } }
    public bool hasTargetList { get { return HasComponent(49); } }

    public void AddTargetList(List<GameEntity> newList)
    {
        var index = 49;
        var component = (TargetListComponent)CreateComponent(index, typeof(TargetListComponent));
        component.list = newList;
        AddComponent(index, component);
    }

    public void ReplaceTargetList(List<GameEntity> newList)
    {
        var index = 49;
        var component = (TargetListComponent)CreateComponent(index, typeof(TargetListComponent));
        component.list = newList;
        ReplaceComponent(index, component);
    }

    public void RemoveTargetList()
    {
        RemoveComponent(49);
    }

    // TargetPosition (50)
    public TargetPositionComponent targetPosition { get { return (TargetPositionComponent)GetComponent(50); } }
    public bool hasTargetPosition { get { return HasComponent(50); } }

    public void AddTargetPosition(UnityEngine.Vector3 newValue)
    {
        var index = 50;
        var component = (TargetPositionComponent)CreateComponent(index, typeof(TargetPositionComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceTargetPosition(UnityEngine.Vector3 newValue)
    {
        var index = 50;
        var component = (TargetPositionComponent)CreateComponent(index, typeof(TargetPositionComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveTargetPosition()
    {
        RemoveComponent(50);
    }

    // TargetTransform (51)
    public TargetTransformComponent targetTransform { get { return (TargetTransformComponent)GetComponent(51); } }
    public bool hasTargetTransform { get { return HasComponent(51); } }

    public void AddTargetTransform(UnityEngine.Transform newValue)
    {
        var index = 51;
        var component = (TargetTransformComponent)CreateComponent(index, typeof(TargetTransformComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceTargetTransform(UnityEngine.Transform newValue)
    {
        var index = 51;
        var component = (TargetTransformComponent)CreateComponent(index, typeof(TargetTransformComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveTargetTransform()
    {
        RemoveComponent(51);
    }

    // TimedBuff (52)
    public TimedBuffComponent timedBuff { get { return (TimedBuffComponent)GetComponent(52); } }
    public bool hasTimedBuff { get { return HasComponent(52); } }

    /// <summary>
    /// Both fields are set before the add, so observers never see a buff list without its relay.
    /// </summary>
    public void AddTimedBuff(List<CombatTimedBuff> newList, Sigtrap.Relays.Relay<BuffEventType> newBuffRelay)
    {
        var index = 52;
        var component = (TimedBuffComponent)CreateComponent(index, typeof(TimedBuffComponent));
        component.list = newList;
        component.buffRelay = newBuffRelay;
        AddComponent(index, component);
    }

    public void ReplaceTimedBuff(List<CombatTimedBuff> newList, Sigtrap.Relays.Relay<BuffEventType> newBuffRelay)
    {
        var index = 52;
        var component = (TimedBuffComponent)CreateComponent(index, typeof(TimedBuffComponent));
        component.list = newList;
        component.buffRelay = newBuffRelay;
        ReplaceComponent(index, component);
    }

    public void RemoveTimedBuff()
    {
        RemoveComponent(52);
    }

    // UpdatedManaEvent (53)
    public UpdatedManaEventComponent updatedManaEvent { get { return (UpdatedManaEventComponent)GetComponent(53); } }
    public bool hasUpdatedManaEvent { get { return HasComponent(53); } }

    /// <summary>
    /// Both values are written before the add event fires, so a listener can read prevValue and
    /// newValue together.
    /// </summary>
    public void AddUpdatedManaEvent(int newPrevValue, int newNewValue)
    {
        var index = 53;
        var component = (UpdatedManaEventComponent)CreateComponent(index, typeof(UpdatedManaEventComponent));
        component.prevValue = newPrevValue;
        component.newValue = newNewValue;
        AddComponent(index, component);
    }

    public void ReplaceUpdatedManaEvent(int newPrevValue, int newNewValue)
    {
        var index = 53;
        var component = (UpdatedManaEventComponent)CreateComponent(index, typeof(UpdatedManaEventComponent));
        component.prevValue = newPrevValue;
        component.newValue = newNewValue;
        ReplaceComponent(index, component);
    }

    public void RemoveUpdatedManaEvent()
    {
        RemoveComponent(53);
    }

    // WeaponSwingNumber (54)
    public WeaponSwingNumberComponent weaponSwingNumber { get { return (WeaponSwingNumberComponent)GetComponent(54); } }
    public bool hasWeaponSwingNumber { get { return HasComponent(54); } }

    public void AddWeaponSwingNumber(int newValue)
    {
        var index = 54;
        var component = (WeaponSwingNumberComponent)CreateComponent(index, typeof(WeaponSwingNumberComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceWeaponSwingNumber(int newValue)
    {
        var index = 54;
        var component = (WeaponSwingNumberComponent)CreateComponent(index, typeof(WeaponSwingNumberComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveWeaponSwingNumber()
    {
        RemoveComponent(54);
    }
}

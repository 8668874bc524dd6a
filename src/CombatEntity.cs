/*
 * Gives a combat entity typed access to its components. For each component index from 0 to 54, as
 * written in the section headers, there is a getter and a has check. Data components also get Add,
 * Replace and Remove methods that fetch an instance through CreateComponent, fill its fields and
 * pass it to the Entitas base entity. Fieldless tags are bool properties whose setters all go
 * through SetFlag. Add requires the component to be absent, while Replace works either way, so
 * callers check the has property before adding. The two listener components also get helpers that
 * edit the stored list in place and then replace the component.
 */
using System.Collections.Generic;
using Entitas;
using ProjectStar;
using Core;

/// <summary>
/// The interface list has no entry for Attack, Collision, CollisionEnter, CollisionExit,
/// CriticalHit, DeathKnockback, Delay, DestructibleHitEvent, FixedEventValue, Knockback, ManaRegen,
/// CombatEvent, CombatDestroyedListener, WeaponSwingNumber or the mana event and listener
/// components. Their typed members are reachable only on a CombatEntity reference, not through one
/// of these interfaces.
/// </summary>
public sealed class CombatEntity : Entitas.Entity, IAoeCastingHitEntity, IAoeColliderTypeEntity, IAoeCollisionEntity, IAoeInfoEntity, IAoeTickEntity, IAoeTickingHitEntity, IAttackEventInfoEntity, ICombatAgentEntity, ICombatAgentListEntity, ICombatLogEntity, ICombatProxyAgentEntity, IDestroyedEntity, IDirectionEntity, IEnemyAllegianceEntity, IEnemyOwnedProxyEntity, IHitTargetEntity, IInactiveEntity, IIntCounterEntity, IManaEntity, IOnReviveCallbackEntity, IPlayerAllegianceEntity, IPlayerOwnedProxyEntity, IPositionEntity, IProjectileInfoEntity, IProjectileReferenceEntity, IProxyTargetAlliesEntity, IProxyTargetEnemiesEntity, IProxyTargetSelfEntity, IShipCannonAttackConfigEntity, IShipSpecialAttackConfigEntity, ISourceEntity, ISourceTransformEntity, ITargetEntity, ITargetListEntity, ITargetPositionEntity, ITargetTransformEntity, ITimedBuffEntity
{
    /// <summary>
    /// One instance of each tag is shared by every CombatEntity. Sharing works because tag
    /// components have no fields, so no entity's state can leak into another through them.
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
    /// Common path for every tag setter. It adds or removes the tag at index only when the
    /// requested state differs from the current one. index must equal the CombatComponentsLookup
    /// constant that the matching getter reads.
    /// </summary>
    void SetFlag(int index, bool value, IComponent sharedComponent)
    {
        // This early return makes the setters idempotent. Setting isAttack = true on an entity
        // that already has Attack does nothing, where a second AddComponent would throw. Setting
        // false on an entity without it also does nothing, where RemoveComponent would throw.
        if (value == HasComponent(index))
        {
            return;
        }

        if (value)
        {
            var componentPool = GetComponentPool(index);
            // A pooled instance is preferred over the shared one. For example, with the pool for
            // index 7 empty, isAttack = true attaches attackComponent. Either choice is correct
            // because the tag carries no data.
            var component = componentPool.Count > 0 ? componentPool.Pop() : sharedComponent;
            AddComponent(index, component);
        }
        else
        {
            // Entitas pushes the removed instance back into the pool for this index. That is how a
            // later SetFlag call can find Count > 0 and reuse it.
            RemoveComponent(index);
        }
    }

    // AnyUpdatedManaEventListener (0)
    public AnyUpdatedManaEventListenerComponent anyUpdatedManaEventListener { get { return (AnyUpdatedManaEventListenerComponent)GetComponent(CombatComponentsLookup.AnyUpdatedManaEventListener); } }
    /// <summary>
    /// The getter above casts GetComponent's result, and Entitas throws when the index is absent,
    /// so check this property first. The listener list it exposes is the stored list object, not a
    /// snapshot.
    /// </summary>
    public bool hasAnyUpdatedManaEventListener { get { return HasComponent(CombatComponentsLookup.AnyUpdatedManaEventListener); } }

    /// <summary>
    /// Stores newValue itself, so later edits the caller makes to that list also change what the
    /// component holds. AddComponent throws if this component is already present.
    /// </summary>
    public void AddAnyUpdatedManaEventListener(List<IAnyUpdatedManaEventListener> newValue)
    {
        var index = CombatComponentsLookup.AnyUpdatedManaEventListener;
        var component = (AnyUpdatedManaEventListenerComponent)CreateComponent(index, typeof(AnyUpdatedManaEventListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// A fresh component wrapping newValue replaces the old one, and the replace event fires even
    /// when newValue is the list already stored. The per-listener helpers below depend on this to
    /// publish their in-place edits.
    /// </summary>
    public void ReplaceAnyUpdatedManaEventListener(List<IAnyUpdatedManaEventListener> newValue)
    {
        var index = CombatComponentsLookup.AnyUpdatedManaEventListener;
        var component = (AnyUpdatedManaEventListenerComponent)CreateComponent(index, typeof(AnyUpdatedManaEventListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveAnyUpdatedManaEventListener()
    {
        RemoveComponent(CombatComponentsLookup.AnyUpdatedManaEventListener);
    }

    /// <summary>
    /// Appends one listener and creates the list on first use. Trace: with no component, Add(a)
    /// builds [a] and the replace attaches it. Add(b) then reuses that list, giving [a, b].
    /// Duplicates are not filtered, so adding a twice stores it twice.
    /// </summary>
    public void AddAnyUpdatedManaEventListener(IAnyUpdatedManaEventListener value)
    {
        var listeners = hasAnyUpdatedManaEventListener
            ? anyUpdatedManaEventListener.value
            : new List<IAnyUpdatedManaEventListener>();
        // The existing list is changed before the replace. Without the replace call the new
        // listener would be in the list, but no replace event would fire for it.
        listeners.Add(value);
        ReplaceAnyUpdatedManaEventListener(listeners);
    }

    /// <summary>
    /// The component must already exist, because the first line reads it through the getter. Trace
    /// with [a, b]: removing a leaves [b] and the component is replaced. Removing b leaves [], and
    /// with the default true the component is removed entirely. Passing false keeps the component
    /// with an empty list. List.Remove drops only the first match, so a listener added twice needs
    /// two calls. Removing a listener that is not in the list still replaces the component.
    /// </summary>
    public void RemoveAnyUpdatedManaEventListener(IAnyUpdatedManaEventListener value, bool removeComponentWhenEmpty = true)
    {
        var listeners = anyUpdatedManaEventListener.value;
        listeners.Remove(value);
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
        get { return HasComponent(CombatComponentsLookup.AoeCastingHit); }
        // The setter passes the literal 1 while the getter reads
        // CombatComponentsLookup.AoeCastingHit. The two must name the same index, and so must the
        // literal and lookup constant of every other tag below.
        set { SetFlag(1, value, aoeCastingHitComponent); }
    }

    // AoeColliderType (2)
    public AoeColliderTypeComponent aoeColliderType { get { return (AoeColliderTypeComponent)GetComponent(CombatComponentsLookup.AoeColliderType); } }
    /// <summary>
    /// Like every getter here, aoeColliderType throws when the component is missing; this property
    /// is the guard.
    /// </summary>
    public bool hasAoeColliderType { get { return HasComponent(CombatComponentsLookup.AoeColliderType); } }

    /// <summary>
    /// The value is written before AddComponent, so anything reacting to the add already sees the
    /// filled component. CreateComponent pops a pooled instance for index 2 if one exists,
    /// otherwise it makes a new one.
    /// </summary>
    public void AddAoeColliderType(AoeColliderType newValue)
    {
        var index = CombatComponentsLookup.AoeColliderType;
        var component = (AoeColliderTypeComponent)CreateComponent(index, typeof(AoeColliderTypeComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Works whether or not the entity has the component: Entitas adds it when absent and otherwise
    /// swaps it, returning the previous instance to the pool.
    /// </summary>
    public void ReplaceAoeColliderType(AoeColliderType newValue)
    {
        var index = CombatComponentsLookup.AoeColliderType;
        var component = (AoeColliderTypeComponent)CreateComponent(index, typeof(AoeColliderTypeComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    /// <summary>
    /// Throws when AoeColliderType is absent, so check hasAoeColliderType first when unsure. Unlike
    /// the tag setters, the Remove methods have no built-in presence check.
    /// </summary>
    public void RemoveAoeColliderType()
    {
        RemoveComponent(CombatComponentsLookup.AoeColliderType);
    }

    // AoeCollision (3)
    public bool isAoeCollision
    {
        get { return HasComponent(CombatComponentsLookup.AoeCollision); }
        // The literal 3 matches the AoeCollision header. SetFlag with false removes the tag and
        // the removed instance goes to the pool, whether it was the shared one or a pooled one.
        set { SetFlag(3, value, aoeCollisionComponent); }
    }

    // AoeInfo (4)
    public AoeInfoComponent aoeInfo { get { return (AoeInfoComponent)GetComponent(CombatComponentsLookup.AoeInfo); } }
    /// <summary>
    /// After ReplaceAoeInfo, reading aoeInfo returns a different component instance. The old
    /// instance is back in the pool and may be handed to another entity, so don't keep a component
    /// reference across a replace or remove.
    /// </summary>
    public bool hasAoeInfo { get { return HasComponent(CombatComponentsLookup.AoeInfo); } }

    public void AddAoeInfo(AoeInfo newValue)
    {
        var index = CombatComponentsLookup.AoeInfo;
        var component = (AoeInfoComponent)CreateComponent(index, typeof(AoeInfoComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Assigning aoeInfo.value directly would change the data without firing any replace event.
    /// This method is the notifying way to change it.
    /// </summary>
    public void ReplaceAoeInfo(AoeInfo newValue)
    {
        var index = CombatComponentsLookup.AoeInfo;
        var component = (AoeInfoComponent)CreateComponent(index, typeof(AoeInfoComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveAoeInfo()
    {
        RemoveComponent(CombatComponentsLookup.AoeInfo);
    }

    // AoeTick (5)
    public bool isAoeTick
    {
        get { return HasComponent(CombatComponentsLookup.AoeTick); }
        // AoeTick (5) and AoeTickingHit (6) are separate tags with separate shared instances, so
        // an entity may carry either, both or neither.
        set { SetFlag(5, value, aoeTickComponent); }
    }

    // AoeTickingHit (6)
    public bool isAoeTickingHit
    {
        get { return HasComponent(CombatComponentsLookup.AoeTickingHit); }
        set { SetFlag(6, value, aoeTickingHitComponent); }
    }

    // Attack (7)
    public bool isAttack
    {
        get { return HasComponent(CombatComponentsLookup.Attack); }
        // isAttack = false on an entity without Attack returns early inside SetFlag rather than
        // throwing.
        set { SetFlag(7, value, attackComponent); }
    }

    // AttackEventInfo (8)
    public AttackEventInfoComponent attackEventInfo { get { return (AttackEventInfoComponent)GetComponent(CombatComponentsLookup.AttackEventInfo); } }
    /// <summary>
    /// attackEventInfo throws when absent; this has property is the check to make first.
    /// </summary>
    public bool hasAttackEventInfo { get { return HasComponent(CombatComponentsLookup.AttackEventInfo); } }

    /// <summary>
    /// Throws if AttackEventInfo is already attached. Use ReplaceAttackEventInfo when an earlier
    /// value may still be present.
    /// </summary>
    public void AddAttackEventInfo(AttackEventInfo newValue)
    {
        var index = CombatComponentsLookup.AttackEventInfo;
        var component = (AttackEventInfoComponent)CreateComponent(index, typeof(AttackEventInfoComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceAttackEventInfo(AttackEventInfo newValue)
    {
        var index = CombatComponentsLookup.AttackEventInfo;
        var component = (AttackEventInfoComponent)CreateComponent(index, typeof(AttackEventInfoComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveAttackEventInfo()
    {
        RemoveComponent(CombatComponentsLookup.AttackEventInfo);
    }

    // Collision (9)
    public CollisionComponent collision { get { return (CollisionComponent)GetComponent(CombatComponentsLookup.Collision); } }
    /// <summary>
    /// Collision holds two references, and Add and Replace write both. To change only the other
    /// side, pass the current source back in, e.g. ReplaceCollision(collision.source, newOther).
    /// </summary>
    public bool hasCollision { get { return HasComponent(CombatComponentsLookup.Collision); } }

    /// <summary>
    /// Both fields are set before AddComponent, so the component is never attached with only one of
    /// them filled.
    /// </summary>
    public void AddCollision(GameEntity newSource, GameEntity newOther)
    {
        var index = CombatComponentsLookup.Collision;
        var component = (CollisionComponent)CreateComponent(index, typeof(CollisionComponent));
        component.source = newSource;
        component.other = newOther;
        AddComponent(index, component);
    }

    public void ReplaceCollision(GameEntity newSource, GameEntity newOther)
    {
        var index = CombatComponentsLookup.Collision;
        var component = (CollisionComponent)CreateComponent(index, typeof(CollisionComponent));
        component.source = newSource;
        component.other = newOther;
        ReplaceComponent(index, component);
    }

    public void RemoveCollision()
    {
        RemoveComponent(CombatComponentsLookup.Collision);
    }

    // CollisionEnter (10)
    public bool isCollisionEnter
    {
        get { return HasComponent(CombatComponentsLookup.CollisionEnter); }
        // CollisionEnter (10) and CollisionExit (11) are independent tags, and nothing in these
        // setters stops both from being set at the same time.
        set { SetFlag(10, value, collisionEnterComponent); }
    }

    // CollisionExit (11)
    public bool isCollisionExit
    {
        get { return HasComponent(CombatComponentsLookup.CollisionExit); }
        set { SetFlag(11, value, collisionExitComponent); }
    }

    // CombatAgent (12)
    public CombatAgentComponent combatAgent { get { return (CombatAgentComponent)GetComponent(CombatComponentsLookup.CombatAgent); } }
    /// <summary>
    /// The CombatAgent reference is held as given; hasCombatAgent guards the getter.
    /// </summary>
    public bool hasCombatAgent { get { return HasComponent(CombatComponentsLookup.CombatAgent); } }

    /// <summary>
    /// Throws if a CombatAgent component is already present; ReplaceCombatAgent covers both the
    /// present and absent cases.
    /// </summary>
    public void AddCombatAgent(CombatAgent newValue)
    {
        var index = CombatComponentsLookup.CombatAgent;
        var component = (CombatAgentComponent)CreateComponent(index, typeof(CombatAgentComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceCombatAgent(CombatAgent newValue)
    {
        var index = CombatComponentsLookup.CombatAgent;
        var component = (CombatAgentComponent)CreateComponent(index, typeof(CombatAgentComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveCombatAgent()
    {
        RemoveComponent(CombatComponentsLookup.CombatAgent);
    }

    // CombatAgentList (13)
    public CombatAgentListComponent combatAgentList { get { return (CombatAgentListComponent)GetComponent(CombatComponentsLookup.CombatAgentList); } }
    /// <summary>
    /// The stored agent list is the caller's list object. Editing it through combatAgentList.list
    /// fires no event, unlike the listener helpers, which always end with a replace.
    /// </summary>
    public bool hasCombatAgentList { get { return HasComponent(CombatComponentsLookup.CombatAgentList); } }

    /// <summary>
    /// Unlike the listener components, CombatAgentList has no per-item add or remove helper, so
    /// changes that must be noticed go through ReplaceCombatAgentList with a list.
    /// </summary>
    public void AddCombatAgentList(List<CombatAgent> newList)
    {
        var index = CombatComponentsLookup.CombatAgentList;
        var component = (CombatAgentListComponent)CreateComponent(index, typeof(CombatAgentListComponent));
        component.list = newList;
        AddComponent(index, component);
    }

    public void ReplaceCombatAgentList(List<CombatAgent> newList)
    {
        var index = CombatComponentsLookup.CombatAgentList;
        var component = (CombatAgentListComponent)CreateComponent(index, typeof(CombatAgentListComponent));
        component.list = newList;
        ReplaceComponent(index, component);
    }

    public void RemoveCombatAgentList()
    {
        RemoveComponent(CombatComponentsLookup.CombatAgentList);
    }

    // CombatDestroyedListener (14)
    public CombatDestroyedListenerComponent combatDestroyedListener { get { return (CombatDestroyedListenerComponent)GetComponent(CombatComponentsLookup.CombatDestroyedListener); } }
    public bool hasCombatDestroyedListener { get { return HasComponent(CombatComponentsLookup.CombatDestroyedListener); } }

    /// <summary>
    /// CombatDestroyedListener has the same list-plus-helpers layout as AnyUpdatedManaEventListener
    /// at index 0. The helpers below behave the same way on empty lists, duplicates and missing
    /// listeners.
    /// </summary>
    public void AddCombatDestroyedListener(List<ICombatDestroyedListener> newValue)
    {
        var index = CombatComponentsLookup.CombatDestroyedListener;
        var component = (CombatDestroyedListenerComponent)CreateComponent(index, typeof(CombatDestroyedListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceCombatDestroyedListener(List<ICombatDestroyedListener> newValue)
    {
        var index = CombatComponentsLookup.CombatDestroyedListener;
        var component = (CombatDestroyedListenerComponent)CreateComponent(index, typeof(CombatDestroyedListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveCombatDestroyedListener()
    {
        RemoveComponent(CombatComponentsLookup.CombatDestroyedListener);
    }

    /// <summary>
    /// Trace: with [a] stored, adding b gives [a, b] in the same list object, and the replace
    /// publishes it. With no component yet, a new one-item list is created.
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
    /// This reads combatDestroyedListener first, so calling it on an entity without the component
    /// throws from GetComponent before anything is removed.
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
    public CombatEventComponent combatEvent { get { return (CombatEventComponent)GetComponent(CombatComponentsLookup.CombatEvent); } }
    /// <summary>
    /// CombatEvent has one value field. Check hasCombatEvent before reading, since the getter
    /// throws when it is absent.
    /// </summary>
    public bool hasCombatEvent { get { return HasComponent(CombatComponentsLookup.CombatEvent); } }

    public void AddCombatEvent(CombatEvent newValue)
    {
        var index = CombatComponentsLookup.CombatEvent;
        var component = (CombatEventComponent)CreateComponent(index, typeof(CombatEventComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceCombatEvent(CombatEvent newValue)
    {
        var index = CombatComponentsLookup.CombatEvent;
        var component = (CombatEventComponent)CreateComponent(index, typeof(CombatEventComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveCombatEvent()
    {
        RemoveComponent(CombatComponentsLookup.CombatEvent);
    }

    // CombatLog (16)
    public CombatLogComponent combatLog { get { return (CombatLogComponent)GetComponent(CombatComponentsLookup.CombatLog); } }
    /// <summary>
    /// CombatLog follows the same pattern: a single value, an Add that throws on a duplicate, a
    /// Replace that tolerates absence, and a Remove that throws on absence.
    /// </summary>
    public bool hasCombatLog { get { return HasComponent(CombatComponentsLookup.CombatLog); } }

    public void AddCombatLog(CombatLog newValue)
    {
        var index = CombatComponentsLookup.CombatLog;
        var component = (CombatLogComponent)CreateComponent(index, typeof(CombatLogComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceCombatLog(CombatLog newValue)
    {
        var index = CombatComponentsLookup.CombatLog;
        var component = (CombatLogComponent)CreateComponent(index, typeof(CombatLogComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveCombatLog()
    {
        RemoveComponent(CombatComponentsLookup.CombatLog);
    }

    // CombatProxyAgent (17)
    public CombatProxyAgentComponent combatProxyAgent { get { return (CombatProxyAgentComponent)GetComponent(CombatComponentsLookup.CombatProxyAgent); } }
    /// <summary>
    /// CombatProxyAgent keeps the source entity beside the proxy agent value. Add and Replace each
    /// take the pair, so both must be supplied even when only one changes.
    /// </summary>
    public bool hasCombatProxyAgent { get { return HasComponent(CombatComponentsLookup.CombatProxyAgent); } }

    /// <summary>
    /// The two fields are written in order, then attached. A caller passing null for either gets
    /// that null stored as is, with no check here.
    /// </summary>
    public void AddCombatProxyAgent(GameEntity newSourceEntity, CombatProxyAgent newValue)
    {
        var index = CombatComponentsLookup.CombatProxyAgent;
        var component = (CombatProxyAgentComponent)CreateComponent(index, typeof(CombatProxyAgentComponent));
        component.sourceEntity = newSourceEntity;
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceCombatProxyAgent(GameEntity newSourceEntity, CombatProxyAgent newValue)
    {
        var index = CombatComponentsLookup.CombatProxyAgent;
        var component = (CombatProxyAgentComponent)CreateComponent(index, typeof(CombatProxyAgentComponent));
        component.sourceEntity = newSourceEntity;
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveCombatProxyAgent()
    {
        RemoveComponent(CombatComponentsLookup.CombatProxyAgent);
    }

    // CriticalHit (18)
    public bool isCriticalHit
    {
        get { return HasComponent(CombatComponentsLookup.CriticalHit); }
        // CriticalHit at 18 is a plain tag. Setting it twice to true leaves one component, because
        // SetFlag returns on the second call.
        set { SetFlag(18, value, criticalHitComponent); }
    }

    // DeathKnockback (19)
    public bool isDeathKnockback
    {
        get { return HasComponent(CombatComponentsLookup.DeathKnockback); }
        set { SetFlag(19, value, deathKnockbackComponent); }
    }

    // Delay (20)
    public DelayComponent delay { get { return (DelayComponent)GetComponent(CombatComponentsLookup.Delay); } }
    /// <summary>
    /// Delay stores one float as given and nothing here clamps it, so zero or negative values are
    /// kept.
    /// </summary>
    public bool hasDelay { get { return HasComponent(CombatComponentsLookup.Delay); } }

    /// <summary>
    /// Throws if Delay is already on the entity. To restart or change a delay that may exist, use
    /// ReplaceDelay.
    /// </summary>
    public void AddDelay(float newValue)
    {
        var index = CombatComponentsLookup.Delay;
        var component = (DelayComponent)CreateComponent(index, typeof(DelayComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// For example, replacing a delay of 1.5 with 1.0 attaches a new component holding 1.0 and
    /// returns the old one to the pool, firing the replace event.
    /// </summary>
    public void ReplaceDelay(float newValue)
    {
        var index = CombatComponentsLookup.Delay;
        var component = (DelayComponent)CreateComponent(index, typeof(DelayComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveDelay()
    {
        RemoveComponent(CombatComponentsLookup.Delay);
    }

    // Destroyed (21)
    public bool isDestroyed
    {
        get { return HasComponent(CombatComponentsLookup.Destroyed); }
        // isDestroyed is only a tag. Setting it removes nothing else from the entity and does not
        // destroy the Entitas entity by itself.
        set { SetFlag(21, value, destroyedComponent); }
    }

    // DestructibleHitEvent (22)
    public bool isDestructibleHitEvent
    {
        get { return HasComponent(CombatComponentsLookup.DestructibleHitEvent); }
        set { SetFlag(22, value, destructibleHitEventComponent); }
    }

    // Direction (23)
    public DirectionComponent direction { get { return (DirectionComponent)GetComponent(CombatComponentsLookup.Direction); } }
    /// <summary>
    /// Direction keeps the Vector3 exactly as passed; it is not normalized or checked for zero
    /// length here.
    /// </summary>
    public bool hasDirection { get { return HasComponent(CombatComponentsLookup.Direction); } }

    public void AddDirection(UnityEngine.Vector3 newValue)
    {
        var index = CombatComponentsLookup.Direction;
        var component = (DirectionComponent)CreateComponent(index, typeof(DirectionComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceDirection(UnityEngine.Vector3 newValue)
    {
        var index = CombatComponentsLookup.Direction;
        var component = (DirectionComponent)CreateComponent(index, typeof(DirectionComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveDirection()
    {
        RemoveComponent(CombatComponentsLookup.Direction);
    }

    // EnemyAllegiance (24)
    public bool isEnemyAllegiance
    {
        get { return HasComponent(CombatComponentsLookup.EnemyAllegiance); }
        // EnemyAllegiance (24) and PlayerAllegiance (35) are separate tags with no mutual
        // exclusion in these setters. Keeping only one set is up to the caller.
        set { SetFlag(24, value, enemyAllegianceComponent); }
    }

    // EnemyOwnedProxy (25)
    public bool isEnemyOwnedProxy
    {
        get { return HasComponent(CombatComponentsLookup.EnemyOwnedProxy); }
        set { SetFlag(25, value, enemyOwnedProxyComponent); }
    }

    // FixedEventValue (26)
    public FixedEventValueComponent fixedEventValue { get { return (FixedEventValueComponent)GetComponent(CombatComponentsLookup.FixedEventValue); } }
    /// <summary>
    /// FixedEventValue holds a single int; this property guards the throwing getter.
    /// </summary>
    public bool hasFixedEventValue { get { return HasComponent(CombatComponentsLookup.FixedEventValue); } }

    public void AddFixedEventValue(int newValue)
    {
        var index = CombatComponentsLookup.FixedEventValue;
        var component = (FixedEventValueComponent)CreateComponent(index, typeof(FixedEventValueComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Replaces the int by attaching a new component; writing fixedEventValue.value directly would
    /// change it silently.
    /// </summary>
    public void ReplaceFixedEventValue(int newValue)
    {
        var index = CombatComponentsLookup.FixedEventValue;
        var component = (FixedEventValueComponent)CreateComponent(index, typeof(FixedEventValueComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveFixedEventValue()
    {
        RemoveComponent(CombatComponentsLookup.FixedEventValue);
    }

    // HitTarget (27)
    public bool isHitTarget
    {
        get { return HasComponent(CombatComponentsLookup.HitTarget); }
        // HitTarget at 27 toggles through SetFlag like every tag, so repeated sets in the same
        // direction are harmless.
        set { SetFlag(27, value, hitTargetComponent); }
    }

    // Inactive (28)
    public bool isInactive
    {
        get { return HasComponent(CombatComponentsLookup.Inactive); }
        // isInactive is a presence flag only; nothing in this class reads it to skip other
        // members.
        set { SetFlag(28, value, inactiveComponent); }
    }

    // IntCounter (29)
    public IntCounterComponent intCounter { get { return (IntCounterComponent)GetComponent(CombatComponentsLookup.IntCounter); } }
    /// <summary>
    /// intCounter throws when absent, so test hasIntCounter or call AddIntCounter first.
    /// </summary>
    public bool hasIntCounter { get { return HasComponent(CombatComponentsLookup.IntCounter); } }

    public void AddIntCounter(int newValue)
    {
        var index = CombatComponentsLookup.IntCounter;
        var component = (IntCounterComponent)CreateComponent(index, typeof(IntCounterComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// To step the counter, pass intCounter.value + 1 here; for example, 4 becomes a new component
    /// holding 5. Under C#'s default unchecked arithmetic, int.MaxValue + 1 wraps to int.MinValue,
    /// and this method stores whatever it is given.
    /// </summary>
    public void ReplaceIntCounter(int newValue)
    {
        var index = CombatComponentsLookup.IntCounter;
        var component = (IntCounterComponent)CreateComponent(index, typeof(IntCounterComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveIntCounter()
    {
        RemoveComponent(CombatComponentsLookup.IntCounter);
    }

    // Knockback (30)
    public KnockbackComponent knockback { get { return (KnockbackComponent)GetComponent(CombatComponentsLookup.Knockback); } }
    /// <summary>
    /// knockback exposes distance, duration and ease on one component; this property guards the
    /// getter.
    /// </summary>
    public bool hasKnockback { get { return HasComponent(CombatComponentsLookup.Knockback); } }

    /// <summary>
    /// All three knockback fields are written before the component is attached, so any reaction to
    /// the add sees a complete set.
    /// </summary>
    public void AddKnockback(float newDistance, float newDuration, EasingFunction.Ease newEase)
    {
        var index = CombatComponentsLookup.Knockback;
        var component = (KnockbackComponent)CreateComponent(index, typeof(KnockbackComponent));
        component.distance = newDistance;
        component.duration = newDuration;
        component.ease = newEase;
        AddComponent(index, component);
    }

    /// <summary>
    /// Like AddKnockback, this takes all three values. Changing only duration means passing
    /// knockback.distance and knockback.ease back in.
    /// </summary>
    public void ReplaceKnockback(float newDistance, float newDuration, EasingFunction.Ease newEase)
    {
        var index = CombatComponentsLookup.Knockback;
        var component = (KnockbackComponent)CreateComponent(index, typeof(KnockbackComponent));
        component.distance = newDistance;
        component.duration = newDuration;
        component.ease = newEase;
        ReplaceComponent(index, component);
    }

    public void RemoveKnockback()
    {
        RemoveComponent(CombatComponentsLookup.Knockback);
    }

    // Mana (31)
    public ManaComponent mana { get { return (ManaComponent)GetComponent(CombatComponentsLookup.Mana); } }
    /// <summary>
    /// The mana gauge is stored as given. Changes made through mana.value are not seen as a
    /// replacement, and only ReplaceMana fires one.
    /// </summary>
    public bool hasMana { get { return HasComponent(CombatComponentsLookup.Mana); } }

    public void AddMana(ValueGauge newValue)
    {
        var index = CombatComponentsLookup.Mana;
        var component = (ManaComponent)CreateComponent(index, typeof(ManaComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// ReplaceMana attaches a new component even when newValue is the gauge already stored, which
    /// publishes in-place gauge changes as a replace.
    /// </summary>
    public void ReplaceMana(ValueGauge newValue)
    {
        var index = CombatComponentsLookup.Mana;
        var component = (ManaComponent)CreateComponent(index, typeof(ManaComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveMana()
    {
        RemoveComponent(CombatComponentsLookup.Mana);
    }

    // ManaRegen (32)
    public ManaRegenComponent manaRegen { get { return (ManaRegenComponent)GetComponent(CombatComponentsLookup.ManaRegen); } }
    /// <summary>
    /// ManaRegen holds one int with no range check, so zero or negative values are stored as
    /// passed.
    /// </summary>
    public bool hasManaRegen { get { return HasComponent(CombatComponentsLookup.ManaRegen); } }

    public void AddManaRegen(int newValue)
    {
        var index = CombatComponentsLookup.ManaRegen;
        var component = (ManaRegenComponent)CreateComponent(index, typeof(ManaRegenComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceManaRegen(int newValue)
    {
        var index = CombatComponentsLookup.ManaRegen;
        var component = (ManaRegenComponent)CreateComponent(index, typeof(ManaRegenComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveManaRegen()
    {
        RemoveComponent(CombatComponentsLookup.ManaRegen);
    }

    // NotEnoughManaEvent (33)
    public NotEnoughManaEventComponent notEnoughManaEvent { get { return (NotEnoughManaEventComponent)GetComponent(CombatComponentsLookup.NotEnoughManaEvent); } }
    /// <summary>
    /// NotEnoughManaEvent carries only the required amount; hasNotEnoughManaEvent guards the
    /// getter.
    /// </summary>
    public bool hasNotEnoughManaEvent { get { return HasComponent(CombatComponentsLookup.NotEnoughManaEvent); } }

    /// <summary>
    /// Throws if an earlier NotEnoughManaEvent is still attached. ReplaceNotEnoughManaEvent
    /// overwrites it instead.
    /// </summary>
    public void AddNotEnoughManaEvent(int newRequiredMana)
    {
        var index = CombatComponentsLookup.NotEnoughManaEvent;
        var component = (NotEnoughManaEventComponent)CreateComponent(index, typeof(NotEnoughManaEventComponent));
        component.requiredMana = newRequiredMana;
        AddComponent(index, component);
    }

    public void ReplaceNotEnoughManaEvent(int newRequiredMana)
    {
        var index = CombatComponentsLookup.NotEnoughManaEvent;
        var component = (NotEnoughManaEventComponent)CreateComponent(index, typeof(NotEnoughManaEventComponent));
        component.requiredMana = newRequiredMana;
        ReplaceComponent(index, component);
    }

    public void RemoveNotEnoughManaEvent()
    {
        RemoveComponent(CombatComponentsLookup.NotEnoughManaEvent);
    }

    // OnReviveCallback (34)
    public OnReviveCallbackComponent onReviveCallback { get { return (OnReviveCallbackComponent)GetComponent(CombatComponentsLookup.OnReviveCallback); } }
    /// <summary>
    /// The stored Sigtrap Relay is a single object reference, and replacing the component swaps
    /// that reference.
    /// </summary>
    public bool hasOnReviveCallback { get { return HasComponent(CombatComponentsLookup.OnReviveCallback); } }

    /// <summary>
    /// Throws if OnReviveCallback already exists; use the Replace method to swap the relay on an
    /// entity that may have one.
    /// </summary>
    public void AddOnReviveCallback(Sigtrap.Relays.Relay newValue)
    {
        var index = CombatComponentsLookup.OnReviveCallback;
        var component = (OnReviveCallbackComponent)CreateComponent(index, typeof(OnReviveCallbackComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceOnReviveCallback(Sigtrap.Relays.Relay newValue)
    {
        var index = CombatComponentsLookup.OnReviveCallback;
        var component = (OnReviveCallbackComponent)CreateComponent(index, typeof(OnReviveCallbackComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveOnReviveCallback()
    {
        RemoveComponent(CombatComponentsLookup.OnReviveCallback);
    }

    // PlayerAllegiance (35)
    public bool isPlayerAllegiance
    {
        get { return HasComponent(CombatComponentsLookup.PlayerAllegiance); }
        // The literal 35 must match CombatComponentsLookup.PlayerAllegiance, which the getter
        // above reads.
        set { SetFlag(35, value, playerAllegianceComponent); }
    }

    // PlayerOwnedProxy (36)
    public bool isPlayerOwnedProxy
    {
        get { return HasComponent(CombatComponentsLookup.PlayerOwnedProxy); }
        set { SetFlag(36, value, playerOwnedProxyComponent); }
    }

    // Position (37)
    public PositionComponent position { get { return (PositionComponent)GetComponent(CombatComponentsLookup.Position); } }
    /// <summary>
    /// position throws when the component is missing; this is its guard.
    /// </summary>
    public bool hasPosition { get { return HasComponent(CombatComponentsLookup.Position); } }

    public void AddPosition(UnityEngine.Vector3 newValue)
    {
        var index = CombatComponentsLookup.Position;
        var component = (PositionComponent)CreateComponent(index, typeof(PositionComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Writing position.value directly moves the stored value without any replace event.
    /// ReplacePosition is the notifying way to change it.
    /// </summary>
    public void ReplacePosition(UnityEngine.Vector3 newValue)
    {
        var index = CombatComponentsLookup.Position;
        var component = (PositionComponent)CreateComponent(index, typeof(PositionComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemovePosition()
    {
        RemoveComponent(CombatComponentsLookup.Position);
    }

    // ProjectileCollision (38)
    public bool isProjectileCollision
    {
        get { return HasComponent(CombatComponentsLookup.ProjectileCollision); }
        // ProjectileCollision at 38 is a tag toggled through SetFlag with the shared
        // projectileCollisionComponent.
        set { SetFlag(38, value, projectileCollisionComponent); }
    }

    // ProjectileInfo (39)
    public ProjectileInfoComponent projectileInfo { get { return (ProjectileInfoComponent)GetComponent(CombatComponentsLookup.ProjectileInfo); } }
    /// <summary>
    /// ProjectileInfo holds a single value and follows the usual add-throws, replace-tolerates
    /// pattern.
    /// </summary>
    public bool hasProjectileInfo { get { return HasComponent(CombatComponentsLookup.ProjectileInfo); } }

    public void AddProjectileInfo(ProjectileInfo newValue)
    {
        var index = CombatComponentsLookup.ProjectileInfo;
        var component = (ProjectileInfoComponent)CreateComponent(index, typeof(ProjectileInfoComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceProjectileInfo(ProjectileInfo newValue)
    {
        var index = CombatComponentsLookup.ProjectileInfo;
        var component = (ProjectileInfoComponent)CreateComponent(index, typeof(ProjectileInfoComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveProjectileInfo()
    {
        RemoveComponent(CombatComponentsLookup.ProjectileInfo);
    }

    // ProjectileReference (40)
    public ProjectileReferenceComponent projectileReference { get { return (ProjectileReferenceComponent)GetComponent(CombatComponentsLookup.ProjectileReference); } }
    /// <summary>
    /// projectileReference points at a GameEntity, not a CombatEntity; the getter throws when
    /// absent.
    /// </summary>
    public bool hasProjectileReference { get { return HasComponent(CombatComponentsLookup.ProjectileReference); } }

    /// <summary>
    /// Throws if a ProjectileReference is already attached. ReplaceProjectileReference retargets it
    /// whether or not one exists.
    /// </summary>
    public void AddProjectileReference(GameEntity newValue)
    {
        var index = CombatComponentsLookup.ProjectileReference;
        var component = (ProjectileReferenceComponent)CreateComponent(index, typeof(ProjectileReferenceComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceProjectileReference(GameEntity newValue)
    {
        var index = CombatComponentsLookup.ProjectileReference;
        var component = (ProjectileReferenceComponent)CreateComponent(index, typeof(ProjectileReferenceComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveProjectileReference()
    {
        RemoveComponent(CombatComponentsLookup.ProjectileReference);
    }

    // ProxyTargetAllies (41)
    public bool isProxyTargetAllies
    {
        get { return HasComponent(CombatComponentsLookup.ProxyTargetAllies); }
        // ProxyTargetAllies (41), ProxyTargetEnemies (42) and ProxyTargetSelf (43) are independent
        // tags, so these setters allow any combination of them.
        set { SetFlag(41, value, proxyTargetAlliesComponent); }
    }

    // ProxyTargetEnemies (42)
    public bool isProxyTargetEnemies
    {
        get { return HasComponent(CombatComponentsLookup.ProxyTargetEnemies); }
        set { SetFlag(42, value, proxyTargetEnemiesComponent); }
    }

    // ProxyTargetSelf (43)
    public bool isProxyTargetSelf
    {
        get { return HasComponent(CombatComponentsLookup.ProxyTargetSelf); }
        set { SetFlag(43, value, proxyTargetSelfComponent); }
    }

    // ShipCannonAttackConfig (44)
    public ShipCannonAttackConfigComponent shipCannonAttackConfig { get { return (ShipCannonAttackConfigComponent)GetComponent(CombatComponentsLookup.ShipCannonAttackConfig); } }
    /// <summary>
    /// ShipCannonAttackConfig holds one config value; check this before reading
    /// shipCannonAttackConfig.
    /// </summary>
    public bool hasShipCannonAttackConfig { get { return HasComponent(CombatComponentsLookup.ShipCannonAttackConfig); } }

    public void AddShipCannonAttackConfig(ShipCannonAttackConfig newValue)
    {
        var index = CombatComponentsLookup.ShipCannonAttackConfig;
        var component = (ShipCannonAttackConfigComponent)CreateComponent(index, typeof(ShipCannonAttackConfigComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceShipCannonAttackConfig(ShipCannonAttackConfig newValue)
    {
        var index = CombatComponentsLookup.ShipCannonAttackConfig;
        var component = (ShipCannonAttackConfigComponent)CreateComponent(index, typeof(ShipCannonAttackConfigComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveShipCannonAttackConfig()
    {
        RemoveComponent(CombatComponentsLookup.ShipCannonAttackConfig);
    }

    // ShipSpecialAttackConfig (45)
    public ShipSpecialAttackConfigComponent shipSpecialAttackConfig { get { return (ShipSpecialAttackConfigComponent)GetComponent(CombatComponentsLookup.ShipSpecialAttackConfig); } }
    /// <summary>
    /// This component stores a ShipCannonAttackConfig too, at its own index 45, so the same config
    /// type can sit in both this slot and index 44.
    /// </summary>
    public bool hasShipSpecialAttackConfig { get { return HasComponent(CombatComponentsLookup.ShipSpecialAttackConfig); } }

    /// <summary>
    /// The parameter type matches the cannon config, so a value taken from
    /// shipCannonAttackConfig.value can be passed here unchanged.
    /// </summary>
    public void AddShipSpecialAttackConfig(ShipCannonAttackConfig newValue)
    {
        var index = CombatComponentsLookup.ShipSpecialAttackConfig;
        var component = (ShipSpecialAttackConfigComponent)CreateComponent(index, typeof(ShipSpecialAttackConfigComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceShipSpecialAttackConfig(ShipCannonAttackConfig newValue)
    {
        var index = CombatComponentsLookup.ShipSpecialAttackConfig;
        var component = (ShipSpecialAttackConfigComponent)CreateComponent(index, typeof(ShipSpecialAttackConfigComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveShipSpecialAttackConfig()
    {
        RemoveComponent(CombatComponentsLookup.ShipSpecialAttackConfig);
    }

    // Source (46)
    public SourceComponent source { get { return (SourceComponent)GetComponent(CombatComponentsLookup.Source); } }
    /// <summary>
    /// source throws when the component is absent; this property guards it.
    /// </summary>
    public bool hasSource { get { return HasComponent(CombatComponentsLookup.Source); } }

    /// <summary>
    /// Links this combat entity to a GameEntity. Throws if a Source is already present, so use
    /// ReplaceSource to change the link.
    /// </summary>
    public void AddSource(GameEntity newValue)
    {
        var index = CombatComponentsLookup.Source;
        var component = (SourceComponent)CreateComponent(index, typeof(SourceComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceSource(GameEntity newValue)
    {
        var index = CombatComponentsLookup.Source;
        var component = (SourceComponent)CreateComponent(index, typeof(SourceComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveSource()
    {
        RemoveComponent(CombatComponentsLookup.Source);
    }

    // SourceTransform (47)
    public SourceTransformComponent sourceTransform { get { return (SourceTransformComponent)GetComponent(CombatComponentsLookup.SourceTransform); } }
    /// <summary>
    /// The Transform reference is stored as is. Nothing here checks whether the Unity object behind
    /// it still exists.
    /// </summary>
    public bool hasSourceTransform { get { return HasComponent(CombatComponentsLookup.SourceTransform); } }

    public void AddSourceTransform(UnityEngine.Transform newValue)
    {
        var index = CombatComponentsLookup.SourceTransform;
        var component = (SourceTransformComponent)CreateComponent(index, typeof(SourceTransformComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceSourceTransform(UnityEngine.Transform newValue)
    {
        var index = CombatComponentsLookup.SourceTransform;
        var component = (SourceTransformComponent)CreateComponent(index, typeof(SourceTransformComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveSourceTransform()
    {
        RemoveComponent(CombatComponentsLookup.SourceTransform);
    }

    // Target (48)
    public TargetComponent target { get { return (TargetComponent)GetComponent(CombatComponentsLookup.Target); } }
    /// <summary>
    /// target points at a GameEntity and throws when absent; check hasTarget first.
    /// </summary>
    public bool hasTarget { get { return HasComponent(CombatComponentsLookup.Target); } }

    public void AddTarget(GameEntity newValue)
    {
        var index = CombatComponentsLookup.Target;
        var component = (TargetComponent)CreateComponent(index, typeof(TargetComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceTarget(GameEntity newValue)
    {
        var index = CombatComponentsLookup.Target;
        var component = (TargetComponent)CreateComponent(index, typeof(TargetComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveTarget()
    {
        RemoveComponent(CombatComponentsLookup.Target);
    }

    // TargetList (49)
    public TargetListComponent targetList { get { return (TargetListComponent)GetComponent(CombatComponentsLookup.TargetList); } }
    /// <summary>
    /// targetList is the caller's list object. Changing its items fires no event, while
    /// ReplaceTargetList does.
    /// </summary>
    public bool hasTargetList { get { return HasComponent(CombatComponentsLookup.TargetList); } }

    public void AddTargetList(List<GameEntity> newList)
    {
        var index = CombatComponentsLookup.TargetList;
        var component = (TargetListComponent)CreateComponent(index, typeof(TargetListComponent));
        component.list = newList;
        AddComponent(index, component);
    }

    /// <summary>
    /// Swaps in newList as a new component, firing the replace event even when newList is the list
    /// already stored.
    /// </summary>
    public void ReplaceTargetList(List<GameEntity> newList)
    {
        var index = CombatComponentsLookup.TargetList;
        var component = (TargetListComponent)CreateComponent(index, typeof(TargetListComponent));
        component.list = newList;
        ReplaceComponent(index, component);
    }

    public void RemoveTargetList()
    {
        RemoveComponent(CombatComponentsLookup.TargetList);
    }

    // TargetPosition (50)
    public TargetPositionComponent targetPosition { get { return (TargetPositionComponent)GetComponent(CombatComponentsLookup.TargetPosition); } }
    /// <summary>
    /// TargetPosition stores a plain Vector3 copy; a later change at the source position does not
    /// update it.
    /// </summary>
    public bool hasTargetPosition { get { return HasComponent(CombatComponentsLookup.TargetPosition); } }

    public void AddTargetPosition(UnityEngine.Vector3 newValue)
    {
        var index = CombatComponentsLookup.TargetPosition;
        var component = (TargetPositionComponent)CreateComponent(index, typeof(TargetPositionComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceTargetPosition(UnityEngine.Vector3 newValue)
    {
        var index = CombatComponentsLookup.TargetPosition;
        var component = (TargetPositionComponent)CreateComponent(index, typeof(TargetPositionComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveTargetPosition()
    {
        RemoveComponent(CombatComponentsLookup.TargetPosition);
    }

    // TargetTransform (51)
    public TargetTransformComponent targetTransform { get { return (TargetTransformComponent)GetComponent(CombatComponentsLookup.TargetTransform); } }
    /// <summary>
    /// targetTransform throws when absent. The stored Transform is a reference, so it follows the
    /// Unity object it names.
    /// </summary>
    public bool hasTargetTransform { get { return HasComponent(CombatComponentsLookup.TargetTransform); } }

    public void AddTargetTransform(UnityEngine.Transform newValue)
    {
        var index = CombatComponentsLookup.TargetTransform;
        var component = (TargetTransformComponent)CreateComponent(index, typeof(TargetTransformComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceTargetTransform(UnityEngine.Transform newValue)
    {
        var index = CombatComponentsLookup.TargetTransform;
        var component = (TargetTransformComponent)CreateComponent(index, typeof(TargetTransformComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveTargetTransform()
    {
        RemoveComponent(CombatComponentsLookup.TargetTransform);
    }

    // TimedBuff (52)
    public TimedBuffComponent timedBuff { get { return (TimedBuffComponent)GetComponent(CombatComponentsLookup.TimedBuff); } }
    /// <summary>
    /// timedBuff bundles the buff list with its BuffEventType relay; this property guards the
    /// getter.
    /// </summary>
    public bool hasTimedBuff { get { return HasComponent(CombatComponentsLookup.TimedBuff); } }

    /// <summary>
    /// Both the list and the relay are written before AddComponent. Throws if a TimedBuff component
    /// is already attached.
    /// </summary>
    public void AddTimedBuff(List<CombatTimedBuff> newList, Sigtrap.Relays.Relay<BuffEventType> newBuffRelay)
    {
        var index = CombatComponentsLookup.TimedBuff;
        var component = (TimedBuffComponent)CreateComponent(index, typeof(TimedBuffComponent));
        component.list = newList;
        component.buffRelay = newBuffRelay;
        AddComponent(index, component);
    }

    /// <summary>
    /// Takes both values again, so keeping the current relay means passing timedBuff.buffRelay back
    /// in alongside the new list.
    /// </summary>
    public void ReplaceTimedBuff(List<CombatTimedBuff> newList, Sigtrap.Relays.Relay<BuffEventType> newBuffRelay)
    {
        var index = CombatComponentsLookup.TimedBuff;
        var component = (TimedBuffComponent)CreateComponent(index, typeof(TimedBuffComponent));
        component.list = newList;
        component.buffRelay = newBuffRelay;
        ReplaceComponent(index, component);
    }

    public void RemoveTimedBuff()
    {
        RemoveComponent(CombatComponentsLookup.TimedBuff);
    }

    // UpdatedManaEvent (53)
    public UpdatedManaEventComponent updatedManaEvent { get { return (UpdatedManaEventComponent)GetComponent(CombatComponentsLookup.UpdatedManaEvent); } }
    /// <summary>
    /// updatedManaEvent throws when absent; this property is the guard.
    /// </summary>
    public bool hasUpdatedManaEvent { get { return HasComponent(CombatComponentsLookup.UpdatedManaEvent); } }

    /// <summary>
    /// Throws if an earlier UpdatedManaEvent is still attached. For example,
    /// AddUpdatedManaEvent(30, 20) on a fresh entity stores prevValue 30 and newValue 20.
    /// </summary>
    public void AddUpdatedManaEvent(int newPrevValue, int newNewValue)
    {
        var index = CombatComponentsLookup.UpdatedManaEvent;
        var component = (UpdatedManaEventComponent)CreateComponent(index, typeof(UpdatedManaEventComponent));
        component.prevValue = newPrevValue;
        component.newValue = newNewValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Overwrites both values at once by attaching a new component, so an event not yet removed is
    /// replaced rather than queued.
    /// </summary>
    public void ReplaceUpdatedManaEvent(int newPrevValue, int newNewValue)
    {
        var index = CombatComponentsLookup.UpdatedManaEvent;
        var component = (UpdatedManaEventComponent)CreateComponent(index, typeof(UpdatedManaEventComponent));
        component.prevValue = newPrevValue;
        component.newValue = newNewValue;
        ReplaceComponent(index, component);
    }

    public void RemoveUpdatedManaEvent()
    {
        RemoveComponent(CombatComponentsLookup.UpdatedManaEvent);
    }

    // WeaponSwingNumber (54)
    public WeaponSwingNumberComponent weaponSwingNumber { get { return (WeaponSwingNumberComponent)GetComponent(CombatComponentsLookup.WeaponSwingNumber); } }
    /// <summary>
    /// WeaponSwingNumber holds one int; weaponSwingNumber throws when the component is missing.
    /// </summary>
    public bool hasWeaponSwingNumber { get { return HasComponent(CombatComponentsLookup.WeaponSwingNumber); } }

    public void AddWeaponSwingNumber(int newValue)
    {
        var index = CombatComponentsLookup.WeaponSwingNumber;
        var component = (WeaponSwingNumberComponent)CreateComponent(index, typeof(WeaponSwingNumberComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Like the other int components, stepping means reading weaponSwingNumber.value and passing
    /// the new number here, e.g. 2 becomes a component holding 3.
    /// </summary>
    public void ReplaceWeaponSwingNumber(int newValue)
    {
        var index = CombatComponentsLookup.WeaponSwingNumber;
        var component = (WeaponSwingNumberComponent)CreateComponent(index, typeof(WeaponSwingNumberComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    /// <summary>
    /// Throws when WeaponSwingNumber is absent, like every Remove method in this class.
    /// </summary>
    public void RemoveWeaponSwingNumber()
    {
        RemoveComponent(CombatComponentsLookup.WeaponSwingNumber);
    }
}

/*
 * Declares the data that combat entities carry, as Entitas components. Classes in the first region
 * hold one or a few public fields. Classes in the tag region have no fields, so their only meaning
 * is whether an entity has them. CombatEntity.cs wraps each component in typed members for
 * getting, adding, replacing and removing it. The tag components are exposed there as bool
 * properties.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Entitas;
using Sigtrap.Relays;

#region Components
//Basic
public class SourceComponent : IComponent
{
    /// <summary>
    /// Typed as GameEntity rather than CombatEntity, so this links a combat entity to an entity of
    /// that other type. Target, Collision, CombatProxyAgent and the projectile reference do the
    /// same.
    /// </summary>
    public GameEntity value;
}

public class PositionComponent : IComponent
{
    public Vector3 value;
}

public class DirectionComponent : IComponent
{
    public Vector3 value;
}

//Target
public class TargetComponent : IComponent
{
    public GameEntity value;
}

public class TargetListComponent : IComponent
{
    /// <summary>
    /// Holds the list object itself. ReplaceTargetList swaps in a whole new list, while adding to
    /// this list directly changes the data without any replace event.
    /// </summary>
    public List<GameEntity> list;
}

public class TargetPositionComponent : IComponent
{
    public Vector3 value;
}

//Float
public class DelayComponent : IComponent
{
    public float value;
}

public class KnockbackComponent : IComponent
{
    /// <summary>
    /// The three knockback values travel together: AddKnockback and ReplaceKnockback each take all
    /// three, so changing one means passing the current values of the other two.
    /// </summary>
    public float distance;
    public float duration;
    public EasingFunction.Ease ease;
}

//Int
public class FixedEventValueComponent : IComponent
{
    public int value;
}

public class IntCounterComponent : IComponent
{
    public int value;
}

public class ManaComponent : IComponent
{
    public ValueGauge value;
}

public class ManaRegenComponent : IComponent
{
    public int value;
}

public class NotEnoughManaEventComponent : IComponent
{
    public int requiredMana;
}

public class WeaponSwingNumberComponent : IComponent
{
    public int value;
}

public class UpdatedManaEventComponent : IComponent
{
    /// <summary>
    /// Both ends of the change are carried, so a reader can work out the difference without the
    /// gauge. For example, prevValue 30 and newValue 20 is a drop of 10.
    /// </summary>
    public int prevValue;
    public int newValue;
}

//Projectile
public class ProjectileInfoComponent : IComponent
{
    public ProjectileInfo value;
}

//Relay
public class OnReviveCallbackComponent : IComponent
{
    public Relay value;
}

//Tick
public class AoeColliderTypeComponent : IComponent
{
    public AoeColliderType value;
}

public class AoeInfoComponent : IComponent
{
    public AoeInfo value;
}

//Transform
public class SourceTransformComponent : IComponent
{
    public Transform value;
}

public class TargetTransformComponent : IComponent
{
    public Transform value;
}

//Source Entity-based Event
public class AttackEventInfoComponent : IComponent
{
    public AttackEventInfo value;
}


//CombatAgent
public class CombatAgentComponent : IComponent
{
    public CombatAgent value;
}

public class CombatAgentListComponent : IComponent
{
    public List<CombatAgent> list;
}

public class CombatDestroyedListenerComponent : IComponent
{
    /// <summary>
    /// CombatEntity's per-listener helpers edit this list in place and then replace the component,
    /// so the same list object can outlive several component instances.
    /// </summary>
    public List<ICombatDestroyedListener> value;
}

public class CombatEventComponent : IComponent
{
    public CombatEvent value;
}

public class CombatLogComponent : IComponent
{
    public CombatLog value;
}

public class CombatProxyAgentComponent : IComponent
{
    public GameEntity sourceEntity;
    public CombatProxyAgent value;
}

//Combat Status
public class TimedBuffComponent : IComponent
{
    /// <summary>
    /// The buff list and its relay are set as a pair by AddTimedBuff and ReplaceTimedBuff; neither
    /// can be replaced alone.
    /// </summary>
    public List<CombatTimedBuff> list;
    public Relay<BuffEventType> buffRelay;
}


//Special
public class CollisionComponent : IComponent
{
    /// <summary>
    /// Both ends of a collision are stored on one component and written together by AddCollision
    /// and ReplaceCollision.
    /// </summary>
    public GameEntity source;
    public GameEntity other;
}

public class AnyUpdatedManaEventListenerComponent : IComponent
{
    public List<IAnyUpdatedManaEventListener> value;
}

public class ShipCannonAttackConfigComponent : IComponent
{
    public ShipCannonAttackConfig value;
}

public class ShipSpecialAttackConfigComponent : IComponent
{
    /// <summary>
    /// Typed ShipCannonAttackConfig, the same as ShipCannonAttackConfigComponent, so one config
    /// value can be stored in either component.
    /// </summary>
    public ShipCannonAttackConfig value;
}

#endregion

#region Components - Tag

/// <summary>
/// Tag components start here. CombatEntity keeps one shared static instance of each and attaches it
/// through SetFlag whenever the pool for that index is empty.
/// </summary>
public class AoeCastingHitComponent : IComponent
{
}

public class AoeCollisionComponent : IComponent
{
}

public class AoeTickComponent : IComponent
{
}

public class AoeTickingHitComponent : IComponent
{
}

public class AttackComponent : IComponent
{
}

public class CollisionEnterComponent : IComponent
{
}

public class CollisionExitComponent : IComponent
{
}

public class CriticalHitComponent : IComponent
{
}

public class DeathKnockbackComponent : IComponent
{
}

public class DestroyedComponent : IComponent
{
}

public class DestructibleHitEventComponent : IComponent
{
}

public class EnemyAllegianceComponent : IComponent
{
}

public class EnemyOwnedProxyComponent : IComponent
{
}

public class HitTargetComponent : IComponent
{
}

public class InactiveComponent : IComponent
{
}

public class PlayerAllegianceComponent : IComponent
{
}

public class PlayerOwnedProxyComponent : IComponent
{
}

public class ProjectileCollisionComponent : IComponent
{
}

//Proxy Target Type
public class ProxyTargetAlliesComponent : IComponent
{
}

public class ProxyTargetEnemiesComponent : IComponent
{
}

public class ProxyTargetSelfComponent : IComponent
{
}

#endregion

using Sigtrap.Relays;
using UnityEngine;

namespace ProjectStar
{
    /// <summary>
    /// An object GameObjectManager keeps in a pool: it is returned there instead of destroyed, and
    /// onReturnToPoolRelay fires each time it goes back.
    /// </summary>
    public interface IPoolable
    {
        GameObject gameObject { get; }
        Relay onReturnToPoolRelay { get; }
    }

    /// <summary>Called once, when the pool creates the instance.</summary>
    public interface IPoolableOnInit
    {
        void OnPoolInit();
    }

    /// <summary>Called when the pool hands the instance out, before its transform is reset.</summary>
    public interface IPoolableOnPreTransformAlive
    {
        void OnPoolPreTransformAlive();
    }

    /// <summary>Called when the spawned instance has been placed.</summary>
    public interface IPoolableOnAlive
    {
        void OnPoolAlive();
    }

    /// <summary>Called after the instance went back to its pool.</summary>
    public interface IPoolableOnDead
    {
        void OnPoolDead();
    }

    /// <summary>Marks an instance that stays active while it waits in the pool.</summary>
    public interface IDisableInPool
    {
    }

    /// <summary>Marks an instance whose position the pool leaves as it is.</summary>
    public interface IRetainPositionInPool
    {
    }
}

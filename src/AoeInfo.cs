using UnityEngine;

/// <summary>
/// Settings and state of one area of effect. Each cast works on a pooled copy, whose tick attack
/// info also comes from the pool. hitBehavior is an asset implementing IAoeCastHit and/or IAoeTick.
/// </summary>
[System.Serializable]
public class AoeInfo : IGenericPoolable
{
    /// <summary>
    /// Kept on the tick attack info; a source with a combat agent also hands it its stats and
    /// modifiers.
    /// </summary>
    public GameEntity source
    {
        get { return onTickInfo.source; }
        set
        {
            onTickInfo.source = value;
            if (value != null && value.hasCombatAgent)
            {
                onTickInfo.sourceStats = value.combatAgent.value.stats;
                onTickInfo.modifiers.Copy(value.combatAgent.value.modifiers);
            }
        }
    }
    public GameEntity proxy { get { return onTickInfo.proxy; } set { onTickInfo.proxy = value; } }

    public CombatTargets validTargets = CombatTargets.ENEMIES;
    public ScriptableObject hitBehavior;
    public float lifetime = 1f;
    /// <summary>
    /// Seconds between ticking hits; zero or less never ticks.
    /// </summary>
    public float tickTime;
    [System.NonSerialized] public float currTickTime;

    public ProxyAttackInfo onTickInfo;

    /// <summary>
    /// Copies the settings; the tick attack info is copied into the one this instance holds.
    /// </summary>
    public void Init(AoeInfo other)
    {
        validTargets = other.validTargets;
        hitBehavior = other.hitBehavior;
        lifetime = other.lifetime;
        tickTime = other.tickTime;
        currTickTime = other.tickTime;
        onTickInfo.Init(other.onTickInfo);
    }

    public void PoolInit()
    {
        validTargets = CombatTargets.NONE;
        hitBehavior = null;
        lifetime = 0;
        tickTime = 0;
        currTickTime = 0;
        onTickInfo = AddressableSingletonScriptableObject<GenericPoolHandler>.Instance.GetObjFromPool<ProxyAttackInfo>();
    }

    public void PoolCleanup()
    {
        AddressableSingletonScriptableObject<GenericPoolHandler>.Instance.ReturnObjToPool(onTickInfo);
        onTickInfo = null;
    }
}

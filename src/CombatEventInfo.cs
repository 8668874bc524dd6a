/*
 * Pooled record of one combat event's agents, hit direction, value and attack info. Copies made
 * through Init keep their own pooled AttackInfo rather than sharing it.
 */
using System;
using UnityEngine;

[Serializable]
public class CombatEventInfo : IGenericPoolable
{
    public CombatAgent eventSource;
    public CombatAgent eventTarget;
    public bool overrideHitDirection;
    public Vector3 hitDirection;
    public int eventVal;
    public AttackInfo attackInfo;

    public CombatEventInfo()
    {
    }

    protected CombatEventInfo(CombatEventInfo copy)
    {
        PoolInit();
        Init(copy);
    }

    /// <summary>
    /// Copies the value fields and the agent references. attackInfo is filled through its own Init,
    /// so this object needs an AttackInfo from PoolInit beforehand.
    /// </summary>
    public void Init(CombatEventInfo copy)
    {
        eventSource = copy.eventSource;
        eventTarget = copy.eventTarget;
        overrideHitDirection = copy.overrideHitDirection;
        hitDirection = copy.hitDirection;
        eventVal = copy.eventVal;

        attackInfo.Init(copy.attackInfo);
    }

    public void PoolInit()
    {
        attackInfo = AddressableSingletonScriptableObject<GenericPoolHandler>.Instance.GetObjFromPool<AttackInfo>();
    }

    /// <summary>
    /// Resets every field to its default and hands attackInfo back to the pool.
    /// </summary>
    public void PoolCleanup()
    {
        eventSource = null;
        eventTarget = null;
        overrideHitDirection = false;
        hitDirection = Vector3.zero;
        eventVal = 0;
        AddressableSingletonScriptableObject<GenericPoolHandler>.Instance.ReturnObjToPool<AttackInfo>(attackInfo);
        attackInfo = null;
    }
}

/// <summary>
/// Pooled snapshot of a resolved combat event, returned by CombatEvent.Invoke. Init takes its own
/// pooled AttackEventInfo and CombatEventInfo and fills them from the event's, so the log does not
/// share those objects with the CombatEvent. PoolCleanup hands both back to the pool.
/// </summary>
public class CombatLog : IGenericPoolable
{
    public AttackEventInfo attackEventInfo;
    public CombatEventInfo combatEventInfo;

    public void Init(AttackEventInfo attackInfo, CombatEventInfo combatInfo)
    {
        attackEventInfo = AddressableSingletonScriptableObject<GenericPoolHandler>.Instance.GetObjFromPool<AttackEventInfo>();
        attackEventInfo.Init(attackInfo, true);
        combatEventInfo = AddressableSingletonScriptableObject<GenericPoolHandler>.Instance.GetObjFromPool<CombatEventInfo>();
        combatEventInfo.Init(combatInfo);
    }

    public void PoolInit()
    {
        
    }

    public void PoolCleanup()
    {
        AddressableSingletonScriptableObject<GenericPoolHandler>.Instance.ReturnObjToPool<AttackEventInfo>(attackEventInfo);
        AddressableSingletonScriptableObject<GenericPoolHandler>.Instance.ReturnObjToPool<CombatEventInfo>(combatEventInfo);
    }
}

/*
 * At cleanup, returns every combat log to the shared pool and marks its entity destroyed. Logs can
 * therefore be read only by systems that run earlier in the same frame.
 */
using Entitas;

public class CombatLogDestroyer : ICleanupSystem
{
    private CombatContext context;
    private IGroup<CombatEntity> entities;

    public CombatLogDestroyer(Contexts contexts)
    {
        context = contexts.combat;
        entities = context.GetGroup(CombatMatcher.CombatLog);
    }

    public void Cleanup()
    {
        foreach (var e in entities)
        {
            AddressableSingletonScriptableObject<GenericPoolHandler>.Instance.ReturnObjToPool(e.combatLog.value);
            e.isDestroyed = true;
        }
    }
}

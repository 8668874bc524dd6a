/*
 * Plays the not-enough-mana effect on the mana bar of each not-enough-mana event's source and
 * skips sources without a mana bar; the event entities are left in place.
 */
using Entitas;

public class NotEnoughManaEventHandler : IExecuteSystem
{
    CombatContext combatContext;
    IGroup<CombatEntity> entities;

    public NotEnoughManaEventHandler(Contexts contexts)
    {
        combatContext = contexts.combat;
        entities = combatContext.GetGroup(CombatMatcher.NotEnoughManaEvent);
    }

    public void Execute()
    {
        foreach(var c in entities)
        {
            var sourceEntity = c.source.value;
            if (sourceEntity.hasManaBar)
            {
                sourceEntity.manaBar.value.PlayNotEnoughManaEffect();
            }
        }
    }
}

/*
 * Grants mana to targets hit by attacks. For each ATTACK combat log whose target has mana and
 * advanced stat modifiers, it reads the mana-on-attacked flat adjustment. If that adjustment is
 * positive, it is added to the target through CombatHelper; zero or negative values grant nothing.
 */
using Entitas;
using ProjectStar;
using Gardaro;
using UnityEngine;
using Steamworks;

public class GenerateMana : IExecuteSystem {    
    CombatContext context;
    IGroup<CombatEntity> entities;
    public GenerateMana(Contexts contexts)
    {
        context = contexts.combat;
        entities = context.GetGroup(CombatMatcher.CombatLog);
    }
    public void Execute()
    {
        foreach (var e in entities)
        {
            if (e.target.value.hasAdvancedStatModifiers && e.target.value.hasMana && e.combatLog.value.combatEventInfo.attackInfo.eventType == CombatEventType.ATTACK)
            {
                var manaOnAttackedFlatAdjustment = e.target.value.advancedStatModifiers.value.GetModifier(AdvancedStatType.MANAGAIN_ON_ATTACKED_FLAT_ADJUSTMENT);
                if (manaOnAttackedFlatAdjustment > 0)
                {
                    CombatHelper.GainManaOnUnit(e.target.value, manaOnAttackedFlatAdjustment);
                }
            }
        }
    }
}

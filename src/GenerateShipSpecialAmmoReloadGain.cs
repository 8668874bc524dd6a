/*
 * Grants special ammo to the player ship when it is attacked. For each ATTACK combat log that
 * targets a player ship with advanced stat modifiers, it reads the same mana-on-attacked flat
 * adjustment that GenerateMana uses. If that adjustment is positive, it passes the adjustment to
 * CombatHelper as special ammo; zero or negative values grant nothing.
 */
using Entitas;
using ProjectStar;
using Gardaro;
using UnityEngine;
using Steamworks;

public class GenerateShipSpecialAmmoReloadGain : IExecuteSystem {    
    CombatContext context;
    IGroup<CombatEntity> entities;
    public GenerateShipSpecialAmmoReloadGain(Contexts contexts)
    {
        context = contexts.combat;
        entities = context.GetGroup(CombatMatcher.CombatLog);
    }
    public void Execute()
    {
        foreach (var e in entities)
        {
            if (e.target.value.hasAdvancedStatModifiers && e.target.value.isPlayerShip && e.combatLog.value.combatEventInfo.attackInfo.eventType == CombatEventType.ATTACK)
            {
                var shipSpecialGainOnAttackedFlatAdjustment = e.target.value.advancedStatModifiers.value.GetModifier(AdvancedStatType.MANAGAIN_ON_ATTACKED_FLAT_ADJUSTMENT);
                if (shipSpecialGainOnAttackedFlatAdjustment > 0)
                {
                    CombatHelper.GainShipSpecialAmmoOnUnit(e.target.value, shipSpecialGainOnAttackedFlatAdjustment);
                }
            }
        }
    }
}

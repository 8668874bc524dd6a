using UnityEngine;

public class TargetInWaterAmplifierEffect : EffectConfigBase, IPreCombatEffect
{
    public DamageMultiplier multiplier;

    public void ProcessPreCombatEffect(CombatContext context, GameEntity source, GameEntity target, CombatEvent combatEvent)
    {
        // Skips targets not flagged as water-based, so this multiplier only applies against them.
        if (!combatEvent.attackEventInfo.attackInfo.eventFlags.HasFlag(CombatEventFlags.TARGET_IS_WATER_BASED)) {
            return;
        }

        // Two pooled copies are added, one to the message (the attack info the log carries on) and
        // one to the calculation, so the damage counts this multiplier once.
        var messageMultiplier = AddressableSingletonScriptableObject<GenericPoolHandler>.Instance.GetObjFromPool<DamageMultiplier>();
        var calculationMultiplier = AddressableSingletonScriptableObject<GenericPoolHandler>.Instance.GetObjFromPool<DamageMultiplier>();
        // Init copies the configured values into the pooled instances, so the config asset is
        // never put in the list itself.
        messageMultiplier.Init(this.multiplier);
        calculationMultiplier.Init(this.multiplier);
        combatEvent.attackEventInfo.attackInfo.multipliers.Add(messageMultiplier);
        combatEvent.combatEventInfo.attackInfo.multipliers.Add(calculationMultiplier);
    }
}

/*
 * Pre-attack effect that takes a pooled DamageMultiplier, initializes it from the configured one
 * and adds it to the attack's multipliers each time it runs.
 */
using UnityEngine;

public class DamageMultiplierConfig : EffectConfigBase, IPreAttackEffect
{
    public DamageMultiplier multiplier;

    public void ProcessPreAttackEffect(CombatContext context, AttackEventInfo attack)
    {
        var multi = AddressableSingletonScriptableObject<GenericPoolHandler>.Instance.GetObjFromPool<DamageMultiplier>();
        multi.Init(multiplier);
        attack.attackInfo.multipliers.Add(multi);
    }
}

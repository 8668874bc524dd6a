/*
 * Before combat resolves, adds a damage multiplier that grows with the player's current gold,
 * computed from the fourth root of the gold, scaled and clamped.
 */
using UnityEngine;

public class DamageGoldScalingEffect : EffectConfigBase, IPreCombatEffect
{
    public float additionalMutliplier = 1f;
    public float highestMultiplierClamp = 1.3f;

    public void ProcessPreCombatEffect(CombatContext context, GameEntity source, GameEntity target, CombatEvent combatEvent)
    {
        var goldAmount = Contexts.sharedInstance.gameState.gold.value.currValue;
        // For example, 10000 gold has a fourth root of 10, giving 0.85 + 0.25 = 1.10; below 1296
        // gold the result is under 1 and is clamped up to 1.
        float goldNormalization = 0.85f + (Mathf.Sqrt(Mathf.Sqrt(goldAmount)) * 0.025f);
        goldNormalization *= additionalMutliplier;
        goldNormalization = Mathf.Clamp(goldNormalization, 1f, highestMultiplierClamp);

        var multiplier = AddressableSingletonScriptableObject<GenericPoolHandler>.Instance.GetObjFromPool<DamageMultiplier>();
        var proxyMultiplier = AddressableSingletonScriptableObject<GenericPoolHandler>.Instance.GetObjFromPool<DamageMultiplier>();
        multiplier.separateStatMultipliers = false;
        multiplier.SetFlatMultiplier(goldNormalization);

        // The multiplier goes to the calculation, and a proxy built from it to the attack info the
        // log carries on.
        proxyMultiplier.Init(multiplier);

        combatEvent.combatEventInfo.attackInfo.multipliers.Add(multiplier);
        combatEvent.attackEventInfo.attackInfo.multipliers.Add(proxyMultiplier);
    }
}

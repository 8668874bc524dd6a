/*
 * Before an attack resolves, adds manaGainAmount to the mana the attack grants on hit, summing
 * with other such effects.
 */
using UnityEngine;

public class ManaGainEffect : EffectConfigBase, IPreAttackEffect
{
    public int manaGainAmount;

    public void ProcessPreAttackEffect(CombatContext context, AttackEventInfo attack)
    {
        attack.attackInfo.manaGainOnHit += this.manaGainAmount;
    }
}

/*
 * After an attack, flags the hit tint as overridden and stores the configured color on the attack
 * info.
 */
using UnityEngine;

public class OverrideHitTintColorEffect : EffectConfigBase, IPostAttackEffect
{
    public Color tintColorOverride;

    // MARK: Public functions
    public void ProcessPostAttackEffect(CombatContext context, AttackEventInfo attack)
    {
        attack.attackInfo.overrideTintColor = true;
        attack.attackInfo.newTintColor = tintColorOverride;
    }
}

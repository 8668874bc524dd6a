/*
 * After an attack, flags the hit VFX as overridden and stores the prefab's name, not the object,
 * as the VFX key.
 */
using UnityEngine;

public class OverrideHitVfxEffect : EffectConfigBase, IPostAttackEffect
{
    public GameObject vfxOverride;

    // MARK: Public functions
    public void ProcessPostAttackEffect(CombatContext context, AttackEventInfo attack)
    {
        attack.attackInfo.overrideHitVfx = true;
        attack.attackInfo.newVfxKey = vfxOverride.name;
    }
}

/*
 * After an attack, appends this hit sound to the attack's layered sounds; it plays nothing itself.
 */
using UnityEngine;

public class LayerHitSfxEffect : EffectConfigBase, IPostAttackEffect
{
    public SoundData hitLayerSfx;

    public void ProcessPostAttackEffect(CombatContext context, AttackEventInfo attack)
    {
        attack.attackInfo.additionalLayeredSFXs.Add(hitLayerSfx);
    }
}

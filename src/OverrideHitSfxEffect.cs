/*
 * After an attack, raises the hit-sound override flag and stores replacement sounds for the normal
 * hit and the death hit on the attack info.
 */
using UnityEngine;

public class OverrideHitSfxEffect : EffectConfigBase, IPostAttackEffect
{
    public SoundData sfxHitOverride;
    public SoundData sfxDeathHitOverride;

    // MARK: Public functions
    public void ProcessPostAttackEffect(CombatContext context, AttackEventInfo attack)
    {
        attack.attackInfo.overrideHitSfx = true;
        attack.attackInfo.newHitSFX = sfxHitOverride;
        attack.attackInfo.newDeathHitSFX = sfxDeathHitOverride;
    }
}

/*
 * Tints the attack's source with the configured type, color and duration, whether triggered on
 * cast or played.
 */
using UnityEngine;

public class TintSourceEffect : EffectConfigBase, IOnCastEffect, IPlayableEffect
{
    public Color tintColor = Color.white;
    public TintType tintType = default;
    public float tintDuration = default;

    public void ProcessOnCastEffect(AttackEventInfo attack)
    {
        CastTint(attack.source);
    }

    public void CastTint(GameEntity source)
    {
        // ReplaceTint swaps out any tint component already on the entity, so a newer tint
        // overrides an older one.
        source.ReplaceTint(tintType, tintColor, tintDuration);
    }

    // MARK: IPlayableEffect functions
    public void Play(AttackEventInfo attackEventInfo)
    {
        ProcessOnCastEffect(attackEventInfo);
    }
}

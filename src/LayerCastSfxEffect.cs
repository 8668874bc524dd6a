/*
 * Plays the cast sound at the position of the attack's source, or its proxy, whenever a cast
 * happens.
 */
using UnityEngine;

public class LayerCastSfxEffect : EffectConfigBase, IOnCastEffect
{
    public SoundData castLayerSFX;

    public void ProcessOnCastEffect(AttackEventInfo attackEventInfo)
    {
        Vector3 worldPos = attackEventInfo.GetSourceOrProxy().transform.value.position;
        Contexts.sharedInstance.audio.PlaySound(castLayerSFX, worldPos, float.PositiveInfinity);
    }
}

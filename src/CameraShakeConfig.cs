/*
 * Effect config that shakes the camera by creating a view-context event that carries this config.
 * With ON_CAST it shakes when the attack is cast. With ON_HIT it shakes after an attack that hit
 * at least one target. Play shakes without checking either.
 */
using System;
using UnityEngine;

[Serializable]
public class CameraShakeConfig : EffectConfigBase, IOnCastEffect, IPostAttackEffect, IPlayableEffect
{
    [Tooltip("This controls the strength of the vibrations.")]
    public float amplitudeGain;
    [Tooltip("This controls the speed of the vibrations.")]
    public float frequencyGain;

    public float attackTime;
    public float sustainTime;
    public float decayTime;
    public VibrationPresetReferences inputVibration;

    /// <summary>
    /// This selects which of the two hooks triggers the shake; the other hook returns early.
    /// </summary>
    public CamShakeType camShakeType = CamShakeType.ON_HIT; 

    public void ProcessPostAttackEffect(CombatContext context, AttackEventInfo attack)
    {
        if (camShakeType != CamShakeType.ON_HIT) return;
        // An attack that hit no targets produces no shake.
        if (attack.targetsHit == 0) return;

        ShakeCamera();
    }

    public void ProcessOnCastEffect(AttackEventInfo attack)
    {
        if (camShakeType != CamShakeType.ON_CAST) return;
        ShakeCamera();
    }

    public void ShakeCamera()
    {
        Contexts.sharedInstance.view.CreateCameraShakeEvent(this);
    }

    public void Play(AttackEventInfo attackEventInfo)
    {
        ShakeCamera();
    }

    public enum CamShakeType
    {
        ON_CAST = 0,
        ON_HIT = 1,
    }
}

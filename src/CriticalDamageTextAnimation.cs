/*
 * A combat text animation asset for critical hits. It moves the text to a random offset, then
 * punches its scale and shakes it together. After a pause it scrolls the text upward while fading
 * it out.
 */
using UnityEngine;
using DG.Tweening;
using DG.Tweening.Plugins.Options;

[CreateAssetMenu(menuName = "Project Star/Data/Combat Text Animation/Combat Text Animation (Critical Damage)", fileName = "Assets/_ProjectStar/Data/CombatText/NewCombatTextAnimation")]
[System.Serializable]
public class CriticalDamageTextAnimation : CombatTextAnimation
{
    public float punchScaleDuration;
    public Vector3 punchScale;
    
    public float stickinessDelay;
    public float shakeDuration;
    public Vector3 shakeStrength;
    public int shakeVibrato;
    public float shakeRandomness;
    public override Sequence PlaySequence(CombatTextBehaviour instance)
    {
        Transform selfTransform = instance.transform;
        TMPro.TextMeshPro selfText = instance.textMesh;
        
        // Each axis is its offset plus a random value in [-1, 1] times its variance; for example,
        // horizontalOffset 0.5, variance 0.2 and a roll of -0.5 gives 0.4.
        Vector3 randomOffset = new Vector3(horizontalOffset + Random.Range(-1.0f, 1.0f) * horizontalVariance,
            verticalOffset + Random.Range(-1.0f, 1.0f) * verticalVariance, 0.0f);
        selfTransform.position += randomOffset;
 
        // AppendInterval waits after the longer of punch and shake. The move target is read from
        // the already offset position and adds verticalOffset again, and the fade runs alongside
        // the move.
        return DOTween.Sequence()
            .Append(selfText.transform.DOPunchScale(punchScale, punchScaleDuration))
            .Join(
                selfText.transform.DOShakePosition(
                    duration: shakeDuration,
                    strength: shakeStrength,
                    vibrato: shakeVibrato,
                    randomness: shakeRandomness
                ))
            .AppendInterval(stickinessDelay)
            .Append(
                selfTransform.DOMoveY(selfTransform.position.y + verticalOffset + scrollHeight, duration)
            )
            .Join(selfText.DOFade(0, fadeDuration));
    }
}

/*
 * A combat text animation asset for strong damage. It moves the text to a random offset and
 * scrolls it upward, with an optional punch and shake. The fade comes after all of these finish.
 */
using UnityEngine;
using DG.Tweening;
using DG.Tweening.Plugins.Options;

[CreateAssetMenu(menuName = "CatQuest/Data/Combat Text Animation/Combat Text Animation (Strong Damage)", fileName = "Assets/CQ2/Data/CombatText/NewCombatTextAnimation")]
[System.Serializable]
public class StrongDamageTextAnimation : CombatTextAnimation
{
    public bool enablePunchScale;
    public float punchScaleDuration;
    public Vector3 punchScale;
    
    public bool enableShake;
    public float shakeDuration;
    public Vector3 shakeStrength;
    public int shakeVibrato;
    public float shakeRandomness;
    public override Sequence PlaySequence(CombatTextBehaviour instance)
    {
        Transform selfTransform = instance.transform;
        TMPro.TextMeshPro selfText = instance.textMesh;
 
        // Offset per axis is the base offset plus a roll in [-1, 1] times the variance.
        Vector3 randomOffset = new Vector3(horizontalOffset + Random.Range(-1.0f, 1.0f) * horizontalVariance,
            verticalOffset + Random.Range(-1.0f, 1.0f) * verticalVariance, 0.0f);
        selfTransform.position += randomOffset;
        
        Sequence sequence = DOTween.Sequence();
        // The target is read after the random offset was applied and adds verticalOffset again
        // plus scrollHeight.
        sequence.Append(selfTransform.DOMoveY(selfTransform.position.y + verticalOffset + scrollHeight, duration));

        if (enablePunchScale)
        {
            // Joined to the move, so the punch starts together with the scroll.
            sequence.Join(selfText.transform.DOPunchScale(punchScale, punchScaleDuration));
        }

        if (enableShake)
        {
            // The shake is also joined, starting alongside the move and any punch.
            sequence.Join(
                selfText.transform.DOShakePosition(
                    duration: shakeDuration,
                    strength: shakeStrength,
                    vibrato: shakeVibrato,
                    randomness: shakeRandomness
                ));
        }
        
        // Appended after the group, so fading begins only once the longest of move, punch and
        // shake has ended.
        sequence.Append(selfText.DOFade(0, fadeDuration).SetEase(Ease.Linear));

        return sequence;
    }
}

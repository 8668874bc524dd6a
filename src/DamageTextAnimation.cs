/*
 * A combat text animation asset for plain damage. It moves the text to a random offset, scrolls it
 * upward, and only then fades it out.
 */
using UnityEngine;
using DG.Tweening;
using DG.Tweening.Plugins.Options;

[CreateAssetMenu(menuName = "CatQuest/Data/Combat Text Animation/Combat Text Animation (Damage)", fileName = "Assets/CQ2/Data/CombatText/NewCombatTextAnimation")]
[System.Serializable]
public class DamageTextAnimation : CombatTextAnimation
{
    public override Sequence PlaySequence(CombatTextBehaviour instance)
    {
        Transform selfTransform = instance.transform;
        TMPro.TextMeshPro selfText = instance.textMesh;
 
        // Offset per axis is the base offset plus a roll in [-1, 1] times the variance.
        Vector3 randomOffset = new Vector3(horizontalOffset + Random.Range(-1.0f, 1.0f) * horizontalVariance,
            verticalOffset + Random.Range(-1.0f, 1.0f) * verticalVariance, 0.0f);
        selfTransform.position += randomOffset;
            
        // The fade is appended, so the text finishes its scroll fully opaque and the total time is
        // duration plus fadeDuration.
        return DOTween.Sequence()
            .Append(selfTransform.DOMoveY(selfTransform.position.y + scrollHeight, duration))
            .Append(selfText.DOFade(0, fadeDuration).SetEase(Ease.Linear));
    }
}

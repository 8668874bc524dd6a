/*
 * A combat text animation asset for damage taken. It scrolls the text downward while the font
 * briefly grows, then shrinks and fades.
 */
using UnityEngine;
using DG.Tweening;
using DG.Tweening.Plugins.Options;

[CreateAssetMenu(menuName = "Project Star/Data/Combat Text Animation/Combat Text Animation (Damage Taken)", fileName = "Assets/_ProjectStar/Data/CombatText/NewCombatTextAnimation")]
[System.Serializable]
public class DamageTakenTextAnimation : CombatTextAnimation
{
    public override Sequence PlaySequence(CombatTextBehaviour instance)
    {
        Transform selfTransform = instance.transform;
        TMPro.TextMeshPro selfText = instance.textMesh;
        
        // For duration 1: the move runs 0–1, growth to 1.05× runs 0–0.4, and the shrink to 0.1×
        // runs 0.4–1.3. The fade starts at 0.4, so the size change ends after the move.
        return DOTween.Sequence()
            .Append(selfTransform.DOMoveY(selfTransform.position.y + verticalOffset - scrollHeight, duration))
            .Join(selfText.DOFontSize(1.05f * fontSize, duration * 0.4f).SetEase(Ease.OutCubic))
            .Join(selfText.DOFontSize(0.1f * fontSize, duration * 0.9f).SetDelay(duration * 0.4f).SetEase(Ease.InCubic))
            .Join(selfText.DOFade(0, fadeDuration).SetDelay(duration * 0.4f).SetEase(Ease.Linear));
    }
}

/*
 * A combat text animation asset for the no-mana message. It raises the text, pulses its font size,
 * then drops it while it fades.
 */
using UnityEngine;
using DG.Tweening;
using DG.Tweening.Plugins.Options;

[CreateAssetMenu(menuName = "CatQuest/Data/Combat Text Animation/Combat Text Animation (No Mana)", fileName = "Assets/CQ2/Data/CombatText/NewCombatTextAnimation")]
[System.Serializable]
public class NoManaTextAnimation : CombatTextAnimation
{
    public override Sequence PlaySequence(CombatTextBehaviour instance)
    {
        Transform selfTransform = instance.transform;
        TMPro.TextMeshPro selfText = instance.textMesh;

        // The shift by verticalOffset is applied before the move target is read, so the target
        // adds verticalOffset a second time, minus scrollHeight.
        Vector3 selfPos = selfTransform.position;
        selfPos.y += verticalOffset;
        selfTransform.position = selfPos;

        // For duration 1: the font grows to 1.1× over 0.05 and returns to 1× over 0.05. Then the
        // move runs for 1 with the fade running alongside.
        return DOTween.Sequence()
            .Append(selfText.DOFontSize(1.1f * fontSize, duration * 0.05f).SetEase(Ease.OutCubic))
            .Append(selfText.DOFontSize(1.0f * fontSize, duration * 0.05f).SetEase(Ease.InCubic))
            .Append(selfTransform.DOMoveY(selfTransform.position.y + verticalOffset - scrollHeight, duration).SetEase(Ease.InCubic))
            .Join(selfText.DOFade(0, fadeDuration).SetEase(Ease.InCubic));
    }
}

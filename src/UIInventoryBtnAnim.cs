using System;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// Inventory slot animation: the slot grows to selectedScale while selected and pulses back to
/// it on confirm.
/// </summary>
public class UIInventoryBtnAnim : UISelectableBtnAnim
{
    public float selectedScale = 1.1f;

    public override void PlaySelect(GameObject target, Action animCompleteCalback = null)
    {
        ScaleTo(target, selectedScale, introAnimEaseType, animCompleteCalback);
    }

    public override void PlayDeselect(GameObject target, Action animCompleteCalback = null)
    {
        ScaleTo(target, 1f, outroAnimEaseType, animCompleteCalback);
    }

    /// <summary>
    /// Starts from the normal size, so repeated confirms pulse the same way.
    /// </summary>
    public override void PlaySelectConfirm(GameObject target, Action animCompleteCalback = null)
    {
        target.transform.localScale = Vector3.one;
        ScaleTo(target, selectedScale, introAnimEaseType, animCompleteCalback);
    }

    public override void Reset(GameObject target)
    {
        target.transform.DOKill();
        target.transform.localScale = Vector3.one;
    }

    void ScaleTo(GameObject target, float scale, Ease ease, Action animCompleteCalback)
    {
        target.transform.DOKill();
        target.transform.DOScale(scale, animDuration)
            .SetEase(ease)
            .SetUpdate(ignoreTimeScale)
            .OnComplete(() => animCompleteCalback?.Invoke());
    }
}

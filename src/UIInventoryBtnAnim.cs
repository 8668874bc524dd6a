using System;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// Inventory slot animation: selecting scales the target's RectTransform up to selectedScale,
/// deselecting scales it back to 1, and confirming punches its scale.
/// </summary>
public class UIInventoryBtnAnim : UISelectableBtnAnim
{
    public float selectedScale = 1.1f;
    public float confirmPunch = 0.1f;

    public override void PlaySelect(GameObject target, Action animCompleteCalback = null)
    {
        ScaleTo(target, selectedScale, introAnimEaseType, animCompleteCalback);
    }

    public override void PlayDeselect(GameObject target, Action animCompleteCalback = null)
    {
        // Deselect always returns to scale 1, not to whatever scale the target had before it was
        // selected.
        ScaleTo(target, 1f, outroAnimEaseType, animCompleteCalback);
    }

    public override void PlaySelectConfirm(GameObject target, Action animCompleteCalback = null)
    {
        var rectTransform = target.GetComponent<RectTransform>();
        // Without a RectTransform nothing plays and the callback is never invoked.
        if (rectTransform)
        {
            // Passing true completes running tweens first. Their end scale is applied and their
            // callbacks fire, so the punch starts from the settled scale.
            rectTransform.DOKill(true);
            // Punches every axis by confirmPunch and returns to the start. For example, from a
            // selected 1.1 it swings toward 1.2 and settles back at 1.1.
            rectTransform.DOPunchScale(Vector3.one * confirmPunch, animDuration)
                .SetUpdate(ignoreTimeScale)
                .OnComplete(() => animCompleteCalback?.Invoke());
        }
    }

    public override void Reset(GameObject target)
    {
        var rectTransform = target.GetComponent<RectTransform>();
        if (rectTransform)
        {
            rectTransform.DOKill();
            rectTransform.localScale = Vector3.one;
        }
    }

    private void ScaleTo(GameObject target, float scale, Ease ease, Action animCompleteCalback)
    {
        var rectTransform = target.GetComponent<RectTransform>();
        if (rectTransform)
        {
            // Kills without completing, so an unfinished scale stays where it stopped and the new
            // tween starts from there.
            rectTransform.DOKill();
            rectTransform.DOScale(scale, animDuration)
                .SetEase(ease)
                .SetUpdate(ignoreTimeScale)
                .OnComplete(() => animCompleteCalback?.Invoke());
        }
    }
}

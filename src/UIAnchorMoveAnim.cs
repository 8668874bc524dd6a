using System;
using DG.Tweening;
using ProjectStar.UI;
using UnityEngine;

/// <summary>
/// Moves a RectTransform's anchored position: the intro from initialAnchorPos to finalAnchorPos,
/// the outro back.
/// </summary>
public class UIAnchorMoveAnim : UIAnimBase
{
    public Vector2 initialAnchorPos;
    public Vector2 finalAnchorPos;

    /// <summary>
    /// Tweens from wherever the RectTransform sits now, not from initialAnchorPos. Call Reset first
    /// for a fixed start point.
    /// </summary>
    public override void PlayIntro(GameObject target, Action animCompleteCalback = null)
    {
        Move(target, finalAnchorPos, introAnimEaseType, animCompleteCalback);
    }

    public override void PlayOutro(GameObject target, Action animCompleteCalback = null)
    {
        Move(target, initialAnchorPos, outroAnimEaseType, animCompleteCalback);
    }

    public override void Reset(GameObject target)
    {
        var rectTransform = target.GetComponent<RectTransform>();
        if (rectTransform)
        {
            // Kills without completing, so the stopped tween's completion callback never fires.
            rectTransform.DOKill();
            rectTransform.anchoredPosition = initialAnchorPos;
        }
    }

    private void Move(GameObject target, Vector2 anchorPos, Ease ease, Action animCompleteCalback)
    {
        var rectTransform = target.GetComponent<RectTransform>();
        if (rectTransform == null)
        {
            // Without a RectTransform the callback runs at once, so callers waiting on it still
            // proceed.
            animCompleteCalback?.Invoke();
            return;
        }

        // Stops any running tween on this RectTransform so two tweens don't drive the same
        // position. The stopped tween's callback is dropped.
        rectTransform.DOKill();
        rectTransform.DOAnchorPos(anchorPos, animDuration)
            .SetEase(ease)
            .SetUpdate(ignoreTimeScale)
            .OnComplete(() => animCompleteCalback?.Invoke());
    }
}

using System;
using DG.Tweening;
using ProjectStar.UI;
using UnityEngine;

/// <summary>
/// Slides a RectTransform vertically. Positions are fractions of the screen height: the intro
/// slides from initialScreenPosYParam to finalScreenPosYParam, the outro back.
/// </summary>
public class UISlideAnim : UIAnimBase
{
    /// <summary>
    /// Fractions of Screen.height. For example, -1 on a 1080-pixel-high screen gives y = -1080, one
    /// screen height below the anchor.
    /// </summary>
    public float initialScreenPosYParam = -1f;
    public float finalScreenPosYParam;

    public override void PlayIntro(GameObject target, Action animCompleteCalback = null)
    {
        Slide(target, initialScreenPosYParam, finalScreenPosYParam, introAnimEaseType, animCompleteCalback);
    }

    public override void PlayOutro(GameObject target, Action animCompleteCalback = null)
    {
        Slide(target, finalScreenPosYParam, initialScreenPosYParam, outroAnimEaseType, animCompleteCalback);
    }

    public override void Reset(GameObject target)
    {
        var rectTransform = target.GetComponent<RectTransform>();
        if (rectTransform)
        {
            rectTransform.DOKill();
            // Only y is reset; x keeps its current value.
            rectTransform.anchoredPosition = new Vector2(rectTransform.anchoredPosition.x, initialScreenPosYParam * Screen.height);
        }
    }

    private void Slide(GameObject target, float from, float to, Ease ease, Action animCompleteCalback)
    {
        var rectTransform = target.GetComponent<RectTransform>();
        if (rectTransform == null)
        {
            // Without a RectTransform the callback runs at once, so callers waiting on it still
            // proceed.
            animCompleteCalback?.Invoke();
            return;
        }

        rectTransform.DOKill();
        // Snaps to the start first, so an outro that interrupts an intro jumps to
        // finalScreenPosYParam before sliding. Screen.height is read on every call, so the pixel
        // offsets follow the current resolution.
        rectTransform.anchoredPosition = new Vector2(rectTransform.anchoredPosition.x, from * Screen.height);
        rectTransform.DOAnchorPosY(to * Screen.height, animDuration)
            .SetEase(ease)
            .SetUpdate(ignoreTimeScale)
            .OnComplete(() => animCompleteCalback?.Invoke());
    }
}

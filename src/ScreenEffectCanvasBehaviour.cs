/*
 * Holds the full-screen effect objects (fade overlay, cutout, loading screen, letterbox and video)
 * and hides them all in Awake. All fades act on the Image on fadeBlack. Each fade method first
 * kills any tween already running on that Image, so a new fade replaces an older one, and the
 * older one's completion callback is not run. Only RestoreFadeOverlay turns the overlay off when
 * it finishes.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ScreenEffectCanvasBehaviour : MonoBehaviour
{
    public GameObject fadeBlack;
    public GameObject cutoutMask;
    public GameObject cutoutUnderlay;
    public GameObject loadingScreenRoot;
    public LoadingIcon loadingIcon;
    public Image loadingBG;
    public GameObject letterBoxRoot;
    public Image letterBoxTop;
    public Image letterBoxBtm;
    public GameObject screenEffectVideoRoot;
    public RawImage screenEffectVideo;
    public RenderTexture screenEffectVideoRT;

    public void ToggleDisplayObjects(bool value)
    {
        fadeBlack.SetActive(value);
        cutoutMask.SetActive(value);
        cutoutUnderlay.SetActive(value);
        loadingScreenRoot.SetActive(value);
        loadingIcon.gameObject.SetActive(value);
        letterBoxRoot.SetActive(value);
        screenEffectVideoRoot.SetActive(value);
        screenEffectVideo.gameObject.SetActive(value);
    }

    public void RestoreFadeOverlay(float duration = 0.5f, Action completeCallback = null)
    {
        // If fadeBlack has no Image, nothing happens and completeCallback is never invoked. The
        // same holds for both other fade methods.
        fadeBlack.TryGetComponent<Image>(out Image fader);
        if (fader)
        {
            fader.DOKill();
            fader.gameObject.SetActive(true);
            fader.DOFade(0f, duration)
                .OnComplete(() =>
                {
                    completeCallback?.Invoke();
                    // The callback runs before the overlay is deactivated, so it still sees the
                    // overlay active.
                    fader.gameObject.SetActive(false);
                });
        }
    }

    public void FadeOverlay(Color targetColor, float duration, float initialAlpha, float finalAlpha = 1f, Action completeCallback = null, float preStartDelay = 0f)
    {
        fadeBlack.TryGetComponent<Image>(out Image overlayImage);
        if (overlayImage)
        {
            overlayImage.DOKill();

            // The start alpha is applied at once and the final alpha becomes the tween target. For
            // example, initialAlpha 0 and finalAlpha 1 with black goes from transparent to opaque.
            targetColor.a = initialAlpha;
            overlayImage.gameObject.SetActive(true);
            overlayImage.color = targetColor;
            
            targetColor.a = finalAlpha;
            // The start color is set before the delay, so the overlay sits at initialAlpha for the
            // whole preStartDelay.
            overlayImage.DOColor(targetColor, duration)
                .SetDelay(preStartDelay)
                .OnComplete(() =>
            {
                completeCallback?.Invoke();
            });
        }
    }

    /// <summary>
    /// Unlike FadeOverlay, the current color is kept as the start, so an interrupted fade carries
    /// on smoothly from where it stopped.
    /// </summary>
    public void FadeOverlayFromCurrent(Color targetColor, float duration, float finalAlpha, Action completeCallback = null)
    {
        fadeBlack.TryGetComponent<Image>(out Image overlayImage);
        if (overlayImage)
        {
            overlayImage.DOKill();

            overlayImage.gameObject.SetActive(true);

            targetColor.a = finalAlpha;
            overlayImage.DOColor(targetColor, duration).OnComplete(() =>
            {
                completeCallback?.Invoke();
            });
        }
    }

    private void Awake()
    {
        ToggleDisplayObjects(false);
    }
}

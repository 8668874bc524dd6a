/*
 * Shows the loading overlay on the shared screen-effect canvas and hides it again on reset. Play
 * turns on the root, icon and background, then copies the fade overlay's color onto the background
 * when that overlay is visible. It switches the icon to black when every RGB channel of the
 * overlay exceeds 0.7, so the icon stays readable on a light background. The two-argument Play
 * runs the normal Play first and only then overrides the alpha, so the copied color survives.
 */
using UnityEngine;
using DG.Tweening;
using Cinemachine;

public class LoadingScreen : ScreenEffectBase
{
    public Ease iconPulseEaseType;

    public float scaleAmt = 1.2f;
    public float delayInterval = 0.5f;

    override public void ResetEffect()
    {
        DOTween.Kill(GetInstanceID());

        var screenEffectCanvas = Contexts.sharedInstance.gUI.screenEffectCanvasEntity.canvas.value.GetComponent<ScreenEffectCanvasBehaviour>();
        screenEffectCanvas.loadingScreenRoot.SetActive(false);
        screenEffectCanvas.loadingIcon.gameObject.SetActive(false);
        screenEffectCanvas.loadingBG.enabled = false;
        screenEffectCanvas.loadingBG.color = Color.black;
    }
    
    public void Play(System.Action completionCallback, float overrideBGOpacity)
    {
        Play(completionCallback);
        var screenEffectCanvas = Contexts.sharedInstance.gUI.screenEffectCanvasEntity.canvas.value.GetComponent<ScreenEffectCanvasBehaviour>();
        Color color = (screenEffectCanvas.loadingBG.color);
        // Only alpha changes: a white overlay with overrideBGOpacity 0.5 gives a background of
        // (1,1,1,0.5).
        color.a = overrideBGOpacity;
        screenEffectCanvas.loadingBG.color = color;
    }
    
    override public void Play(System.Action completionCallback)
    {
        // The previous ID is killed before it is reassigned, so tweens tagged by an earlier run
        // stop.
        DOTween.Kill(ID);
        ID = GetInstanceID();

        var screenEffectCanvas = Contexts.sharedInstance.gUI.screenEffectCanvasEntity.canvas.value.GetComponent<ScreenEffectCanvasBehaviour>();
        screenEffectCanvas.loadingScreenRoot.SetActive(true);
        screenEffectCanvas.loadingIcon.gameObject.SetActive(true);
        screenEffectCanvas.loadingBG.enabled = true;
        screenEffectCanvas.loadingBG.color = Color.black;

        Color iconColor = Color.white;
        var image = screenEffectCanvas.fadeBlack.GetComponent<UnityEngine.UI.Image>();
        if (image != null && image.gameObject.activeInHierarchy)
        {
            float bgthreshold = 0.7f;
            // All three channels must pass: an overlay of (0.8,0.9,0.75) gives a black icon, but
            // (0.8,0.6,0.9) keeps it white.
            if (image.color.r > bgthreshold && image.color.g > bgthreshold && image.color.b > bgthreshold)
            {
                iconColor = Color.black;
            }
        }
        screenEffectCanvas.loadingIcon.SetColor(iconColor);
        
        if(image.gameObject.activeInHierarchy)
            screenEffectCanvas.loadingBG.color = image.color;
    }
}

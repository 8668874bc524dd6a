/*
 * Fades a single sprite in, holds it for displayDuration, and fades it out, with all three timings
 * taken from the display data. ShowIntro marks the panel as animating, reports it as displayed,
 * and runs a fade-in sequence that ends in OnPreShowCompleted. HideOutro runs a fade-out sequence
 * that ends in Cleanup and the caller's callback. Both sequences use the panel's instance ID as
 * their tween ID, so starting either one kills the other.
 */
using DG.Tweening;
using Gardaro;
using Gardaro.Core;
using UnityEngine;
using UnityEngine.UI;

[Gardaro.Context("gui")]
[Entitas.CodeGeneration.Attributes.Unique]
public class FullScreenImageSplashPanel : UIPanelDynamicData<FullScreenImageSplashUIInfo>
{
    public Image splashImage;

    protected override void Link(GUIEntity entity)
    {
        base.Link(entity);
        entity.AddFullScreenImageSplashPanel(this);
    }

    protected override void OnDisplayDataSet()
    {
        splashImage.sprite = cachedDisplayData.sprite;
    }

    public override void ShowIntro()
    {
        isAnimating = true;
        GetLinkedEntity().ReplaceUIPanelDisplayStatus(true);

        // Kills any running intro or outro sequence tagged with this panel's ID.
        DG.Tweening.DOTween.Kill(this.GetInstanceID());
        float duration = cachedDisplayData.introDuration;

        // Alpha is forced to 0 first so the fade always starts from invisible.
        splashImage.SetAlpha(0f);
        var seq = DG.Tweening.DOTween.Sequence();
        seq.SetId(this.GetInstanceID());
        seq.Join(splashImage.DOFade(1f, duration)); //it starts invisible(alpha=0)
        // Runs only after the fade-in, so the base step timing starts once the image is fully
        // shown.
        seq.AppendCallback(() => OnPreShowCompleted());
    }

    protected override void HideOutro(System.Action onOutroComplete = null)
    {
        DG.Tweening.DOTween.Kill(this.GetInstanceID());
        float duration = cachedDisplayData.outroDuration;

        var seq = DG.Tweening.DOTween.Sequence();
        seq.SetId(this.GetInstanceID());
        seq.Append(splashImage.DOFade(0f, duration));
        seq.AppendCallback(() =>
        {
            // Cleanup runs before the caller's callback.
            Cleanup();
            onOutroComplete?.Invoke();
        });
    }

    protected override float GetStepDuration()
    {
        return cachedDisplayData.displayDuration;
    }
}

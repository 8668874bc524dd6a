/*
 * Player ship health bar that fades its CanvasGroup in and out and can run a looping warning
 * pulse. ShowHealthWarning builds a DOTween sequence keyed by this instance's ID: a punch-scale on
 * displayRoot runs alongside a red tint on every cached child Image, followed by a pause, looping
 * forever. ShutdownHealthWarning kills that sequence by the same ID and forces scale and colors
 * back to defaults. The playingShipHealthWarning flag keeps a second warning from starting while
 * one runs. Show and Hide both end any running warning, while ShowThenHide does not.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class PlayerShipHealthUIBehaviour : ProjectStar.HealthBarView
{
    public CanvasGroup canvasGroup;

    public int healthWarningVibrato = 2;
    public float healthWarningElasticity = 15f;
    
    public float healthWarningPunchScaleAmt = 0.12f;
    public float healthWarningAnimDuration = 1f;
    public float healthWarningAnimDelay = 1f;

    public GameObject displayRoot;
    /// <summary>
    /// Filled in Awake from displayRoot's children at that moment; Images added later are not
    /// tinted or reset.
    /// </summary>
    private Image[] allVisuals;

    public Ease healthWarningEaseType;
    
    private bool playingShipHealthWarning = false;

    protected override void Awake()
    {
        base.Awake();
        playingShipHealthWarning = false;
        allVisuals = displayRoot.GetComponentsInChildren<Image>();
    }

    protected override void Link(GUIEntity guie)
    {
        base.Link(guie);
        guie.AddPlayerShipHealthUI(this);
        playingShipHealthWarning = false;
    }

    public void ShowHealthWarning()
    {
        // The warning starts only in the World input state and only when none is already playing.
        if (playingShipHealthWarning
            || InputContextExtensions.GetCurrentInputState(Contexts.sharedInstance.input) != InputState.World)
        {
            return;
        }
        playingShipHealthWarning = true;

        DOTween.Kill(GetInstanceID());

        Sequence warningSequence = DOTween.Sequence();
        warningSequence.SetId(GetInstanceID());
        warningSequence.Append(displayRoot.transform.DOPunchScale(new Vector3(healthWarningPunchScaleAmt, healthWarningPunchScaleAmt, healthWarningPunchScaleAmt), healthWarningAnimDuration, healthWarningVibrato, healthWarningElasticity));
        Color notSafe = Color.red;
        // The color change takes half the animation time. With the default of 1 second, the tint
        // reaches red in 0.5 seconds while the punch runs for the full second.
        float colorDuration = healthWarningAnimDuration * 0.5f;
        foreach (var visual in allVisuals)
        {
            Color initialColor = visual.color;
            // The return to the Image's starting color is a separate tween started on completion,
            // so it is not part of the sequence.
            warningSequence.Join(visual.DOColor(notSafe, colorDuration).OnComplete(() =>
                {
                    visual.DOColor(initialColor, colorDuration);
                }));
        }
        warningSequence.AppendInterval(healthWarningAnimDelay);
        // Loops with no end. With the defaults, each loop lasts 1 second of punch plus 1 second of
        // pause.
        warningSequence.SetLoops(-1);
        warningSequence.SetEase(healthWarningEaseType);
    }

    public void ShutdownHealthWarning()
    {
        if (!playingShipHealthWarning)
        {
            return;
        }
        playingShipHealthWarning = false;
        DOTween.Kill(GetInstanceID());

        // Scale is forced to 1 and every Image to white, not to the colors captured when the
        // warning started.
        if (displayRoot != null && displayRoot.transform != null)
        {
            displayRoot.transform.DOKill();
            displayRoot.transform.localScale = new Vector3(1, 1, 1);
        }
        foreach (Image visual in allVisuals)
        {
            visual.color = new Color(1, 1, 1);
        }
    }

    public override void Show()
    {
        float fadeDuration = AddressableSingletonScriptableObject<GameConfig>.Instance.player.shipConfig.shipUIGenericFadeDuration;
        canvasGroup.DOKill();
        canvasGroup
            .DOFade(1f, fadeDuration);
        ShutdownHealthWarning();
    }

    public override void Hide()
    {
        float fadeDuration = AddressableSingletonScriptableObject<GameConfig>.Instance.player.shipConfig.shipUIGenericFadeDuration;
        // The fade is skipped when already transparent and otherwise runs on unscaled time.
        if(canvasGroup.alpha != 0)
        {
            canvasGroup.DOKill();
            canvasGroup
                .DOFade(0f, fadeDuration)
                .SetUpdate(true);
        }
        ShutdownHealthWarning();
    }
    
    public void ShowThenHide()
    {
        float fadeDuration = AddressableSingletonScriptableObject<GameConfig>.Instance.player.shipConfig.shipUIGenericFadeDuration;

        canvasGroup.DOKill();
        // Fades in, then fades out after shipUIShowBriefDuration; this path leaves any health
        // warning running.
        canvasGroup
            .DOFade(1f, fadeDuration)
            .OnComplete(() => {
                float delay = AddressableSingletonScriptableObject<GameConfig>.Instance.player.shipConfig.shipUIShowBriefDuration;
                canvasGroup
                    .DOFade(0f, fadeDuration)
                    .SetDelay(delay);
            });
    }
}

/*
 * Shows a pooled speech text splash in world space above a speaker object, driven by
 * TextSplashInfo data through its UIPanelDynamicData base. Link places it on the world text canvas
 * and registers the panel on its GUI entity. Setting display data positions it at the speaker plus
 * attachedHeight and fills in localized text. The intro grows from zero scale with an overshoot
 * while fading in, and the outro fades out before handing off to the base hide. Every frame the
 * panel copies the main camera's rotation. Cleanup marks the linked entity for destruction and
 * drops the cached data.
 */
using DG.Tweening;
using Entitas;
using Entitas.Unity;
using ProjectStar;
using ProjectStar.Audio;
using ProjectStar.Localization;
using Sigtrap.Relays;
using System;
using TMPro;
using UnityEngine;

public class WorldUITextSplashPanel : UIPanelDynamicData<TextSplashInfo>, IPoolable
{
    private Relay _onReturnToPoolRelay = new Relay();

    public float introDuration = 0.22f;

    public float outroDuration = 0.22f;

    public TextMeshProUGUI displayText;

    public CanvasGroup canvasGroup;

    [Header("Audio")]
    public SoundData appearSfx;

    public SoundData disappearSfx;

    public Sigtrap.Relays.Relay onReturnToPoolRelay => _onReturnToPoolRelay;

    GameObject IPoolable.gameObject => base.gameObject;

    protected override void Link(GUIEntity entity)
    {
        base.Link(entity);
        GUIContext gUI = Contexts.sharedInstance.gUI;
        GUIEntity linkedEntity = GetLinkedEntity();
        Canvas canvas = gUI.worldTextCanvas.value;
        linkedEntity.AddCanvas(canvas);
        linkedEntity.AddWorldTextSplashPanel(this);
        // The owner component starts with a null owner; the speaker is supplied later through the
        // display data.
        linkedEntity.AddAttachOwnerEntity((GameEntity)null);
        if (canvas.TryGetComponent<WorldSpaceOverlayUI>(out var overlayUI))
        {
            overlayUI.UpdateZTestMode();
        }
        UIPanelHelper.ReparentToCanvas(base.gameObject);
    }

    protected override void OnDisplayDataSet()
    {
        GUIEntity specificEntity = UnityEntitasHelper.GetSpecificEntity<GUIEntity>(base.gameObject);
        if (specificEntity != null)
        {
            // The offset is vertical only; an attachedHeight of 2 places the panel 2 units above
            // the speaker's transform.
            Vector3 zeroOffset = new Vector3(0f, cachedDisplayData.attachedHeight, 0f);
            specificEntity.ReplacePositionAttach(cachedDisplayData.speakerGO.transform, zeroOffset);
            if (specificEntity.hasRectTransform)
            {
                // The world position is also set right away to the speaker's position plus the
                // same offset.
                specificEntity.rectTransform.value.position = cachedDisplayData.speakerGO.transform.position + zeroOffset;
            }
            displayText.text = LocalizationTools.TranslateOrDefault(cachedDisplayData.displayMessage.translateID, cachedDisplayData.displayMessage.content);
        }
    }

    protected override float GetStepDuration()
    {
        // showForever returns -1 instead of a duration; otherwise the message duration is used
        // when present, and the base default when it is not.
        if (cachedDisplayData != null && cachedDisplayData.showForever)
        {
            return -1f;
        }
        return ((cachedDisplayData != null && cachedDisplayData.displayMessage != null) ? ((float)cachedDisplayData.displayMessage.duration) : base.GetStepDuration());
    }

    private void Update()
    {
        OrientateToCameraRotation();
    }

    private void OrientateToCameraRotation()
    {
        // Read each frame from the view context's camera root, so the panel always faces the
        // current main camera.
        Camera mainCam = Contexts.sharedInstance.view.cameraRoot.value.mainCam;
        base.transform.rotation = mainCam.transform.rotation;
    }

    public override void ShowIntro()
    {
        isAnimating = true;
        GetLinkedEntity().ReplaceUIPanelDisplayStatus(newIsShowing: true);
        // Intro and outro sequences share this instance id, so starting one kills whichever one is
        // still running.
        DOTween.Kill(GetInstanceID());
        Sequence sequence = DOTween.Sequence();
        sequence.SetId(GetInstanceID());
        base.transform.DOKill();
        canvasGroup.DOKill();
        canvasGroup.alpha = 0f;
        // Scale and alpha both start at zero, so the OutBack ease overshoots slightly before
        // settling at scale 1.
        base.transform.localScale = new Vector3(0f, 0f, 0f);
        sequence.Append(base.transform.DOScale(1f, introDuration).SetEase(Ease.OutBack));
        sequence.Join(canvasGroup.DOFade(1f, introDuration));
        // OnPreShowCompleted runs only after both the scale and the fade tweens finish.
        sequence.OnComplete(delegate
        {
            OnPreShowCompleted();
        });
        AudioContextExtensions.PlaySound(Contexts.sharedInstance.audio, appearSfx);
    }

    protected override void HideOutro(Action onOutroComplete = null)
    {
        // Animating until the fade ends, so a second completion request does not restart it.
        isAnimating = true;
        DOTween.Kill(GetInstanceID());
        Sequence sequence = DOTween.Sequence();
        sequence.SetId(GetInstanceID());
        base.transform.DOKill();
        canvasGroup.DOKill();
        // Join on an empty sequence starts the fade at time zero, the same as Append would.
        sequence.Join(canvasGroup.DOFade(0f, outroDuration));
        sequence.OnComplete(delegate
        {
            // The base hide, with the caller's callback, runs only once the fade has finished.
            base.HideOutro(onOutroComplete);
        });
        AudioContextExtensions.PlaySound(Contexts.sharedInstance.audio, disappearSfx);
    }

    protected override void Cleanup()
    {
        base.Cleanup();
        UnityEntitasHelper.MarkEntityDestroy(base.gameObject);
        // Clearing the data makes GetCurrSpeaker return null after cleanup.
        cachedDisplayData = null;
    }

    public GameObject GetCurrSpeaker()
    {
        // Returns null when no display data has been set.
        return (cachedDisplayData != null) ? cachedDisplayData.speakerGO : null;
    }
}

/*
 * Shows a monster detector's beacon as a ring that scales with revive progress and fades in and
 * out. Every frame, Update finds the detector entity whose beacon reference points at this
 * beacon's entity. It then eases the ring's scale toward a size set by progress, while the sphere
 * collider follows the full detection radius. FadeIn and FadeOut keep a status flag so that
 * repeated calls do not restart the DOTween fades.
 */
using DG.Tweening;
using ProjectStar;
using UnityEngine;

public class MonsterDetectionBeaconBehaviour : ReviveBeaconBehaviour
{
    public enum DisplayFadeStatus
    {
        FadedIn,
        FadedOut
    }
    public float scaleChangeSpeed = 2;

    private SpriteRenderer[] allVisuals;
    private DisplayFadeStatus displayFadeStatus = DisplayFadeStatus.FadedOut;

    public Transform scaleRoot;

    protected override void Awake()
    {
        base.Awake();
        allVisuals = GetComponentsInChildren<SpriteRenderer>();
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        // Each enable starts hidden, with the revive animation stopped.
        reviveAnimation.Stop();
        FadeOutInstant();
    }

    public override void SetInitialScale()
    {
        // The detector entity that references this beacon holds the detection info, not the
        // beacon's own entity.
        GameEntity me = Contexts.sharedInstance.game.GetEntityWithReviveBeaconReference(GetLinkedEntity());
        if (me == null || !me.hasMonsterDetectorInfo)
        {
            return;
        }

        float detectionRadius = me.monsterDetectorInfo.detectionRadius;
        SetColliderAndVisualSize(detectionRadius);
    }

    protected override void Update()
    {
        base.Update();
        UpdateMonsterDetectionScaleAnimation();
    }
    private void UpdateMonsterDetectionScaleAnimation()
    {
        GameEntity me = Contexts.sharedInstance.game.GetEntityWithReviveBeaconReference(GetLinkedEntity());
        if (me == null || !me.hasMonsterDetectorInfo)
        {
            return;
        }

        float finalDetectionRadius = me.monsterDetectorInfo.detectionRadius;
        float initialDetectionMinRadius = me.monsterDetector.value.GetDetectionBeaconMinRadius();

        float maxScale = finalDetectionRadius;
        coll.GetComponent<SphereCollider>().radius = finalDetectionRadius;

        float progress = GetLinkedEntity().reviveBeacon.currentReviveProgress;
        // Scale eases toward (1 - progress) × (max - min) and is clamped to [min, max]. With
        // radius 4, factor 0.5 (min 2), progress 0, current scale 4, speed 2 and deltaTime 0.1:
        // change = 2 - 4 = -2, so the new scale = 4 + 2 × 0.1 × -2 = 3.6.
        float changeValue = (1 - progress) * (maxScale - initialDetectionMinRadius) - scaleRoot.localScale.x;
        float newScaleValue = scaleRoot.localScale.x + scaleChangeSpeed * Time.deltaTime * changeValue;

        newScaleValue = Mathf.Clamp(newScaleValue, initialDetectionMinRadius, maxScale);

        scaleRoot.localScale = new Vector3(newScaleValue, newScaleValue, newScaleValue);
    }

    public override void OnReviveDecay()
    {
        base.OnReviveDecay();
        // Fades out once progress has decayed to zero or below.
        if (GetLinkedEntity().reviveBeacon.currentReviveProgress <= 0)
        {
            FadeOut();
        }
    }

    public void FadeOutInstant()
    {
        displayFadeStatus = DisplayFadeStatus.FadedOut;
        foreach (SpriteRenderer d in allVisuals)
        {
            // DOKill(false) stops tweens without completing them, so alpha is then set straight to
            // zero.
            d.DOKill(false);
            d.color = new Color(d.color.r, d.color.g, d.color.b, 0);
        }
    }

    public void FadeOut()
    {
        // The flag turns repeated calls into no-ops, so a running fade-out is not restarted.
        if (displayFadeStatus == DisplayFadeStatus.FadedOut)
        {
            return;
        }

        displayFadeStatus = DisplayFadeStatus.FadedOut;

        foreach (SpriteRenderer d in allVisuals)
        {
            d.DOKill(false);
            d.DOFade(0, .5f);
        }
    }

    public void FadeIn()
    {
        if (displayFadeStatus == DisplayFadeStatus.FadedIn)
        {
            return;
        }

        displayFadeStatus = DisplayFadeStatus.FadedIn;

        foreach (SpriteRenderer d in allVisuals)
        {
            d.DOKill(false);
            d.DOFade(1, .25f);
        }
    }
}

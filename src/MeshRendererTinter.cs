/*
 * Tints every renderer under this object through the base class's matProp property block, by
 * writing the TintColor and TintStrength shader properties. The class keeps a stack of tints.
 * Awake pushes white at zero strength as entry 0. ApplyTint tweens from the top entry to a new
 * tint and pushes it, RemoveTint drops a default-strength entry and fades to the new top, and
 * ResetTints collapses the stack back to entry 0. Flash, FlashHit and Pulse play short effects and
 * then reapply the top entry. ApplyTint, Flash, Pulse and PlayShipDeathTint kill tweens that
 * target this object before starting their own.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using ProjectStar;

public class MeshRendererTinter : RendererTinterBase {

    /// <summary>
    /// This is a value type, so List.Remove matches an entry only when both color and strength are
    /// equal.
    /// </summary>
    public struct TintInfo {

        public Color color;
        public float strength;

        public TintInfo(Color clr, float str) {
            color = clr;
            strength = str;
        }
    }

    [SerializeField]
    private Renderer[] renderers;

    private int colorId;
    private int tintStrengthId;

    /// <summary>
    /// Entry 0 is the base that resets return to. The last entry is the tint that effects end on.
    /// Several methods index these entries without checking, so the list must never be empty.
    /// </summary>
    private List<TintInfo> tints = new List<TintInfo>(4);

    private HitTintConfig tintConfig;

    protected override void Awake() {
        base.Awake();
        PopulateRenderers();

        // The property IDs are resolved once here instead of by name on every set.
        colorId = Shader.PropertyToID("TintColor");
        tintStrengthId = Shader.PropertyToID("TintStrength");

        tintConfig = AddressableSingletonScriptableObject<GameConfig>.Instance.hitTintColorConfig;
        ApplyBaseTint(Color.white, 0.0f);
    }

    public void SetColor(Color color) {
        foreach (Renderer rend in renderers) {
            // Reading the current block first keeps the strength already set while only the color
            // changes; SetTintStrength relies on the same step for color.
            rend.GetPropertyBlock(matProp);
            matProp.SetColor(colorId, color);
            rend.SetPropertyBlock(matProp);
        }
    }
    public void SetTintStrength(float strength) {
        foreach (Renderer rend in renderers) {
            rend.GetPropertyBlock(matProp);
            matProp.SetFloat(tintStrengthId, strength);
            rend.SetPropertyBlock(matProp);
        }
    }

    public void ApplyTintImmediate(Color color, float strength) {
        SetColor(color);
        SetTintStrength(strength);
    }

    public void ApplyTintImmediate(TintInfo tint) {
        ApplyTintImmediate(tint.color, tint.strength);
    }

    public void ApplyBaseTint(TintInfo tint) {
        ApplyTintImmediate(tint.color, tint.strength);

        tints.Add(tint);
    }

    public void ApplyBaseTint(Color color, float strength) {
        ApplyBaseTint(new TintInfo(color, strength));
    }

    public override void ResetTints(float duration) {
        // Example: with [base, red, blue], ApplyTint pushes a copy of base, giving [base, red,
        // blue, base], and RemoveRange(1, 3) then leaves [base] while the fade runs.
        ApplyTint(tints[0].color, tints[0].strength, duration, Ease.Linear);

        if (tints.Count > 1) {
            tints.RemoveRange(1, tints.Count - 1);
        }
    }

    public override void ResetTintsImmediate() {
        if (tints.Count > 1) {
            tints.RemoveRange(1, tints.Count - 1);
        }

        ApplyTintImmediate(tints[0].color, tints[0].strength);
    }

    public void ApplyTint(Color tint, float strength, float duration = 0.15f, Ease ease = Ease.Linear) {
        // The new tweens start from the top entry's values, not from whatever a killed tween last
        // wrote to the renderers.
        DOTween.Kill(this);

        float tintStr = tints[tints.Count - 1].strength;

        DOTween.To(() => tintStr,
            (x) => {
                tintStr = x;
                SetTintStrength(x);
            },
            strength,
            duration).SetEase(ease).SetTarget(this);

        Color tintColor = tints[tints.Count - 1].color;

        DOTween.To(() => tintColor,
            (x) => {
                tintColor = x;
                SetColor(x);
            },
            tint,
            duration).SetEase(ease).SetTarget(this);

        tints.Add(new TintInfo(tint, strength));
    }

    public override void ApplyTint(Color tint, float duration = 0.15f, Ease ease = Ease.Linear) {
        ApplyTint(tint, tintConfig.defaultTintStrength, duration, ease);
    }

    public override void RemoveTint(Color tint, float duration = 0.15f, Ease ease = Ease.Linear) {
        // Only an entry pushed with defaultTintStrength can match. Remove drops the first such
        // entry and does nothing if none matches.
        tints.Remove(new TintInfo(tint, tintConfig.defaultTintStrength));

        // Fades to the entry now on top; ApplyTint pushes a copy of it, which is dropped again.
        TintInfo top = tints[tints.Count - 1];
        ApplyTint(top.color, top.strength, duration, ease);
        tints.RemoveAt(tints.Count - 1);
    }

    public override void Flash(Color tint, float duration = 0.15f) {
        DOTween.Kill(this);

        // The flash color shows at full strength at once. Both tweens then head for the entry on
        // top at this moment.
        ApplyTintImmediate(tint, 1.0f);

        float tintStr = tintConfig.defaultTintStrength;

        DOTween.To(() => tintStr,
            (x) => {
                tintStr = x;
                SetTintStrength(x);
            },
            tints[tints.Count - 1].strength,
            duration).SetTarget(this);

        Color tintColor = tint;

        DOTween.To(() => tintColor,
            (x) => {
                tintColor = x;
                SetColor(x);
            },
            tints[tints.Count - 1].color,
            duration).SetTarget(this).OnComplete(() => {
                // The top entry is read again on completion, so a tint pushed during the flash is
                // the one that ends up applied.
                ApplyTintImmediate(tints[tints.Count - 1]);
            });
    }

    public override void FlashThenFadeOut(Color color, float duration = 0.15f) {
        Flash(color, duration);
    }

    Coroutine flashHitCoroutine;

    public override void FlashHit(Color color1, Color color2, int numCycles, float duration) {
        // Stopping the running coroutine keeps two color loops from interleaving. The stopped
        // coroutine never clears this field, so it is overwritten here.
        if (flashHitCoroutine != null) {
            StopCoroutine(flashHitCoroutine);
        }

        flashHitCoroutine = StartCoroutine(DoFlashHit(color1, color2, numCycles, duration));
    }

    public IEnumerator DoFlashHit(Color color1, Color color2, int numCycles, float duration) {
        // A single wait object is reused. Each cycle lasts twice the duration in scaled time, so 3
        // cycles at 0.1 s take 0.6 s. A count of zero or less goes straight to the restore.
        var wait = new WaitForSeconds(duration);
        SetTintStrength(tintConfig.defaultTintStrength);

        for (int cycle = 0; cycle < numCycles; cycle++) {
            SetColor(color1);
            yield return wait;
            SetColor(color2);
            yield return wait;
        }

        ApplyTintImmediate(tints[tints.Count - 1]);
        flashHitCoroutine = null;
    }

    public override void Pulse(Color tint, float duration = 2.0f, int pulseCount = 1) {
        // The tween runs from strength 0 up to the default strength and back per pulse. Yoyo loops
        // of pulseCount × 2 mean one pulse of 2 s takes 4 s in total.
        ApplyTintImmediate(tints[tints.Count - 1]);

        DOTween.Kill(this);

        float tintStr = 0.0f;

        DOTween.To(() => tintStr,
            (x) => {
                tintStr = x;
                SetTintStrength(x);
            },
            tintConfig.defaultTintStrength,
            duration).SetLoops(pulseCount * 2, LoopType.Yoyo).SetEase(Ease.OutQuint).SetTarget(this).OnComplete(() => {
                ApplyTintImmediate(tints[tints.Count - 1]);
            });
    }

    public void PlayShipDeathTint(Color initialFlashColor, Color fadeColor, float flashDuration, float fadeDuration, float flashStrength, float fadeStrength, Ease fadeEasing) {
        // The fade tint is pushed onto the stack, so later effects that return to the top end on
        // it.
        ApplyBaseTint(fadeColor, fadeStrength);
        ApplyTintImmediate(initialFlashColor, flashStrength);

        DOTween.Kill(this);
        var sequence = DOTween.Sequence();

        float tintStr = flashStrength;

        var tweenStr = DOTween.To(() => tintStr,
            (x) => {
                tintStr = x;
                SetTintStrength(x);
            },
            fadeStrength,
            fadeDuration).SetEase(fadeEasing);

        Color tintColor = initialFlashColor;

        var tweenClr = DOTween.To(() => tintColor,
            (x) => {
                tintColor = x;
                SetColor(x);
            },
            fadeColor,
            fadeDuration).SetEase(fadeEasing);

        // Timeline: the flash holds for flashDuration, then the strength and color tweens run side
        // by side. With 0.1 and 1.0, the fade runs from 0.1 s to 1.1 s.
        sequence.AppendInterval(flashDuration);
        sequence.Append(tweenStr);
        sequence.Insert(flashDuration, tweenClr);
        sequence.SetTarget(this);

        sequence.Play();
    }

    public void PopulateRenderers() {
        // Inactive children are included, and so are any renderers on this object itself.
        renderers = this.GetComponentsInChildren<Renderer>(true);
    }

    /// <summary>
    /// Unity calls Reset in the editor when the component is added or reset, which fills the
    /// serialized array.
    /// </summary>
    private void Reset() {
        PopulateRenderers();
    }
}

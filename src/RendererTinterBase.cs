/*
 * Abstract base for components that tint renderers with flashes, pulses and timed fades.
 * Subclasses implement each effect. The base only creates the MaterialPropertyBlock and forwards
 * the one-colour FlashHit to the two-colour version, with white first.
 */
using UnityEngine;

public abstract class RendererTinterBase : MonoBehaviour
{
    protected Color _color;
    protected MaterialPropertyBlock matProp;
    public abstract void ApplyTint(Color tint, float duration = 0.15f, DG.Tweening.Ease ease = DG.Tweening.Ease.Linear);
    public abstract void RemoveTint(Color tint, float duration = 0.15f, DG.Tweening.Ease ease = DG.Tweening.Ease.Linear);
    public abstract void Flash(Color tint, float duration = 0.15f);
    public virtual void FlashHit(Color color, int numCycles, float duration) {
        FlashHit(Color.white, color, numCycles, duration);
    }
    public abstract void FlashHit(Color color1, Color color2, int numCycles, float duration);
    public abstract void FlashThenFadeOut(Color color, float duration = 0.15f);
    public abstract void Pulse(Color tint, float duration = 2, int pulseCount = 1);
    public abstract void ResetTintsImmediate();
    public abstract void ResetTints(float duration);
    /// <summary>
    /// Subclasses that override Awake must call base.Awake, or matProp stays null.
    /// </summary>
    protected virtual void Awake() {
        matProp = new MaterialPropertyBlock();
    }
}

/*
 * Asset that defines how a combat text looks; its subclasses define how it moves. Each Play
 * overload first applies the font, size, gradient and spacing to the instance's text mesh through
 * Setup, then starts the subclass sequence and attaches the completion callback.
 */
using System;
using DG.Tweening;
using TMPro;
using UnityEngine;
using Random = UnityEngine.Random;

public abstract class CombatTextAnimation : ScriptableObject
{

    /// <summary>
    /// Offsets, variances, heights and durations are not read in this class itself; only
    /// PlaySequence implementations can use them.
    /// </summary>
    public float horizontalOffset;
    public float horizontalVariance;
    public float verticalOffset;
    public float verticalVariance;
    public float scrollHeight;
    public float fadeDuration;
    public float duration;

    public TMP_FontAsset font;
    public float fontSize;
    public TMP_ColorGradient color;

    public float characterSpacing;

    public abstract Sequence PlaySequence(CombatTextBehaviour instance);

    public void Play(CombatTextBehaviour instance, TweenCallback onComplete)
    {
        // Setup runs before PlaySequence so the sequence starts from the configured text state.
        Setup(instance);
        PlaySequence(instance).OnComplete(onComplete);
    }

    public void Play(CombatTextBehaviour instance, float fontSizeMultiplier, TweenCallback onComplete)
    {
        Setup(instance, fontSizeMultiplier);
        PlaySequence(instance).OnComplete(onComplete);
    }

    public void Play(CombatTextBehaviour instance, TMP_ColorGradient colorOverride, TweenCallback onComplete)
    {
        Setup(instance, colorOverride: colorOverride);
        PlaySequence(instance).OnComplete(onComplete);
    }

    public void Play(CombatTextBehaviour instance, float fontSizeMultiplier, TMP_ColorGradient colorOverride, TweenCallback onComplete)
    {
        Setup(instance, fontSizeMultiplier, colorOverride);
        PlaySequence(instance).OnComplete(onComplete);
    }

    void Setup(CombatTextBehaviour instance, float fontSizeMultiplier = 1f, TMP_ColorGradient colorOverride = null)
    {
        var textMesh = instance.textMesh;

        textMesh.font = font;
        textMesh.fontSize = fontSize * fontSizeMultiplier;
        // Unity object truthiness falls back to the asset's gradient when the override is null or
        // destroyed.
        textMesh.colorGradientPreset = colorOverride ? colorOverride : color;
        // Alpha is reset to fully opaque on every play.
        textMesh.alpha = 1f;
        textMesh.characterSpacing = characterSpacing;
    }

}

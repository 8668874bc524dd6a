// Stand-in for DOTween's module shortcuts on sprites, audio and materials (DOTweenModuleSprite, DOTweenModuleAudio, material shortcuts).
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTweenModuleSprite
    {
        public static TweenerCore<Color, Color, ColorOptions> DOColor(this SpriteRenderer target, Color endValue, float duration)
            => DOTween.To(() => target.color, x => target.color = x, endValue, duration).SetTarget(target);

        public static TweenerCore<Color, Color, ColorOptions> DOFade(this SpriteRenderer target, float endValue, float duration)
            => DOTween.ToAlpha(() => target.color, x => target.color = x, endValue, duration).SetTarget(target);
    }

    public static class DOTweenModuleAudio
    {
        public static TweenerCore<float, float, FloatOptions> DOFade(this AudioSource target, float endValue, float duration)
            => DOTween.To(() => target.volume, x => target.volume = x, Mathf.Clamp01(endValue), duration).SetTarget(target);
    }

    public static class ShortcutExtensionsMaterial
    {
        public static TweenerCore<Color, Color, ColorOptions> DOColor(this Material target, Color endValue, float duration)
            => DOTween.To(() => target.color, x => target.color = x, endValue, duration).SetTarget(target);

        public static TweenerCore<Color, Color, ColorOptions> DOColor(this Material target, Color endValue, string property, float duration)
            => DOTween.To(() => target.GetColor(property), x => target.SetColor(property, x), endValue, duration).SetTarget(target);

        public static TweenerCore<Color, Color, ColorOptions> DOFade(this Material target, float endValue, float duration)
            => DOTween.ToAlpha(() => target.color, x => target.color = x, endValue, duration).SetTarget(target);

        public static TweenerCore<float, float, FloatOptions> DOFloat(this Material target, float endValue, string property, float duration)
            => DOFloat(target, endValue, Shader.PropertyToID(property), duration);

        public static TweenerCore<float, float, FloatOptions> DOFloat(this Material target, float endValue, int propertyID, float duration)
            => DOTween.To(() => target.GetFloat(propertyID), x => target.SetFloat(propertyID, x), endValue, duration).SetTarget(target);

        public static TweenerCore<Vector4, Vector4, VectorOptions> DOVector(this Material target, Vector4 endValue, string property, float duration)
            => DOVector(target, endValue, Shader.PropertyToID(property), duration);

        public static TweenerCore<Vector4, Vector4, VectorOptions> DOVector(this Material target, Vector4 endValue, int propertyID, float duration)
            => DOTween.To(() => target.GetVector(propertyID), x => target.SetVector(propertyID, x), endValue, duration).SetTarget(target);
    }
}

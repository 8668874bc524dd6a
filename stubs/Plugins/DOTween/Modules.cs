// Stand-in for DOTween's module shortcuts (DOTweenModuleUI, DOTweenModuleSprite, DOTweenModuleAudio, the material and TextMeshPro shortcuts).
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class DOTweenModuleUI
    {
        public static TweenerCore<float, float, FloatOptions> DOFade(this CanvasGroup target, float endValue, float duration)
            => DOTween.To(() => target.alpha, x => target.alpha = x, endValue, duration).SetTarget(target);

        public static TweenerCore<Color, Color, ColorOptions> DOColor(this Graphic target, Color endValue, float duration)
            => DOTween.To(() => target.color, x => target.color = x, endValue, duration).SetTarget(target);

        public static TweenerCore<Color, Color, ColorOptions> DOFade(this Graphic target, float endValue, float duration)
            => DOTween.ToAlpha(() => target.color, x => target.color = x, endValue, duration).SetTarget(target);

        public static TweenerCore<float, float, FloatOptions> DOFillAmount(this Image target, float endValue, float duration)
            => DOTween.To(() => target.fillAmount, x => target.fillAmount = x, Mathf.Clamp01(endValue), duration).SetTarget(target);

        /// <summary>
        /// The snapping argument is ignored here. In DOTween it rounds the values to whole numbers.
        /// </summary>
        public static TweenerCore<Vector2, Vector2, VectorOptions> DOAnchorPos(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
            => DOTween.To(() => target.anchoredPosition, x => target.anchoredPosition = x, endValue, duration).SetTarget(target);

        /// <summary>
        /// Snapping is ignored here, unlike in DOTween.
        /// </summary>
        public static TweenerCore<float, float, FloatOptions> DOAnchorPosX(this RectTransform target, float endValue, float duration, bool snapping = false)
            => DOTween.To(() => target.anchoredPosition.x, x => { var p = target.anchoredPosition; p.x = x; target.anchoredPosition = p; }, endValue, duration).SetTarget(target);

        /// <summary>
        /// Snapping is ignored here, unlike in DOTween.
        /// </summary>
        public static TweenerCore<float, float, FloatOptions> DOAnchorPosY(this RectTransform target, float endValue, float duration, bool snapping = false)
            => DOTween.To(() => target.anchoredPosition.y, y => { var p = target.anchoredPosition; p.y = y; target.anchoredPosition = p; }, endValue, duration).SetTarget(target);

        /// <summary>
        /// Snapping is ignored here, unlike in DOTween.
        /// </summary>
        public static TweenerCore<Vector2, Vector2, VectorOptions> DOSizeDelta(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
            => DOTween.To(() => target.sizeDelta, x => target.sizeDelta = x, endValue, duration).SetTarget(target);

        public static Tweener DOShakeAnchorPos(this RectTransform target, float duration, float strength = 100, int vibrato = 10, float randomness = 90, bool snapping = false, bool fadeOut = true, ShakeRandomnessMode randomnessMode = ShakeRandomnessMode.Full)
            => DOShakeAnchorPos(target, duration, new Vector2(strength, strength), vibrato, randomness, snapping, fadeOut, randomnessMode);

        /// <summary>
        /// Snapping and randomnessMode are ignored here, while DOTween applies both to the shake.
        /// </summary>
        public static Tweener DOShakeAnchorPos(this RectTransform target, float duration, Vector2 strength, int vibrato = 10, float randomness = 90, bool snapping = false, bool fadeOut = true, ShakeRandomnessMode randomnessMode = ShakeRandomnessMode.Full)
        {
            var path = ShortcutExtensions.ShakePath(duration, new Vector3(strength.x, strength.y, 0), vibrato, randomness, fadeOut);
            return new OffsetTweener(() => target.anchoredPosition, x => target.anchoredPosition = x, duration, (start, p) => start + path(p)).SetTarget(target);
        }
    }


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
        public static TweenerCore<Color, Color, ColorOptions> DOColor(this Camera target, Color endValue, float duration)
            => DOTween.To(() => target.backgroundColor, x => target.backgroundColor = x, endValue, duration).SetTarget(target);

        public static TweenerCore<Color, Color, ColorOptions> DOColor(this Material target, Color endValue, float duration)
            => DOTween.To(() => target.color, x => target.color = x, endValue, duration).SetTarget(target);

        /// <summary>
        /// There is no HasProperty check here, whereas DOTween returns null when the material lacks
        /// the property.
        /// </summary>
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

    public static class ShortcutExtensionsTMPText
    {
        public static TweenerCore<float, float, FloatOptions> DOFontSize(this TMP_Text target, float endValue, float duration)
            => DOTween.To(() => target.fontSize, x => target.fontSize = x, endValue, duration).SetTarget(target);

        public static TweenerCore<int, int, NoOptions> DOMaxVisibleCharacters(this TMP_Text target, int endValue, float duration)
            => DOTween.To(() => target.maxVisibleCharacters, x => target.maxVisibleCharacters = x, endValue, duration).SetTarget(target);
    }
}

/*
 * Serializable UI tuning: the hold-to-fill button curve and speeds, disabled and enabled button
 * colors, press-and-hold scroll delay and rate, and hand icon move duration, buffer and ease. It
 * also holds the delays before a held fill starts and after it completes.
 */
using System;
using DG.Tweening;
using UnityEngine;

namespace ProjectStar
{
    [Serializable]
    public class UIConfig
    {
        [Tooltip("Determines the acceleration of the button held down contribution factor")]
        public AnimationCurve UIButtonHoldFillModifierCurve;

        [Tooltip("Disabled UI button color, currently only using alpha")]
        public Color disabledUIButtonColor;
        [Tooltip("Enabled UI button color, currently only using alpha")]
        public Color enabledUIButtonColor;

        [Tooltip("Delay before scroll hold input kicks in")]
        public float PressHoldScrollDelay = 1.0f;

        /// <summary>
        /// With the default speed of 1 and delay of 1, holding starts scrolling after one second
        /// and then issues one command per second. A speed of 4 would issue one every 0.25 s.
        /// </summary>
        [Tooltip("Speed of UI scroll hold, number of times command is issued per second")]
        public float PressHoldScrollSpeed = 1.0f;

        public float UIHandIconMoveDuration = 0.2f;

        [Tooltip("Smaller values means hand icon is more sensitive")]
        [Range(0, 1)]
        public float UIHandIconMoveCompletionBuffer = 0.2f;

        public Ease UIHandIconMoveTweenMethod = Ease.OutQuad;
        
        [Tooltip("speed modifier that is multiplied by the sample from the UIButtonHoldFillModifierCurve, higher value means faster contribution")]
        [Range(.01f, 20.0f)]
        public float UIButtonHoldFillContributionSpeedModifier = 0.5f;

        [Tooltip("how fast is the modifier curve sampled, higher values means sampled slower")]
        [Range(1f, 20.0f)]
        public float UIButtonHoldFillModifierCurveSampleInvSpeed = 1f;

        [Tooltip("after a button is held down filled completely, have a small delay before restarting")]
        public float UIButtonHoldTickPostCompleteDelay = .5f;

        [Tooltip("delay before pressed hold is detected for UI Button fill")]
        public float UIButtonPressedStartDelay = 0.05f;
    }
}

/*
 * Serializable chest settings: camera look-at and return tween timings and eases with an FOV
 * multiplier, chest scale, item popup offset, duration, ease and UI delay, and the interaction
 * condition asset used for chests.
 */
using System;
using DG.Tweening;
using UnityEngine;

namespace ProjectStar
{
    [Serializable]
    public class ChestConfig
    {
        [Header("[ Camera Config ]")]
        public float fovMultiplier;
        public float LookAtDuration;
        public Ease lookAtTweenEase;
        public float ReturnDuration;
        public Ease ReturnTweenEase;
        [Header("[ Chest Settings ]")]
        public Vector3 normalScale;

        [Header("[Item popup settings]")]
        public float yOffset;
        public float popupDuration;
        public Ease popupEase;
        public float delayBeforeUI;
        public BaseInteractionCondition interactionCondition;
        
        [Header("LEGACY TO BE REMOVED - look at SkinInfoData scriptable object")]
        public ChestSkinData tropicalChest;

    }
}

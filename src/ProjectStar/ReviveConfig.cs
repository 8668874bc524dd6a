/*
 * Serializable revive beacon settings: polling rate, tick interval, and per-tick revive amounts
 * for players and ships. It also holds trigger radii, decay delay, interval and per-tick amounts,
 * revived and auto-revive health fractions, tick tint, and UI offset. Two protected virtual flags
 * let subclasses such as MonsterDetectionConfig change how the config reports itself.
 */
using System;
using UnityEngine;

namespace ProjectStar
{
    [Serializable]
    public class ReviveConfig
    {
        /// <summary>
        /// Both flags are protected, so only this class and its subclasses can read them.
        /// </summary>
        protected virtual bool canShowReviveAmountPerTick()
        {
            return true;
        }

        protected virtual bool IsMonsterDetectionConfig()
        {
            return false;
        }

        [Header("[ Revive Config ]")]
        [Tooltip("The polling interval used in checking for valid players in the revive beacon, in seconds")]
        public float reviveAreaPollingRate;

        [Tooltip("The revival tick interval, in seconds.")]
        public float reviveTickInterval;

        /// <summary>
        /// Range keeps this and the other per-tick amounts between 0 and 1 in the inspector.
        /// </summary>
        [Range(0, 1)]
        public float reviveAmountPerTick;

        [Range(0, 1)]
        public float shipReviveAmountPerTick;

        [Tooltip("How big is the trigger radius of the player revive beacon")]
        public float playerReviveTriggerDetectionRadius = 1.0f;

        [Tooltip("How big is the trigger radius of the ship revive beacon")]
        public float shipReviveTriggerDetectionRadius = 1.0f;

        [Tooltip("The delay before the revive amount will start decaying, after there is no valid player in the revive beacon.")]
        public float reviveDecayDelay;

        public float reviveDecayInterval;


        [Range(0, 1)]
        public float reviveDecayAmountPerTick;

        [Range(0, 1)]
        public float shipReviveDecayAmountPerTick;


        /// <summary>
        /// reviveHealthAmount and autoReviveHealthAmount are also limited to 0 to 1, and the auto
        /// amount defaults to 0.2.
        /// </summary>
        [Range(0, 1)]
        public float reviveHealthAmount;

        [Tooltip("This heal amt is usually less than reviveHealthAmount, its used for cases like cutscene revive and scene change revive")]
        [Range(0, 1)]
        public float autoReviveHealthAmount = 0.2f;

        public Color tickTintColour = Color.white;
        public float tickTintPulseDuration = 2.0f;

        public float playerReviveBarUIAttachOffset = 1.0f;
    }
}

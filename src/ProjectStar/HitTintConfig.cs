using System;
using DG.Tweening;
using UnityEngine;

namespace ProjectStar
{
    /// <summary>
    /// Hit flash settings, with separate durations for players, enemies, ships and enemy death.
    /// </summary>
    [Serializable]
    public class HitTintConfig
    {
        public TintType tintType;
        public TintType hitShieldTintType;
        public float tintDurationPlayer;
        public float tintDurationEnemy;
        public float tintDurationShip;
        public float tintDurationEnemyDeath = 0.5f;
        public Color enemyShipHitTintColor;

        /// <summary>
        /// Written to materials that expose a Tint Strength parameter; materials without it ignore
        /// this value.
        /// </summary>
        [Tooltip("The strength value to be set for tints with the \"Tint Strength\" material parameter.")]
        public float defaultTintStrength;

        /// <summary>
        /// A destroyed enemy ship gets two tint phases, a flash and then a fade, each with its own
        /// colour, strength and duration.
        /// </summary>
        public Color enemyShipDestroyedFlashTintColor;
        public Color enemyShipDestroyedFadeTintColor;
        public float enemyShipDestroyedFlashTintStrength;
        public float enemyShipDestroyedFadeTintStrength;

        public float enemyShipDestroyedFlashDuration;
        public float enemyShipDestroyedFadeDuration;
        public Ease enemyShipDestroyedFadeEase;
    }
}

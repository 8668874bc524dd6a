/*
 * Serializable loot drop settings: two-bounce drop tween timing and shape, magnet move and turn
 * speeds with curves, and level multipliers for chest, enemy and collectible drops. It also holds
 * loot lifetimes, plus expiry flicker and culling values grouped under an Obsolete header.
 */
using System;
using DG.Tweening;
using UnityEngine;

namespace ProjectStar
{
    [Serializable]
    public class LootDropConfig
    {
        [Header("[ Tween Config ]")]
        public float baseTweenDurationMin;
        public float baseTweenDurationMax;

        public Ease dropTweenEase;

        [Tooltip("How \"far\" the first bounce will go, relative to the full offset distance (1.0).")]
        [Range(0, 1)]
        public float tweenFirstBounceOffset;

        public float tweenFirstBounceHeight;
        public float tweenSecondBounceHeight;

        [Range(0, 1)]
        [Tooltip("The percentage of the duration used for the first bounce, vs the second bounce.")]
        public float tweenFirstBounceDurationWeight;

        [Header("[ Magnet Config ]")]
        
        public float magnetMoveSpeed;

        public AnimationCurve magnetMoveSpeedCurve;

        public float magnetTurnSpeed;

        public AnimationCurve magnetTurnSpeedCurve;

        public AnimationCurve lootLifetimeExpireDecayCurve;
        
        [Header("[Loot Level multiplier]")]
        public float ItemDropFromChestMultiplier;
        
        public float ItemDropFromEnemyMultiplier;

        public float CollectibleDropMultiplier;

        [Header("[ Loot lifetime ]")]

        public float lootCollectibleLifetime = 15f;

        public float lootChestsLifetime = 15f;

        [Header("Obsolete")]

        [Tooltip("param of the total life time (NOT absolute duration")]
        public float lootLifetimeExpireWarningThreshold = .50f;

        [Tooltip("the initial flicker interval, note that this will decay (or speed up) based on the lootLifetimeExpireDecayCurve")]
        public float lootLifetimeExpireFlickerInitialInterval = .08f;

        public float lootLifetimeExpireFlickerFinalInterval = .08f;

        [Tooltip("Delay between a single flicker On to Off duration")]
        public float lootLifetimeExpireFlickerVisualInterval = .13f;

        [Tooltip("circle around cam pos to cull away expired loot")]
        public float lootLifeTimeCameraCullingRadius = 20f;
    }
}

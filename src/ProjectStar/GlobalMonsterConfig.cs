/*
 * Serializable monster-wide settings: movement and aggro, default effects, boss death slow motion,
 * fade and camera move, and spawn grid sizes with separate Switch values. It also holds view
 * distance, per-stat growth wrappers, a co-op health multiplier, and the level gap at which skull
 * health is shown.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

namespace ProjectStar {

    [Serializable]
    public class GlobalMonsterConfig {

        //movement
        public float acceleration;
        public float deceleration;
        public float AggroDetectionRadius;
        public bool DeaggroByOutOfSight;
        public float OutOfSightDuration;
        public Ease jumperEaseType;

        public List<EffectConfigBase> defaultEffects;

        public FadeOutAndIn bossDeathFade;

        /// <summary>
        /// Range keeps the slow motion speed between 0 and 1 in the inspector; the default is 0.5.
        /// </summary>
        [Range(0.0f, 1.0f)]
        public float slowmoSpeed = 0.5f;
        public float revertNormalDuration = 1f;
        public Ease revertNormalEase = Ease.InOutQuad;

        public float delayBeforeFade = 0.7f;
        public float fadeDuration = 0.7f;

        public float fovMultiplier;
        public float zOffSet = 11f;
        public float cameraMoveDuration = 1f;
        public Ease easeType = Ease.InOutQuad;

        /// <summary>
        /// Hidden fields here and below are serialized but not shown in the inspector, so their
        /// values come from code or stored data rather than direct editing.
        /// </summary>
        [HideInInspector]
        public Vector2 bossHpPosition;

        public float spacingBetweenHealth;
        public float viewDistance = 45f;
        public bool useSwitchSettings;
        public float gridSize;
        public float actualGridSides;
        public float actualGridback;
        public float actualGridDepth;

        /// <summary>
        /// gridSides, gridBack and gridDepth sit beside the editable actual and Switch grid values.
        /// </summary>
        [HideInInspector]
        public float gridSides;

        [HideInInspector]
        public float gridBack;

        [HideInInspector]
        public float gridDepth;

        public float SwitchGridDepth;
        public float SwitchGridSides;

        [HideInInspector]
        public float runtimeViewDistance; 

        public bool activateAllSpawners;

        public EnemyStatGrowthWrapper hpGrowth;

        public EnemyStatGrowthWrapper strGrowth;

        public EnemyStatGrowthWrapper magicGrowth;

        public EnemyStatGrowthWrapper defGrowth;

        public float CoOpHealthMultiplier;

        public int enemyLevelGapToDisplaySkullHealth = 10;
    }
}

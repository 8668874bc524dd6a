/*
 * Serializable skill tuning: medium and low health thresholds with matching max damage values, a
 * no-health max damage for berserk, and the buff used for cheat death.
 */
using System;
using UnityEngine;

namespace ProjectStar
{
    [Serializable]
    public class CombatSkillParamConfig
    {
        [Serializable]
        public class BerserkThresholds {
            public float mediumHealthThreshold;

            public float lowHealthThreshold;

            public float mediumThresholdMaxDamage;

            public float lowThresholdMaxDamage;

            public float noHealthMaxDamage;
        }

        public CombatSkillParamConfig.BerserkThresholds berserkThresholds;

        public BuffConfig cheatDeathBuff;
    }
}

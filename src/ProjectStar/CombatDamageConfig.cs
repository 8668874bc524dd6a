/*
 * Serializable damage tuning: min and max damage caps, a global multiplier, two formula
 * parameters, and a burn amplifier that defaults to 1.25.
 */
using System;
using UnityEngine;

namespace ProjectStar {
    [Serializable]
    public class CombatDamageConfig {

        public int minDamageCap;
        public int maxDamageCap;
        public float globalDamageMultiplier;
        public float multiplicativeParam;
        public float subtractiveParam;
        public float burnDamageAmplifyMultiplier = 1.25f;

    }

}

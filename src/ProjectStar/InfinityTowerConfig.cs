/*
 * Serializable infinity tower settings: spawn VFX, exp and gold multipliers, base enemy level,
 * per-wave level increment, the wave count that changes that increment, and the wave spawn delay.
 */
using System;
using UnityEngine;

namespace ProjectStar
{
    [Serializable]
    public class InfinityTowerConfig
    {
        public GameObject enemySpawnVfx;

        public float collectedExpMultiplier;
        public float collectedGoldMultiplier;
        public int baseEnemyLevel = 1;

        public int levelIncrementPerWave = 1;

        public int increaseIncrementPerXWaves = 10;

        public float enemyWaveSpawnDelaySeconds = 2.0f;
    }
}

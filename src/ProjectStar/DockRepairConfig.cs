/*
 * Dock repair settings: the heal factor per tick, default 0.5, and the interval between ticks,
 * default 0.2.
 */
using System;
using UnityEngine;

namespace ProjectStar
{
    [Serializable]
    public class DockRepairConfig
    {
        [Tooltip("each tick how much percentage of the ship's health does it recover")]
        public float repairTickHealFactor = 0.5f;
        public float repairTickInterval = 0.2f;
    }
}

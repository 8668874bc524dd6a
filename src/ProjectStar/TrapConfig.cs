/*
 * Holds one trap animation random buffer value, 0.2 by default.
 */
using System;
using UnityEngine;

namespace ProjectStar
{
    [Serializable]
    public class TrapConfig
    {
        public float trapAnimRandonBuffer = .2f;
    }
}

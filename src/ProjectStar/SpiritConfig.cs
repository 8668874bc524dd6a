/*
 * Serializable spirit companion settings: prefab, animator controller, follow distances from
 * player and ship, and agent acceleration, radius and stopping distance.
 */
using System;
using UnityEngine;

namespace ProjectStar
{
    [Serializable]
    public class SpiritConfig
    {
        public GameObject spiritPrefab;

        public RuntimeAnimatorController spiritAnimator;
        
        public float FollowDistanceFromPlayer = 1.0f;
        public float FollowDistanceFromShip = 2.0f;

        public float acceleration = 20.0f;
        public float agentRadius = 0.5f;
        public float agentStoppingDistance = 0.25f;
    }
}

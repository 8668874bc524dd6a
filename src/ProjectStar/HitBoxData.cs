/*
 * Serializable hitbox shape holding the type, offset, size, radius and angle, with a height that
 * is stored only for box hitboxes.
 */
using System;
using UnityEngine;
using UnityEngine.Serialization;

namespace ProjectStar
{
    [Serializable]
    public struct HitBoxData
    {
        public HitboxType hitboxType;
        public float offset;
        public float length;
        public float width;
        public float radius;

        [FormerlySerializedAs("height"), SerializeField]
        private float _height;
        /// <summary>
        /// Non-box hitboxes always report a height of 0.5 whatever _height holds.
        /// FormerlySerializedAs keeps data saved under the old field name.
        /// </summary>
        public float height => hitboxType == HitboxType.BOX ? _height : 0.5f;

        public float angle;

        private void OnHitboxTypeChanged()
        {
            if (hitboxType == HitboxType.RADIAL)
            {
                angle = 360.0f; // 360 radial lmao.
                
                if(radius == 0.0f) {
                    radius = 1.0f;
                }
            }
        }
    }
}

/*
 * Asset that wraps one HitBoxData, with a static query that runs the physics overlap matching the
 * hitbox type and fills the given collider buffer.
 */
using System;
using UnityEngine;

namespace ProjectStar
{
    [Serializable]
    public class HitboxConfig : ScriptableObject
    {
        public HitBoxData data;

        public static int PerformHitboxQuery(HitBoxData hitbox, Vector3 position, Vector3 direction,
            Collider[] results, int layerMask,
            QueryTriggerInteraction queryTriggerInteraction, float scale = 1.0f)
        {
            // Length, width, radius and offset are scaled, but height and angle are not. Example:
            // length 2 with scale 1.5 gives a query length of 3.
            var length = hitbox.length * scale;
            var width = hitbox.width * scale;
            var radius = hitbox.radius * scale;
            var offset = hitbox.offset * scale;

            switch (hitbox.hitboxType)
            {
                case HitboxType.BOX:
                    return PhysicsUtility.PerformBoxQuery(position, direction, length, width,
                        hitbox.height, offset, results,
                        layerMask,
                        queryTriggerInteraction);
                case HitboxType.RADIAL:
                    // The circle is centred offset units along direction from position. Direction
                    // is not normalised here, so a longer vector moves the centre further.
                    return PhysicsUtility.PerformCircleQuery(position + direction * offset, radius,
                        hitbox.height,
                        results,
                        layerMask,
                        queryTriggerInteraction);
                case HitboxType.SECTOR:
                    return PhysicsUtility.PerformSectorQuery(position, direction, radius, hitbox.angle, hitbox.height,
                        results,
                        layerMask,
                        queryTriggerInteraction);
                default:
                    // Any other hitbox type returns -1 in place of a hit count.
                    return -1;
            }
        }
    }
}

/*
 * Runs overlap queries against Unity physics, along with simple geometric tests, for combat
 * shapes. The circle and sector queries gather candidates into the shared static TemporaryResults
 * buffer, then copy or filter them into the caller's array and return the count, while the box
 * query writes straight into the caller's array. Circle and box queries draw their shape for one
 * second when debugHitboxes is set in DebugConfig. The SphereCollider extensions turn local center
 * and radius into world values.
 */
using UnityEngine;
using Gardaro;

namespace ProjectStar
{
	public static class PhysicsUtility
    {
        /// <summary>
        /// Overlap calls put at most 16 colliders here and drop the rest; the contents hold only
        /// until the next circle or sector query.
        /// </summary>
        public static Collider[] TemporaryResults = new Collider[16];

        public static int PerformCircleQuery(Vector3 center, float radius, float height, Collider[] results, int layerMask, QueryTriggerInteraction queryTriggerInteraction)
        {
            // The capsule runs vertically through center: height 2 at y 0 gives ends at y -1 and
            // 1, and the rounded caps reach a further radius above and below.
            int hits = Physics.OverlapCapsuleNonAlloc(center + new Vector3(0.0f, -height * 0.5f, 0.0f),
                                          center + new Vector3(0.0f, height * 0.5f, 0.0f),
                                          radius, TemporaryResults, layerMask, queryTriggerInteraction);

            if (AddressableSingletonScriptableObject<DebugConfig>.Instance.debugHitboxes)
                SingletonMonoBehaviour<ShapeDrawer>.Instance.DrawSphereWithDuration(center, radius, 1.0f);


            // Copies every hit in order, so results must have room for up to 16 entries.
            int catchCounter = 0;
            for (int nn = 0; nn < hits; ++nn)
            {
                results[catchCounter] = TemporaryResults[nn];
                catchCounter++;
            }
            return catchCounter;
        }

        /// <summary>
        /// Gathers colliders within distance in a vertical capsule, then keeps those whose nearest
        /// point lies within half the angle either side of direction around world up, so an angle
        /// of 90 keeps 45 degrees each way.
        /// </summary>
        public static int PerformSectorQuery    (Vector3 center, Vector3 direction, float distance, float angle, float height,
                                                           Collider[] results, int layerMask, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            int hits = Physics.OverlapCapsuleNonAlloc(center + new Vector3(0.0f, -height * 0.5f, 0.0f),
                                          center + new Vector3(0.0f, height * 0.5f, 0.0f),
                                          distance, TemporaryResults, layerMask, queryTriggerInteraction);

            int catchCounter = 0;
            for (int nn = 0; nn < hits; ++nn)
            {
                var tempCol = TemporaryResults[nn];
                // The collider's position is projected onto the direction line, and the nearest
                // point on the collider to that projected point is the one whose angle is
                // measured.
                var project = Vector3.Project(TemporaryResults[nn].transform.position - center, direction);
                var closestPointOnSelf = tempCol.ClosestPoint(center + project) - center;
                // Holds an absolute angle in degrees from 0 to 180, not a dot product.
                var dot = Mathf.Abs(Vector3.SignedAngle(direction, closestPointOnSelf, Vector3.up));
                if (dot <= angle * 0.5f)
                {
                    results[catchCounter] = TemporaryResults[nn];
                    catchCounter++;
                }
            }
            return catchCounter;
        }

        public static int PerformBoxQuery(Vector3 center, Vector3 direction, float length, float width, float height, float offset,
                                          Collider[] results, int layerMask, QueryTriggerInteraction queryTriggerInteraction)
        {
            var position = center + direction * offset;
            var halfExtents = new Vector3(length * 0.5f, height * 0.5f, width * 0.5f);
            // Yaw turns the box's local X axis onto direction: direction +Z gives a signed angle
            // of -90, so length runs along Z and width along X.
            var angle = Vector3.SignedAngle(new Vector3(1.0f, 0.0f, 0.0f), direction, Vector3.up);
            var rotation = Quaternion.Euler(0.0f, angle, 0.0f);
            var hits = Physics.OverlapBoxNonAlloc(position, halfExtents, results, rotation, layerMask, queryTriggerInteraction);


            if (AddressableSingletonScriptableObject<DebugConfig>.Instance.debugHitboxes)
                SingletonMonoBehaviour<ShapeDrawer>.Instance.DrawBoxWithDuration(position, halfExtents, rotation, 1.0f);

            return hits;
        }

        public static bool SphereVsSphere(SphereCollider colliderA, SphereCollider colliderB)
        {
            var ca = colliderA.transform.position;
            var cb = colliderB.transform.position;
            var ra = colliderA.radius;
            var rb = colliderB.radius;

            // Comparing squared distance against the squared radius sum avoids a square root:
            // radii 1 and 2 with centers 3 apart give 9 <= 9, so touching counts. Raw radius and
            // transform position are used, without collider center or scale.
            var center_distance = (ca - cb).sqrMagnitude;
            var radii_ratio = (ra + rb) * (ra + rb);

            return center_distance <= radii_ratio;
        }

        public static bool PtInCircleXZ(Vector3 testPos, Vector3 circleCenter, float radius)
        {
            // Y is dropped, so height never matters, and a point exactly on the edge counts as
            // inside.
            var pos = new Vector2(testPos.x, testPos.z);
            var center = new Vector2(circleCenter.x, circleCenter.z);
            return (pos - center).sqrMagnitude <= (radius * radius);
        }

        public static Vector3 GetGlobalCenter(this SphereCollider collider)
        {
            return collider.transform.TransformPoint(collider.center);
        }

        public static float GetGlobalRadius(this SphereCollider collider)
        {
            return collider.radius * MathUtility.Max(collider.transform.lossyScale);
        }

        public static void InitStaticFields()
        {

        }
    }
}

// Stand-in for the Unity engine: colliders, rigidbodies, physics queries and trigger/collision messages from plain geometry
// (world boxes; nothing is simulated), and culling groups reporting against the camera and a reference point.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum QueryTriggerInteraction { UseGlobal, Ignore, Collide }
    public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }
    public enum RigidbodyInterpolation { None, Interpolate, Extrapolate }
    public enum CollisionDetectionMode { Discrete, Continuous, ContinuousDynamic, ContinuousSpeculative }
    [Flags] public enum RigidbodyConstraints { None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64, FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126 }
    [Flags] public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

    public class Collider : Component
    {
        [SerializeField] bool m_Enabled = true;
        [SerializeField] bool m_IsTrigger;
        public Collider() { Physics.Track(this); }
        public bool enabled { get => m_Enabled; set => m_Enabled = value; }
        public bool isTrigger { get => m_IsTrigger; set => m_IsTrigger = value; }
        public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();
        /// <summary>The world box around the shape (a point where it has none).</summary>
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
        internal virtual bool HasShape => true;
        // Enabled, in the loaded scenes (a prefab asset's colliders are not) and active.
        internal bool Live => !m_Destroyed && m_Enabled && gameObject != null && HasShape && gameObject.activeInHierarchy
            && Physics.InScene(this);
        /// <summary>
        /// Both closest-point calls use the world box, so a sphere or capsule gives a point on its
        /// box corner. Unity's ClosestPoint follows the collider's actual shape.
        /// </summary>
        public Vector3 ClosestPoint(Vector3 position) => bounds.ClosestPoint(position);
        public Vector3 ClosestPointOnBounds(Vector3 position) => bounds.ClosestPoint(position);
        /// <summary>
        /// The ray is tested against the world box, not the shape. Unity's Collider.Raycast hits
        /// the actual sphere, capsule or mesh surface.
        /// </summary>
        public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) => Physics.Cast(this, ray.origin, ray.direction, 0f, maxDistance, false, out hitInfo);
        // The world box of a local box (center, size) under the transform's scale and rotation.
        internal Bounds WorldBox(Vector3 center, Vector3 size)
        {
            var t = transform; var s = t.lossyScale; var r = t.rotation;
            var h = new Vector3(Mathf.Abs(size.x * s.x), Mathf.Abs(size.y * s.y), Mathf.Abs(size.z * s.z)) * 0.5f;
            Vector3 a = r * new Vector3(h.x, 0f, 0f), b = r * new Vector3(0f, h.y, 0f), c = r * new Vector3(0f, 0f, h.z);
            var e = new Vector3(Mathf.Abs(a.x) + Mathf.Abs(b.x) + Mathf.Abs(c.x), Mathf.Abs(a.y) + Mathf.Abs(b.y) + Mathf.Abs(c.y), Mathf.Abs(a.z) + Mathf.Abs(b.z) + Mathf.Abs(c.z));
            return new Bounds(t.TransformPoint(center), e * 2f);
        }
        internal Bounds CapsuleBox(Vector3 center, float radius, float height, int direction)
        {
            var size = Vector3.one * (2f * radius);
            size[direction] = Mathf.Max(height, 2f * radius);
            return WorldBox(center, size);
        }
    }
    public class SphereCollider : Collider
    {
        [SerializeField] Vector3 m_Center;
        [SerializeField] float m_Radius = 0.5f;
        public Vector3 center { get => m_Center; set => m_Center = value; }
        public float radius { get => m_Radius; set => m_Radius = value; }
        public override Bounds bounds { get { var s = transform.lossyScale; float r = radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z))); return new Bounds(transform.TransformPoint(center), Vector3.one * (2f * r)); } }
    }
    public class BoxCollider : Collider
    {
        [SerializeField] Vector3 m_Center;
        [SerializeField] Vector3 m_Size = Vector3.one;
        public Vector3 center { get => m_Center; set => m_Center = value; }
        public Vector3 size { get => m_Size; set => m_Size = value; }
        public override Bounds bounds => WorldBox(center, size);
    }
    public class CapsuleCollider : Collider
    {
        [SerializeField] Vector3 m_Center;
        [SerializeField] float m_Radius = 0.5f, m_Height = 2f;
        [SerializeField] int m_Direction = 1;
        public Vector3 center { get => m_Center; set => m_Center = value; }
        public float radius { get => m_Radius; set => m_Radius = value; }
        public float height { get => m_Height; set => m_Height = value; }
        public int direction { get => m_Direction; set => m_Direction = value; }
        public override Bounds bounds => CapsuleBox(center, radius, height, direction);
    }
    public class MeshCollider : Collider
    {
        public Mesh sharedMesh { get; set; }
        public bool convex { get; set; }
        internal override bool HasShape => sharedMesh != null;
        public override Bounds bounds => sharedMesh != null ? WorldBox(sharedMesh.bounds.center, sharedMesh.bounds.size) : base.bounds;
    }

    public class CharacterController : Collider
    {
        [SerializeField] float m_Radius = 0.5f, m_Height = 2f;
        [SerializeField] Vector3 m_Center;
        public float radius { get => m_Radius; set => m_Radius = value; }
        public float height { get => m_Height; set => m_Height = value; }
        public Vector3 center { get => m_Center; set => m_Center = value; }
        public override Bounds bounds => CapsuleBox(center, radius, height, 1);
        public float slopeLimit { get; set; } = 45f;
        public float stepOffset { get; set; } = 0.3f;
        public float skinWidth { get; set; } = 0.08f;
        public float minMoveDistance { get; set; }
        public bool detectCollisions { get; set; } = true;
        public bool enableOverlapRecovery { get; set; } = true;
        public Vector3 velocity { get; private set; }
        public bool isGrounded { get; private set; }
        public CollisionFlags collisionFlags { get; private set; }
        // Nothing blocks: the transform moves by the whole motion.
        public CollisionFlags Move(Vector3 motion)
        {
            if (motion.sqrMagnitude < minMoveDistance * minMoveDistance) return CollisionFlags.None;
            transform.position += motion;
            velocity = Time.deltaTime > 0f ? motion / Time.deltaTime : Vector3.zero;
            collisionFlags = CollisionFlags.None; isGrounded = false;
            return collisionFlags;
        }
        public bool SimpleMove(Vector3 speed) { Move(speed * Time.deltaTime); return isGrounded; }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
        public float mass { get; set; } = 1f;
        public float drag { get; set; }
        public float angularDrag { get; set; } = 0.05f;
        public bool useGravity { get; set; } = true;
        [SerializeField] bool m_IsKinematic;
        public bool isKinematic { get => m_IsKinematic; set => m_IsKinematic = value; }
        public bool freezeRotation { get => (constraints & RigidbodyConstraints.FreezeRotation) == RigidbodyConstraints.FreezeRotation; set => constraints = value ? constraints | RigidbodyConstraints.FreezeRotation : constraints & ~RigidbodyConstraints.FreezeRotation; }
        public bool detectCollisions { get; set; } = true;
        public RigidbodyConstraints constraints { get; set; }
        public RigidbodyInterpolation interpolation { get; set; }
        public CollisionDetectionMode collisionDetectionMode { get; set; }
        public Vector3 position { get => transform.position; set => transform.position = value; }
        public Quaternion rotation { get => transform.rotation; set => transform.rotation = value; }
        /// <summary>
        /// The transform jumps at once. Unity moves the body at the next physics step.
        /// </summary>
        public void MovePosition(Vector3 p) => transform.position = p;
        public void MoveRotation(Quaternion r) => transform.rotation = r;
        /// <summary>
        /// A kinematic body's velocity changes here too. In Unity forces have no effect on a
        /// kinematic rigidbody.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            switch (mode)
            {
                case ForceMode.Impulse: velocity += force / mass; break;
                case ForceMode.VelocityChange: velocity += force; break;
                case ForceMode.Acceleration: velocity += force * Time.fixedDeltaTime; break;
                default: velocity += force / mass * Time.fixedDeltaTime; break;
            }
        }
        public void Sleep() { velocity = angularVelocity = Vector3.zero; }
        public void WakeUp() { }
    }

    public sealed class Cloth : Component
    {
        public Vector3 externalAcceleration { get; set; }
        public Vector3 randomAcceleration { get; set; }
        public bool enabled { get; set; } = true;
    }

    public struct RaycastHit
    {
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public Collider collider { get; set; }
        public Transform transform => collider != null ? collider.transform : null;
        public Rigidbody rigidbody => collider != null ? collider.attachedRigidbody : null;
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
        public GameObject gameObject => collider?.gameObject;
        public Transform transform => collider?.transform;
        public Rigidbody rigidbody => collider?.attachedRigidbody;
        public Vector3 relativeVelocity { get; internal set; }
        /// <summary>
        /// No contact points are ever given. In Unity a colliding pair reports at least one.
        /// </summary>
        public int contactCount => 0;
    }
    public class ControllerColliderHit
    {
        public CharacterController controller { get; internal set; }
        public Collider collider { get; internal set; }
        public GameObject gameObject => collider?.gameObject;
        public Transform transform => collider?.transform;
        public Vector3 point { get; internal set; }
        public Vector3 normal { get; internal set; }
        public Vector3 moveDirection { get; internal set; }
        public float moveLength { get; internal set; }
    }

    /// <summary>
    /// Plain geometry, no dynamics: a query finds the live colliders whose world box meets its shape; each fixed step,
    /// pairs whose boxes meet get their trigger (one is a trigger and one moves: a rigidbody or a character controller)
    /// or collision (neither is a trigger, one has a non-kinematic rigidbody) messages, Enter, Stay and Exit, on both sides.
    /// </summary>
    public static class Physics
    {
        const int All = -1;
        public const int DefaultRaycastLayers = -5, AllLayers = -1, IgnoreRaycastLayer = 4;
        static readonly HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>();
        static readonly HashSet<(int, int)> ignoredLayers = new HashSet<(int, int)>();
        static readonly List<Collider> colliders = new List<Collider>();
        static readonly Dictionary<Collider, bool> inScene = new Dictionary<Collider, bool>(ReferenceEqualityComparer.Instance);
        // The pairs meeting at the last fixed step, by their instance ids: the two colliders and whether it is a trigger pair.
        static Dictionary<(int, int), (Collider a, Collider b, bool trigger)> contacts = new Dictionary<(int, int), (Collider, Collider, bool)>();
        static Physics() { StandIn.Engine.Resetting += () => { colliders.Clear(); inScene.Clear(); contacts.Clear(); ignored.Clear(); ignoredLayers.Clear(); }; }
        public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);
        // Physics.queriesHitTriggers of the project settings: a query left to the global setting finds triggers.
        const bool queriesHitTriggers = true;
        public static bool autoSyncTransforms { get; set; }
        public static void SyncTransforms() { }
        public static void IgnoreCollision(Collider a, Collider b, bool ignore = true) { if (ignore) ignored.Add((a, b)); else { ignored.Remove((a, b)); ignored.Remove((b, a)); } }
        public static bool GetIgnoreCollision(Collider a, Collider b) => ignored.Contains((a, b)) || ignored.Contains((b, a));
        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true) { if (ignore) ignoredLayers.Add((Math.Min(layer1, layer2), Math.Max(layer1, layer2))); else ignoredLayers.Remove((Math.Min(layer1, layer2), Math.Max(layer1, layer2))); }
        static bool GetIgnoreLayerCollision(int layer1, int layer2) => ignoredLayers.Contains((Math.Min(layer1, layer2), Math.Max(layer1, layer2)));

        internal static void Track(Collider c) => colliders.Add(c);
        // Whether the collider's object was made in the scene (a prefab asset's objects never are); known once asked.
        internal static bool InScene(Collider c)
        {
            if (!inScene.TryGetValue(c, out var known)) inScene[c] = known = StandIn.Engine.Live.Contains(c.gameObject);
            return known;
        }
        static IEnumerable<Collider> Found(int mask, QueryTriggerInteraction q)
        {
            bool triggers = q == QueryTriggerInteraction.Collide || q == QueryTriggerInteraction.UseGlobal && queriesHitTriggers;
            colliders.RemoveAll(c => c.m_Destroyed && (inScene.Remove(c) || true));
            return colliders.ToArray().Where(c => c.Live && (mask & (1 << c.gameObject.layer)) != 0 && (triggers || !c.isTrigger));
        }
        static int Fill<T>(IEnumerable<T> found, T[] results) { int n = 0; foreach (var f in found) { if (n >= results.Length) break; results[n++] = f; } return n; }

        // Shapes against a collider's world box.
        static bool Sphere(Bounds b, Vector3 c, float r) => b.SqrDistance(c) <= r * r;
        static bool Capsule(Bounds b, Vector3 p0, Vector3 p1, float r)
        {
            // The distance from a point of the segment to the box is convex along it: narrow down on its least.
            float lo = 0f, hi = 1f;
            for (int i = 0; i < 40; i++)
            {
                float m1 = lo + (hi - lo) / 3f, m2 = hi - (hi - lo) / 3f;
                if (b.SqrDistance(Vector3.Lerp(p0, p1, m1)) <= b.SqrDistance(Vector3.Lerp(p0, p1, m2))) hi = m2; else lo = m1;
            }
            return b.SqrDistance(Vector3.Lerp(p0, p1, (lo + hi) * 0.5f)) <= r * r;
        }
        static bool Box(Bounds b, Vector3 center, Vector3 half, Quaternion rotation)
        {
            // Separating axes: the world axes, the box's axes and their crossings.
            if (rotation.x == 0f && rotation.y == 0f && rotation.z == 0f && rotation.w == 0f) rotation = Quaternion.identity;
            var u = new[] { rotation * Vector3.right, rotation * Vector3.up, rotation * Vector3.forward };
            var w = new[] { Vector3.right, Vector3.up, Vector3.forward };
            var axes = new List<Vector3>(w); axes.AddRange(u);
            foreach (var a in w) foreach (var c in u) axes.Add(Vector3.Cross(a, c));
            var d = center - b.center; var e = b.extents;
            foreach (var l in axes)
            {
                if (l.sqrMagnitude < 1e-10f) continue;
                float ra = Mathf.Abs(l.x) * e.x + Mathf.Abs(l.y) * e.y + Mathf.Abs(l.z) * e.z;
                float rb = Mathf.Abs(Vector3.Dot(l, u[0])) * half.x + Mathf.Abs(Vector3.Dot(l, u[1])) * half.y + Mathf.Abs(Vector3.Dot(l, u[2])) * half.z;
                if (Mathf.Abs(Vector3.Dot(l, d)) > ra + rb) return false;
            }
            return true;
        }
        // A ray (radius 0) or a swept sphere against the collider's box grown by the radius: where it enters within maxDistance.
        // A shape that starts inside is a hit at distance 0 only when started inside counts (the sweeps that return all hits).
        internal static bool Cast(Collider c, Vector3 origin, Vector3 direction, float radius, float maxDistance, bool startInside, out RaycastHit hit)
        {
            hit = default;
            var dir = direction.normalized;
            if (dir == Vector3.zero) return false;
            var b = c.bounds; b.Expand(radius * 2f);
            if (b.Contains(origin))
            {
                if (!startInside) return false;
                hit = new RaycastHit { collider = c, distance = 0f, point = Vector3.zero, normal = -dir };
                return true;
            }
            float near = float.NegativeInfinity, far = float.PositiveInfinity; int axis = 0;
            for (int i = 0; i < 3; i++)
            {
                if (Mathf.Abs(dir[i]) < 1e-12f) { if (origin[i] < b.min[i] || origin[i] > b.max[i]) return false; continue; }
                float t1 = (b.min[i] - origin[i]) / dir[i], t2 = (b.max[i] - origin[i]) / dir[i];
                if (t1 > t2) (t1, t2) = (t2, t1);
                if (t1 > near) { near = t1; axis = i; }
                far = Mathf.Min(far, t2);
            }
            if (near > far || near < 0f || near > maxDistance) return false;
            var normal = Vector3.zero; normal[axis] = dir[axis] > 0f ? -1f : 1f;
            hit = new RaycastHit { collider = c, distance = near, normal = normal, point = origin + dir * near - normal * radius };
            return true;
        }
        static IEnumerable<RaycastHit> Casts(Vector3 origin, Vector3 direction, float radius, float maxDistance, int mask, QueryTriggerInteraction q, bool startInside)
        {
            var hits = new List<RaycastHit>();
            foreach (var c in Found(mask, q)) if (Cast(c, origin, direction, radius, maxDistance, startInside, out var h)) hits.Add(h);
            return hits.OrderBy(h => h.distance);
        }
        static bool First(IEnumerable<RaycastHit> hits, out RaycastHit hitInfo) { hitInfo = hits.FirstOrDefault(); return hitInfo.collider != null; }

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal) => Raycast(origin, direction, out _, maxDistance, layerMask, q);
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal) => First(Casts(origin, direction, 0f, maxDistance, layerMask, q, false), out hitInfo);
        public static bool Raycast(Ray ray, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal) => Raycast(ray.origin, ray.direction, out _, maxDistance, layerMask, q);
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal) => Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask, q);
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal) => Casts(origin, direction, 0f, maxDistance, layerMask, q, false).ToArray();
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal) => RaycastAll(ray.origin, ray.direction, maxDistance, layerMask, q);
        public static int RaycastNonAlloc(Vector3 origin, Vector3 direction, RaycastHit[] results, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal) => Fill(Casts(origin, direction, 0f, maxDistance, layerMask, q, false), results);
        public static int RaycastNonAlloc(Ray ray, RaycastHit[] results, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal) => RaycastNonAlloc(ray.origin, ray.direction, results, maxDistance, layerMask, q);
        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal) => First(Casts(origin, direction, radius, maxDistance, layerMask, q, false), out hitInfo);
        public static bool SphereCast(Ray ray, float radius, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal) => SphereCast(ray.origin, radius, ray.direction, out hitInfo, maxDistance, layerMask, q);
        public static RaycastHit[] SphereCastAll(Vector3 origin, float radius, Vector3 direction, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal) => Casts(origin, direction, radius, maxDistance, layerMask, q, true).ToArray();
        public static RaycastHit[] SphereCastAll(Ray ray, float radius, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal) => SphereCastAll(ray.origin, radius, ray.direction, maxDistance, layerMask, q);
        public static int SphereCastNonAlloc(Vector3 origin, float radius, Vector3 direction, RaycastHit[] results, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal) => Fill(Casts(origin, direction, radius, maxDistance, layerMask, q, true), results);
        public static int SphereCastNonAlloc(Ray ray, float radius, RaycastHit[] results, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal) => SphereCastNonAlloc(ray.origin, radius, ray.direction, results, maxDistance, layerMask, q);
        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal) => Found(layerMask, queryTriggerInteraction).Where(c => Sphere(c.bounds, position, radius)).ToArray();
        public static int OverlapSphereNonAlloc(Vector3 position, float radius, Collider[] results, int layerMask = AllLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal) => Fill(OverlapSphere(position, radius, layerMask, queryTriggerInteraction), results);
        public static Collider[] OverlapCapsule(Vector3 point0, Vector3 point1, float radius, int layerMask = AllLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal) => Found(layerMask, queryTriggerInteraction).Where(c => Capsule(c.bounds, point0, point1, radius)).ToArray();
        public static int OverlapCapsuleNonAlloc(Vector3 point0, Vector3 point1, float radius, Collider[] results, int layerMask = AllLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal) => Fill(OverlapCapsule(point0, point1, radius, layerMask, queryTriggerInteraction), results);
        public static Collider[] OverlapBox(Vector3 center, Vector3 halfExtents, Quaternion orientation = default, int layerMask = AllLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal) => Found(layerMask, queryTriggerInteraction).Where(c => Box(c.bounds, center, halfExtents, orientation)).ToArray();
        public static int OverlapBoxNonAlloc(Vector3 center, Vector3 halfExtents, Collider[] results, Quaternion orientation = default, int mask = AllLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal) => Fill(OverlapBox(center, halfExtents, orientation, mask, queryTriggerInteraction), results);
        public static bool CheckSphere(Vector3 position, float radius, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal) => OverlapSphere(position, radius, layerMask, queryTriggerInteraction).Length > 0;
        public static bool CheckCapsule(Vector3 start, Vector3 end, float radius, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal) => OverlapCapsule(start, end, radius, layerMask, queryTriggerInteraction).Length > 0;
        public static bool CheckBox(Vector3 center, Vector3 halfExtents, Quaternion orientation = default, int layermask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal) => OverlapBox(center, halfExtents, orientation, layermask, queryTriggerInteraction).Length > 0;

        static bool Moves(Collider c) => c is CharacterController || c.attachedRigidbody is Rigidbody r && r.detectCollisions;
        static bool Dynamic(Collider c) => c.attachedRigidbody is Rigidbody r && !r.isKinematic;
        /// <summary>After the fixed step's FixedUpdate: the pairs that start, keep or stop meeting are told so. A pair whose
        /// collider was disabled or destroyed is dropped without a message, as in Unity.</summary>
        internal static void Simulate()
        {
            var live = Found(AllLayers, QueryTriggerInteraction.Collide).ToArray();
            var now = new Dictionary<(int, int), (Collider a, Collider b, bool trigger)>();
            foreach (var a in live.Where(Moves))
                foreach (var b in live)
                {
                    if (a == b || a.attachedRigidbody != null && a.attachedRigidbody == b.attachedRigidbody) continue;
                    var key = (Math.Min(a.GetInstanceID(), b.GetInstanceID()), Math.Max(a.GetInstanceID(), b.GetInstanceID()));
                    if (now.ContainsKey(key) || GetIgnoreCollision(a, b) || GetIgnoreLayerCollision(a.gameObject.layer, b.gameObject.layer)) continue;
                    bool trigger = a.isTrigger || b.isTrigger;
                    if (!trigger && !Dynamic(a) && !Dynamic(b)) continue;
                    if (a.bounds.Intersects(b.bounds)) now[key] = (a, b, trigger);
                }
            var before = contacts;
            contacts = now;
            foreach (var pair in now) Tell(pair.Value, before.ContainsKey(pair.Key) ? "Stay" : "Enter");
            foreach (var pair in before) if (!now.ContainsKey(pair.Key) && pair.Value.a.Live && pair.Value.b.Live) Tell(pair.Value, "Exit");
        }
        static void Tell((Collider a, Collider b, bool trigger) pair, string phase)
        {
            Send(pair.a, pair.b, pair.trigger, phase);
            Send(pair.b, pair.a, pair.trigger, phase);
        }
        // To the collider's object, and to its rigidbody's object when that is another one.
        static void Send(Collider self, Collider other, bool trigger, string phase)
        {
            if (self.m_Destroyed || other.m_Destroyed) return;
            object arg = trigger ? (object)other : new Collision { collider = other, relativeVelocity = (other.attachedRigidbody?.velocity ?? Vector3.zero) - (self.attachedRigidbody?.velocity ?? Vector3.zero) };
            var message = (trigger ? "OnTrigger" : "OnCollision") + phase;
            self.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
            var body = self.attachedRigidbody;
            if (body != null && body.gameObject != self.gameObject && !body.m_Destroyed) body.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
        }
    }

    public struct BoundingSphere
    {
        public Vector3 position; public float radius;
        public BoundingSphere(Vector3 pos, float rad) { position = pos; radius = rad; }
        public BoundingSphere(Vector4 packedSphere) { position = packedSphere; radius = packedSphere.w; }
    }
    public struct CullingGroupEvent
    {
        internal int m_Index; internal byte m_PrevState, m_ThisState;
        public int index => m_Index;
        public bool isVisible => (m_ThisState & 128) != 0;
        public bool wasVisible => (m_PrevState & 128) != 0;
        public bool hasBecomeVisible => isVisible && !wasVisible;
        public bool hasBecomeInvisible => !isVisible && wasVisible;
        public int currentDistance => m_ThisState & 127;
        public int previousDistance => m_PrevState & 127;
    }
    /// <summary>
    /// Once a frame, as the target camera renders (after LateUpdate), each sphere's state is worked out: visible when it
    /// meets the camera's view, and its distance band (0 within the first distance, 1 within the second, ... one past the
    /// last beyond) from the reference point to the sphere's surface. A sphere whose state changed is reported through
    /// onStateChanged; a new sphere starts invisible in band 0.
    /// </summary>
    public class CullingGroup : IDisposable
    {
        public delegate void StateChanged(CullingGroupEvent sphere);
        static readonly List<CullingGroup> groups = new List<CullingGroup>();
        static CullingGroup() { StandIn.Engine.Resetting += () => groups.Clear(); }
        BoundingSphere[] spheres; int count; float[] distances = new float[0];
        byte[] states = new byte[0];
        Vector3 referencePoint; Transform referenceTransform;
        public CullingGroup() { groups.Add(this); }
        public StateChanged onStateChanged { get; set; }
        public bool enabled { get; set; } = true;
        public Camera targetCamera { get; set; }
        public void SetBoundingSpheres(BoundingSphere[] array) { spheres = array; }
        public void SetBoundingSphereCount(int count) { this.count = count; if (states.Length < count) Array.Resize(ref states, count); }
        public void EraseSwapBack(int index) { if (spheres != null && index < count) { spheres[index] = spheres[count - 1]; states[index] = states[count - 1]; states[count - 1] = 0; count--; } }
        public void SetBoundingDistances(float[] distances) { this.distances = distances ?? new float[0]; }
        public void SetDistanceReferencePoint(Vector3 point) { referencePoint = point; referenceTransform = null; }
        public void SetDistanceReferencePoint(Transform transform) { referenceTransform = transform; }
        public bool IsVisible(int index) => index < count && (states[index] & 128) != 0;
        public int GetDistance(int index) => index < count ? states[index] & 127 : 0;
        public int QueryIndices(bool visible, int[] result, int firstIndex)
        {
            int n = 0;
            for (int i = firstIndex; i < count && n < result.Length; i++) if (IsVisible(i) == visible) result[n++] = i;
            return n;
        }
        public void Dispose() { groups.Remove(this); spheres = null; onStateChanged = null; }

        /// <summary>The culling of every group whose camera renders this frame.</summary>
        internal static void Cull() { foreach (var g in groups.ToArray()) g.Update(); }
        void Update()
        {
            var cam = targetCamera;
            if (!enabled || spheres == null || cam == null || !cam.isActiveAndEnabled) return;
            var reference = referenceTransform != null ? referenceTransform.position : referencePoint;
            for (int i = 0; i < count && spheres != null && i < spheres.Length; i++)
            {
                var s = spheres[i];
                float distance = Vector3.Distance(reference, s.position) - s.radius;
                int band = 0;
                while (band < distances.Length && distance > distances[band]) band++;
                byte state = (byte)((Sees(cam, s) ? 128 : 0) | band);
                if (state == states[i]) continue;
                var e = new CullingGroupEvent { m_Index = i, m_PrevState = states[i], m_ThisState = state };
                states[i] = state;
                onStateChanged?.Invoke(e);
            }
        }
        // The sphere meets the camera's view: between the clip planes and inside the sides of the frustum.
        static bool Sees(Camera cam, BoundingSphere s)
        {
            var l = cam.transform.InverseTransformPoint(s.position);
            if (l.z + s.radius < cam.nearClipPlane || l.z - s.radius > cam.farClipPlane) return false;
            float z = Mathf.Max(l.z, cam.nearClipPlane);
            float h = cam.orthographic ? cam.orthographicSize : z * Mathf.Tan(cam.fieldOfView * 0.5f * Mathf.Deg2Rad);
            return Mathf.Abs(l.y) - s.radius <= h && Mathf.Abs(l.x) - s.radius <= h * cam.aspect;
        }
    }
}

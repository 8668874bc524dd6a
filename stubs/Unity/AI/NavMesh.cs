// Stand-in for UnityEngine.AI: there is no baked navmesh, so every point is on it and paths run straight; agents move along them each frame.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.AI
{
    public enum NavMeshPathStatus { PathComplete, PathPartial, PathInvalid }
    public enum ObstacleAvoidanceType { NoObstacleAvoidance, LowQualityObstacleAvoidance, MedQualityObstacleAvoidance, GoodQualityObstacleAvoidance, HighQualityObstacleAvoidance }

    public struct NavMeshHit
    {
        public Vector3 position, normal;
        public float distance;
        public int mask;
        public bool hit;
    }

    public struct NavMeshQueryFilter
    {
        public int agentTypeID;
        public int areaMask;
    }

    public struct NavMeshBuildSettings
    {
        public int agentTypeID;
        public float agentRadius;
    }

    public sealed class NavMeshPath
    {
        internal Vector3[] m_Corners = new Vector3[0];
        public Vector3[] corners => m_Corners;
        public NavMeshPathStatus status { get; internal set; } = NavMeshPathStatus.PathInvalid;
        public void ClearCorners() { m_Corners = new Vector3[0]; status = NavMeshPathStatus.PathInvalid; }
    }

    public static class NavMesh
    {
        public const int AllAreas = -1;

        // The project's agent types and areas (its navigation settings), as the game names them.
        static readonly List<(string name, NavMeshBuildSettings settings)> agentTypes = new List<(string, NavMeshBuildSettings)>
        {
            ("Humanoid", new NavMeshBuildSettings { agentTypeID = 0, agentRadius = 0.5f }),
            ("LAND_NORMAL", new NavMeshBuildSettings { agentTypeID = 1, agentRadius = 0.25f }),
            ("LAND_LARGE", new NavMeshBuildSettings { agentTypeID = 2, agentRadius = 0.75f }),
            ("FLYING_NORMAL", new NavMeshBuildSettings { agentTypeID = 3, agentRadius = 0.25f }),
            ("FLYING_LARGE", new NavMeshBuildSettings { agentTypeID = 4, agentRadius = 0.75f }),
            ("SHIP_NORMAL", new NavMeshBuildSettings { agentTypeID = 5, agentRadius = 0.5f }),
            ("SHIP_LARGE", new NavMeshBuildSettings { agentTypeID = 6, agentRadius = 1f }),
            ("WATER", new NavMeshBuildSettings { agentTypeID = 7, agentRadius = 0.5f }),
            ("PlayerShip", new NavMeshBuildSettings { agentTypeID = 8, agentRadius = 0.5f })
        };
        static readonly List<string> areas = new List<string> { "Walkable", "Not Walkable", "Jump", "WATER" };

        public static int GetSettingsCount() => agentTypes.Count;
        public static NavMeshBuildSettings GetSettingsByIndex(int index) => agentTypes[index].settings;
        public static NavMeshBuildSettings GetSettingsByID(int agentTypeID) => agentTypes.Find(a => a.settings.agentTypeID == agentTypeID).settings;
        public static string GetSettingsNameFromID(int agentTypeID) => agentTypes.Find(a => a.settings.agentTypeID == agentTypeID).name;
        public static int GetAreaFromName(string areaName) => areas.IndexOf(areaName);

        /// <summary>The straight path from source to target.</summary>
        public static bool CalculatePath(Vector3 sourcePosition, Vector3 targetPosition, int areaMask, NavMeshPath path)
        {
            // Unlike Unity, which returns false with no complete path when the points are off the
            // navmesh or unconnected, this stub always returns true with a straight two-corner
            // path and ignores areaMask.
            path.m_Corners = new[] { sourcePosition, targetPosition };
            path.status = NavMeshPathStatus.PathComplete;
            return true;
        }

        public static bool CalculatePath(Vector3 sourcePosition, Vector3 targetPosition, NavMeshQueryFilter filter, NavMeshPath path)
            => CalculatePath(sourcePosition, targetPosition, filter.areaMask, path);

        /// <summary>The given point itself: every point counts as on the navmesh.</summary>
        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            // maxDistance and areaMask are ignored and this always returns true, unlike Unity,
            // which returns false when no navmesh lies within maxDistance.
            hit = new NavMeshHit { position = sourcePosition, normal = Vector3.up, hit = true };
            return true;
        }

        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, NavMeshQueryFilter filter)
            => SamplePosition(sourcePosition, out hit, maxDistance, filter.areaMask);

        public static bool FindClosestEdge(Vector3 sourcePosition, out NavMeshHit hit, int areaMask)
            => SamplePosition(sourcePosition, out hit, 0f, areaMask);
    }

    /// <summary>
    /// Keeps its destination and a straight path to it. Each frame (after Update, as Unity's AI update runs) an enabled agent
    /// with a path that is not stopped moves toward the path's end at its speed, stopping at its stopping distance; the
    /// transform follows its simulated position while updatePosition is set, and catches up with it at the next step once
    /// updatePosition is set again.
    /// </summary>
    public class NavMeshAgent : Behaviour
    {
        static readonly HashSet<NavMeshAgent> agents = new HashSet<NavMeshAgent>();
        static NavMeshAgent() { StandIn.Engine.Resetting += () => agents.Clear(); }

        Vector3 m_Destination, m_Position;
        bool m_UpdatePosition = true, m_CatchUp;
        public NavMeshPath path { get; set; } = new NavMeshPath();
        public float speed = 3.5f, angularSpeed = 120f, acceleration = 8f, stoppingDistance, radius = 0.5f;
        public bool autoBraking = true, isStopped;
        public int agentTypeID, areaMask = NavMesh.AllAreas, avoidancePriority = 50;
        public ObstacleAvoidanceType obstacleAvoidanceType = ObstacleAvoidanceType.HighQualityObstacleAvoidance;
        public Vector3 velocity;

        public bool isOnNavMesh => isActiveAndEnabled;
        /// <summary>
        /// Always false here; in Unity it is true while a requested path is still being computed.
        /// </summary>
        public bool pathPending => false;
        public bool hasPath => path.status != NavMeshPathStatus.PathInvalid && path.corners.Length > 0;
        public NavMeshPathStatus pathStatus => path.status;
        public Vector3 pathEndPosition => hasPath ? path.corners[path.corners.Length - 1] : nextPosition;
        public float remainingDistance => hasPath ? Vector3.Distance(nextPosition, pathEndPosition) : 0f;

        public bool updatePosition
        {
            get => m_UpdatePosition;
            set
            {
                if (m_UpdatePosition == value) return;
                if (!value) m_Position = transform.position;
                m_UpdatePosition = m_CatchUp = value;
                agents.Add(this);
            }
        }

        /// <summary>The simulated position: the transform's while updatePosition is set.</summary>
        public Vector3 nextPosition
        {
            get => m_UpdatePosition && !m_CatchUp ? transform.position : m_Position;
            set { m_Position = value; m_CatchUp = false; if (m_UpdatePosition) transform.position = value; }
        }

        public Vector3 destination { get => m_Destination; set => SetDestination(value); }

        public bool SetDestination(Vector3 target)
        {
            m_Destination = target;
            agents.Add(this);
            return NavMesh.CalculatePath(nextPosition, target, areaMask, path);
        }

        public bool Warp(Vector3 newPosition) { nextPosition = newPosition; transform.position = newPosition; path.ClearCorners(); return true; }
        public void Move(Vector3 offset) => nextPosition += offset;

        /// <summary>One frame of every agent's movement.</summary>
        internal static void Simulate(float deltaTime)
        {
            foreach (var agent in agents.ToArray())
                if (agent == null) agents.Remove(agent);
                else agent.Step(deltaTime);
        }

        void Step(float deltaTime)
        {
            if (!isActiveAndEnabled || deltaTime <= 0f) return;
            var at = nextPosition;
            var toEnd = pathEndPosition - at;
            float left = toEnd.magnitude - stoppingDistance;
            velocity = Vector3.zero;
            if (!isStopped && hasPath && left > 0f)
            {
                var step = toEnd.normalized * Mathf.Min(speed * deltaTime, left);
                velocity = step / deltaTime;
                at += step;
            }
            if (m_CatchUp || velocity != Vector3.zero) nextPosition = at;
        }
    }

    public class NavMeshObstacle : Behaviour { }
}

// Stands in for the Unity engine's navigation: there is no navigation mesh, so a path is the
// straight line to the target and an agent walks it at its speed, one step a frame.
using System.Collections.Generic;

namespace UnityEngine.AI
{
    public enum NavMeshPathStatus
    {
        PathComplete = 0,
        PathInvalid = 2,
    }

    public enum ObstacleAvoidanceType
    {
        NoObstacleAvoidance = 0,
        HighQualityObstacleAvoidance = 4,
    }

    public sealed class NavMeshPath
    {
        private Vector3[] m_Corners = new Vector3[0];

        public Vector3[] corners { get { return (Vector3[])m_Corners.Clone(); } }
        public NavMeshPathStatus status { get; private set; } = NavMeshPathStatus.PathInvalid;

        internal void SetStraight(Vector3 from, Vector3 to)
        {
            m_Corners = new[] { from, to };
            status = NavMeshPathStatus.PathComplete;
        }
    }

    public static class NavMesh
    {
        public const int AllAreas = -1;

        /// <summary>
        /// The area mask is ignored and the call always returns true with a two-corner straight
        /// path, while Unity searches the navigation mesh and returns false when it finds no path.
        /// </summary>
        public static bool CalculatePath(Vector3 sourcePosition, Vector3 targetPosition, int areaMask, NavMeshPath path)
        {
            path.SetStraight(sourcePosition, targetPosition);
            return true;
        }
    }

    public sealed class NavMeshAgent : Behaviour
    {
        private static readonly List<NavMeshAgent> s_Moving = new List<NavMeshAgent>();

        private Vector3 m_Destination;
        private bool m_HasPath;

        public float speed { get; set; } = 3.5f;
        public float acceleration { get; set; } = 8f;
        public float angularSpeed { get; set; } = 120f;
        public float stoppingDistance { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        public bool autoBraking { get; set; } = true;
        public bool autoRepath { get; set; } = true;
        public bool isStopped { get; set; }
        public bool isOnNavMesh { get { return enabled && gameObject.activeInHierarchy; } }
        public ObstacleAvoidanceType obstacleAvoidanceType { get; set; } = ObstacleAvoidanceType.HighQualityObstacleAvoidance;

        public Vector3 destination
        {
            get { return m_HasPath ? m_Destination : transform.position; }
            set { SetDestination(value); }
        }

        public bool SetDestination(Vector3 target)
        {
            m_Destination = target;
            m_HasPath = true;
            if (!s_Moving.Contains(this))
            {
                s_Moving.Add(this);
            }
            return true;
        }

        public bool CalculatePath(Vector3 targetPosition, NavMeshPath path)
        {
            path.SetStraight(transform.position, targetPosition);
            return true;
        }

        // one frame of walking for every agent with somewhere to go (from the frame runner)
        internal static void MoveAll()
        {
            foreach (NavMeshAgent agent in s_Moving.ToArray())
            {
                if (agent.m_Destroyed || !agent.m_HasPath)
                {
                    s_Moving.Remove(agent);
                    continue;
                }
                if (agent.isStopped || !agent.isActiveAndEnabled)
                {
                    continue;
                }
                agent.Step();
            }
        }

        /// <summary>
        /// The agent moves at full speed from its first frame and turns to face the target at once,
        /// while Unity's agent applies acceleration, angularSpeed and autoBraking, which this stub
        /// never reads.
        /// </summary>
        private void Step()
        {
            Transform t = transform;
            Vector3 to = m_Destination - t.position;
            float distance = to.magnitude;
            float step = speed * Time.deltaTime;
            if (distance <= Mathf.Max(stoppingDistance, step))
            {
                if (stoppingDistance <= 0f)
                {
                    t.position = m_Destination;
                }
                m_HasPath = false;
                return;
            }
            Vector3 flat = new Vector3(to.x, 0f, to.z);
            if (flat.sqrMagnitude > 0f)
            {
                t.rotation = Quaternion.LookRotation(flat);
            }
            t.position += to / distance * step;
        }
    }
}

// Stand-in for the Unity engine (not Unity's code): a navigation agent whose paths are straight lines
// (the map's walls do not bend them), and obstacles that only hold their size.
namespace UnityEngine.AI
{
    public enum NavMeshPathStatus { PathComplete }

    public enum ObstacleAvoidanceType { NoObstacleAvoidance }

    public sealed class NavMeshPath
    {
        public Vector3[] corners { get; internal set; } = new Vector3[0];
        public NavMeshPathStatus status { get; internal set; }
    }

    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public float radius = 0.5f;
        public float stoppingDistance;
        public bool updatePosition = true;
        public bool updateRotation = true;
        public bool autoBraking = true;
        public bool autoRepath = true;
        public bool autoTraverseOffMeshLink = true;
        public ObstacleAvoidanceType obstacleAvoidanceType;

        Vector3? simulated;

        public NavMeshPath path { get; set; } = new NavMeshPath();

        // The agent's simulated position; with updatePosition on, the object follows it.
        public Vector3 nextPosition
        {
            get => simulated ?? transform.position;
            set
            {
                simulated = value;
                if (updatePosition) transform.position = value;
            }
        }

        public bool Warp(Vector3 newPosition)
        {
            transform.position = newPosition;
            simulated = newPosition;
            return true;
        }

        public bool CalculatePath(Vector3 targetPosition, NavMeshPath path)
        {
            path.corners = new[] { transform.position, targetPosition };
            path.status = NavMeshPathStatus.PathComplete;
            return true;
        }
    }

    public class NavMeshObstacle : Behaviour
    {
        public Vector3 size = new Vector3(1, 1, 1);
    }
}

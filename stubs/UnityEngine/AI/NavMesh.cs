// Stand-in for Unity's navigation (UnityEngine.AI; Unity is not here): the ground plane y = 0 is
// the navmesh, and an agent walks straight to its destination, no obstacles, no paths to plan.
namespace UnityEngine.AI
{
    public struct NavMeshHit
    {
        public Vector3 position { get; internal set; }
    }

    public static class NavMesh
    {
        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            hit = new NavMeshHit { position = new Vector3(sourcePosition.x, 0f, sourcePosition.z) };
            return true;
        }
    }

    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public float stoppingDistance;
        public bool isStopped;
        Vector3 target;
        bool going;

        public bool isOnNavMesh => isActiveAndEnabled;
        public bool hasPath => going;
        // Straight paths are made at once, so none is ever pending.
        public bool pathPending => false;

        public Vector3 destination
        {
            get => target;
            set => SetDestination(value);
        }

        public bool SetDestination(Vector3 position)
        {
            if (!Ready("SetDestination"))
                return false;
            target = new Vector3(position.x, 0f, position.z);
            going = true;
            return true;
        }

        public void Stop()
        {
            if (Ready("Stop"))
                isStopped = true;
        }

        public void Resume()
        {
            if (Ready("Resume"))
                isStopped = false;
        }

        bool Ready(string call)
        {
            if (isActiveAndEnabled)
                return true;
            Debug.LogError("\"" + call + "\" can only be called on an active agent that has been placed on a NavMesh.");
            return false;
        }

        // Called by Physics.Simulate: a step toward the destination, halting within stoppingDistance.
        internal void Walk(float dt)
        {
            if (!going || isStopped || dt <= 0f)
                return;
            Vector3 pos = transform.position;
            pos.y = 0f;
            Vector3 way = target - pos;
            float left = way.magnitude - stoppingDistance;
            if (left > 0f)
            {
                Vector3 dir = way * (1f / way.magnitude);
                transform.position = pos + dir * Mathf.Min(speed * dt, left);
                transform.rotation = Quaternion.LookRotation(dir);
                left -= speed * dt;
            }
            if (left <= 0f)
                going = false;
        }
    }
}

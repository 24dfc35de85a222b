using UnityEngine;
using UnityEngine.AI;

public class WanderingAI : MonoBehaviour
{
    NavMeshAgent agent;
    float timer;
    Vector3 newPos;
    public float wanderRadius = 200f;

    void OnEnable()
    {
        agent = GetComponent<NavMeshAgent>();
        agent.enabled = true;
        newPos = RandomNavSphere(transform.position, wanderRadius, -1);
        agent.SetDestination(newPos);
    }

    // Update is called once per frame
    void Update()
    {
        if (agent.isActiveAndEnabled)
        {
            // A new point is picked within 1 unit of the destination, or when the agent has no
            // path and none is being computed.
            if (Vector3.Distance(transform.position, agent.destination) < 1 || (!agent.pathPending && !agent.hasPath))
            {
                newPos = RandomNavSphere(transform.position, wanderRadius, -1);
                agent.SetDestination(newPos);
            }
        }
    }

    public Vector3 RandomNavSphere(Vector3 origin, float dist, int layermask)
    {
        // Random point inside a sphere of radius dist around origin, e.g. up to 200 units away by
        // default.
        Vector3 randDirection = UnityEngine.Random.insideUnitSphere * dist;

        randDirection += origin;
        NavMeshHit navHit = new NavMeshHit();
        // Snaps that point to the nearest navmesh position within dist, on the areas of layermask.
        NavMesh.SamplePosition(randDirection, out navHit, dist, layermask);

        return navHit.position;
    }

}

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
            // path.
            if (Vector3.Distance(transform.position, agent.destination) < 1 || !agent.hasPath)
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
        // Snaps that point to the nearest navmesh position within dist, searching area mask 1
        // only.
        NavMesh.SamplePosition(randDirection, out navHit, dist, 1);

        return navHit.position;
    }

}

/*
 * Steers this agent once, at start, toward the nearest object tagged Human, or toward a random
 * point within 15 units of the world origin when no such object exists. Nothing sets a new
 * destination later.
 */
using UnityEngine;
using UnityEngine.AI;

public class AliensAI : MonoBehaviour
{
    GameObject[] humans;
    Transform target;
    NavMeshAgent agent;

    void Start()
    {
        agent = GetComponent<NavMeshAgent>();
        target = null;
        // The tagged objects are gathered before GetNearestHuman runs, because it scans this
        // array.
        humans = GameObject.FindGameObjectsWithTag("Human");
        target = GetNearestHuman();
        Vector3 destination;
        if (target == null)
        {
            destination = UnityEngine.Random.insideUnitSphere * 15;
        }
        else
        {
            destination = target.position;
        }
        agent.SetDestination(destination);
    }

    // Update is called once per frame
    void Update()
    {

    }

    Transform GetNearestHuman()
    {
        // Every finite distance is below Infinity, so the first human always becomes the
        // candidate. An empty array leaves the result null.
        float minDistance = Mathf.Infinity;
        Transform nearestHuman = null;

        for (int i = 0; i < humans.Length; i++)
        {
            float distance = Vector3.Distance(humans[i].transform.position, transform.position);
            if (distance < minDistance)
            {
                minDistance = distance;
                nearestHuman = humans[i].transform;
            }
        }

        return nearestHuman;
    }
}

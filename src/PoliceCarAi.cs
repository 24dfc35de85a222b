/*
 * Drives a police car over the nav mesh toward the object tagged "Player" until it comes within
 * DetectionDistance, then stops the agent and releases PoliceMan into the scene. If the player is
 * missing at Start, it is looked up again each frame.
 */
using UnityEngine;
using UnityEngine.AI;

public class PoliceCarAi : MonoBehaviour
{
    public float DetectionDistance;
    public GameObject PoliceMan;
    NavMeshAgent _agent;
    Transform _player = null;
    bool lookForPlayer = false;
    bool Active = false;
    void Start()
    {
        _agent = GetComponent<NavMeshAgent>();
        if(GameObject.FindWithTag("Player"))
        _player = GameObject.FindWithTag("Player").transform;
    }

    // Update is called once per frame
    void Update()
    {
        if(!lookForPlayer)
        {
            if (!Active && _agent.isOnNavMesh)
            {
                if (_player != null)
                {
                    _agent.SetDestination(_player.position);
                }
                else
                {
                    if (!GameObject.FindWithTag("Player"))
                        return;
                    if (GameObject.FindWithTag("Player"))
                        _player = GameObject.FindWithTag("Player").transform;
                }
            }
        }
        // Active makes this fire only once, and lookForPlayer stays true afterward, so the agent
        // is never sent another destination.
        if(_player != null && Vector3.Distance(transform.position,_player.position)<DetectionDistance && !Active)
        {
            Active = true;
            lookForPlayer = true;
            if(_agent.isActiveAndEnabled)
            _agent.Stop();
            PoliceMan.SetActive(true);
            // Unparenting lets the policeman stay in place, independent of the car.
            PoliceMan.transform.SetParent(null);
        }
    }
}

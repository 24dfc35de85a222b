/*
 * Each frame, while farther from the player than AttackDistance, plays the run animation and sends
 * the NavMeshAgent toward the player's position.
 */
using UnityEngine;
using UnityEngine.AI;

public class EliteSoldier : MonoBehaviour
{
    NavMeshAgent navmeshAgent;

    Animator animator;

    public float AttackDistance = 20f;
    // Start is called before the first frame update
    void Start()
    {
        navmeshAgent = GetComponent<NavMeshAgent>();
        animator = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        DetectPlayer();
    }

    private void DetectPlayer()
    {
        // At or within AttackDistance nothing changes; e.g. 25 units with the default 20 chases,
        // while 15 does not.
        if (Vector3.Distance(transform.position, SingletonForScripts<References>.Instance.player.position) > AttackDistance)
        {
            animator.SetBool("isRun", true);
            animator.SetBool("shoot", false);
            if (navmeshAgent.isActiveAndEnabled)
            {
                navmeshAgent.SetDestination(SingletonForScripts<References>.Instance.player.position);
            }
        }
    }
}

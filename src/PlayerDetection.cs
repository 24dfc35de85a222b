/*
 * Switches a parent character between walking and running as an object tagged Player enters or
 * leaves this trigger. The Animator's Walk and Run bools and the NavMeshAgent speed always change
 * together: 2 when walking and 4 when running. Awake needs an Animator and a NavMeshAgent on this
 * object or a parent.
 */
using UnityEngine;

public class PlayerDetection : MonoBehaviour
   {
       [SerializeField] [ReadOnly]private Animator anim;

       [SerializeField] [ReadOnly]private UnityEngine.AI.NavMeshAgent agent;
    [SerializeField][ReadOnly]private WanderingAI _wanderingAI;
    private float RunSpeed = 4f;
    private float WalkSpeed = 2f;

    void Awake()
   {
       anim = transform.GetComponentInParent<Animator>() ;
       agent = transform.GetComponentInParent<UnityEngine.AI.NavMeshAgent>();
        if (GetComponentInParent<WanderingAI>())
        {
            _wanderingAI = GetComponentInParent<WanderingAI>();

        }
        agent.speed = WalkSpeed;
        anim.SetBool("Walk", true);
        // Unity sends trigger events only when one of the two colliders has a Rigidbody. The added
        // one is kinematic, so it enables the trigger without physics moving the object.
        if (!GetComponent<Rigidbody>())
        {
            gameObject.AddComponent<Rigidbody>();
            GetComponent<Rigidbody>().isKinematic = true;
        }
   }
    /// <summary>
    /// Start runs after Awake and keeps its walk, so agents run only once the player enters the
    /// trigger.
    /// </summary>
    private void Start()
    {
        anim.SetBool("Run", false);
        anim.SetBool("Walk", true);
        agent.speed = WalkSpeed;
    }
    private void OnTriggerEnter(Collider Collide)
   {
        if (Collide.CompareTag("Player"))
        {
            if (transform.parent.CompareTag("Enemy"))
            {
            }
            anim.SetBool("Run", true);
            anim.SetBool("Walk", false);
            agent.speed = RunSpeed;
        }

    }
       void OnTriggerExit(Collider Collide)
   {
        // Because of this tag check, other colliders leaving the trigger do not end the run.
        if (Collide.CompareTag("Player"))
        {

            anim.SetBool("Walk", true);
            anim.SetBool("Run", false);
            agent.speed = WalkSpeed;
        }
    }
   }

/*
 * The two methods share no state. disableAI switches off each AI component the object carries and
 * skips any it lacks, and playDeathAnimation sets the animator's Die bool.
 */
using UnityEngine;
using UnityEngine.AI;
using BehaviorDesigner.Runtime;

/// <summary>
/// Stops an NPC's AI and plays its death animation.
/// </summary>
public class NPCAnimationController : MonoBehaviour
{
    public void disableAI()
    {
        if (GetComponent<NavMeshAgent>())
        {
            GetComponent<NavMeshAgent>().enabled = false;
        }
        if (GetComponent<BehaviorTree>())
        {
            GetComponent<BehaviorTree>().enabled = false;
        }
        if (GetComponent<AliensAI>())
        {
            GetComponent<AliensAI>().enabled = false;
        }
    }

    public void playDeathAnimation()
    {
        // Expects an Animator on this object.
        GetComponent<Animator>().SetBool("Die", true);
    }
}

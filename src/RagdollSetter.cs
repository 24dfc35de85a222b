using UnityEngine;
using UnityEngine.AI;
using BehaviorDesigner.Runtime;

/// <summary>
/// Lets a figure's body go limp: its animation and AI stop and its ragdoll bodies fall freely.
/// </summary>
public class RagdollSetter : MonoBehaviour
{
    public void Kill()
    {
        if (GetComponent<Animator>())
        {
            GetComponent<Animator>().enabled = false;
        }
        if (GetComponent<NavMeshAgent>())
        {
            GetComponent<NavMeshAgent>().enabled = false;
        }
        if (GetComponent<BehaviorTree>())
        {
            GetComponent<BehaviorTree>().enabled = false;
        }
        foreach (Rigidbody body in GetComponentsInChildren<Rigidbody>())
        {
            body.isKinematic = false;
        }
    }
}

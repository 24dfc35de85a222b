/*
 * Keeps enemies active only while they are inside this object's trigger volume. Start switches off
 * Animator, NavMeshAgent and WanderingAI on every object tagged "Enemy" that exists when it runs.
 * OnTriggerEnter switches them back on along with any BehaviorTree, and OnTriggerExit switches
 * them off again, leaving the BehaviorTree as it is. Both callbacks return early while this
 * component is disabled.
 */
using UnityEngine;
using BehaviorDesigner;
using BehaviorDesigner.Runtime;

public class InvokeBehaviorTree : MonoBehaviour {


	// Use this for initialization
	void Start () {
        GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");

        foreach (GameObject enemy in enemies)
        {
            // Animator and NavMeshAgent are used here without checks, so every Enemy present at
            // start must have both.
            enemy.GetComponent<Animator>().enabled = false;
            enemy.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = false;
            if (enemy.GetComponent<WanderingAI>())
            {
                enemy.GetComponent<WanderingAI>().enabled = false;
            }
        }

    }

    void OnTriggerEnter(Collider other)
    {
        // Objects whose name contains "Tutorial Human" are never activated here, although leaving
        // the volume still deactivates them.
        if (!this.enabled || other.gameObject.name.Contains("Tutorial Human"))
            return;
        
        if (other.gameObject.tag == "Enemy")
        {
            if (other.gameObject.GetComponent<Animator>())
            {
                other.gameObject.GetComponent<Animator>().enabled = true;
            }

            if (other.gameObject.GetComponent<UnityEngine.AI.NavMeshAgent>())
            {
                other.gameObject.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = true;
            }

            if (other.gameObject.GetComponent<WanderingAI>())
            {
                other.gameObject.GetComponent<WanderingAI>().enabled = true;
            }

            if (other.gameObject.GetComponent<BehaviorTree>())
            {
                other.gameObject.GetComponent<BehaviorTree>().enabled = true;
            }

            other.gameObject.GetComponent<Animator>().enabled = true;

        }
    }

    void OnTriggerExit(Collider other)
    {
        if (!this.enabled)
            return;
        if (other.gameObject.tag == "Enemy")
        {
            if (other.gameObject.GetComponent<Animator>())
            {
                other.gameObject.GetComponent<Animator>().enabled = false;
            }

            if (other.gameObject.GetComponent<UnityEngine.AI.NavMeshAgent>())
            {
                other.gameObject.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = false;
            }

            if (other.gameObject.GetComponent<WanderingAI>())
            {
                other.gameObject.GetComponent<WanderingAI>().enabled = false;
            }

            other.gameObject.GetComponent<Animator>().enabled = false;
        }
    }
}

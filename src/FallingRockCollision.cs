/*
 * Handles particle hits on enemies by killing each struck enemy once, adding to the score and
 * destroying the enemy object six seconds later. The points manager is looked up once in Awake
 * from the object tagged Manager and reused on every hit.
 */
using UnityEngine;

public class FallingRockCollision : MonoBehaviour
{   
    public GameObject bullet_obj;   
    PointsManager pointsManager;
    GameObject manager;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    void Awake()
    {
        manager = GameObject.FindWithTag("Manager");
        pointsManager = manager.GetComponent<PointsManager>();
    }

    void OnParticleCollision(GameObject other)
    {
        if (other.CompareTag("Enemy"))
        {
            // Clearing the tag first makes later particle hits on the same object fail the Enemy
            // check, so the kill, the sound and the score happen once per enemy.
            other.tag = "Untagged";

            // Enemies with a ragdoll are killed through it; otherwise the animation controller
            // plays the death.
            if (other.GetComponent<RagdollSetter>())
            {             
                SoundManager.Instance.playNPCSound(2);
                if (other.transform.Find("Floating_Alien_Effect"))
                {
                    other.transform.Find("Floating_Alien_Effect").gameObject.SetActive(false);
                }
                if (other.transform.Find("Fire_Alien_Effect"))
                {
                    other.transform.Find("Fire_Alien_Effect").gameObject.SetActive(false);
                }

                other.GetComponent<RagdollSetter>().Kill();
            }
            else if (other.GetComponent<NPCAnimationController>())
            {
                if (other.GetComponent<Rigidbody>())
                {
                    other.GetComponent<Rigidbody>().isKinematic = false;
                    // The body is made non-kinematic so this impulse of 30, opposite to this
                    // object's forward direction, can move it.
                    other.GetComponent<Rigidbody>().AddForce(-transform.forward * 30, ForceMode.Impulse);
                }
                if (other.transform.Find("Floating_Alien_Effect"))
                {
                    other.transform.Find("Floating_Alien_Effect").gameObject.SetActive(false);
                }
                if (other.transform.Find("Fire_Alien_Effect"))
                {
                    other.transform.Find("Fire_Alien_Effect").gameObject.SetActive(false);
                }
                other.GetComponent<NPCAnimationController>().disableAI();
                other.GetComponent<NPCAnimationController>().playDeathAnimation();
            }
            pointsManager.updateScore("human");
            // The six-second delay leaves time for the ragdoll or death animation to play.
            Destroy(other, 6f);
        }
    }  
}

/*
 * Tracks player health and applies damage to an object tagged "Player". Bullet collisions cost 1.8
 * each; bullet triggers cost an amount set by the current level; ReducePlayerHealth(float) takes
 * an amount from other callers. Each path subtracts only while health is above zero, calls Death
 * once health is at or below zero, and then sends health and maxHealth to the HUD. Death starts
 * the loss sequence on the main camera's GameOverManager.
 */
using UnityEngine;

public class HealthController : MonoBehaviour {
    public float health;
    public float maxHealth;
    private Animator animator;
    private bool hit = false;


    // Use this for initialization
    void Start () {
        // maxHealth is taken from the inspector value of health at start, so any inspector value
        // for maxHealth is replaced. Example: health 10 makes the HUD start at 10/10.
        maxHealth = health;
    }

    void OnCollisionEnter(Collision collision)
    {
        // Both checks must pass: the incoming object must be tagged "Bullet" and this object must
        // be tagged "Player".
        if (collision.gameObject.tag == "Bullet" && this.gameObject.tag == "Player")
        {
            // The hit sound and the impact effect appear only during GAMEPLAY, but the damage
            // below applies in any state.
            if (SingeltonBase<GameManager>.Instance.GetCurrentGameState().Equals(GameManager.GameState.GAMEPLAY))
            {
                SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.PLAYERHITSOUND);


                    Instantiate(Resources.Load("Effects/BulletEffect"), transform.position + new Vector3(0f,1.5f,0f), Quaternion.identity);
            }
            // Damage applies only while health is above zero, so health can go negative (1 - 1.8 =
            // -0.8). Death runs on the hit that uses it up and on every later hit.
            if (health > 0)
            {
                health -= 1.8f;
            }
            if (health <= 0)
            {
                Death();
            }
            SingletonForScripts<References>.Instance._eventHandlerHUD.UpdateHealth(health, maxHealth);


            // The three name checks are independent, so a name that contains two of the keys
            // spawns two spark effects. Each spark effect is destroyed after 2 s.
            if (collision.gameObject.name.Contains("Laser"))
            {
                GameObject clone = (GameObject)Instantiate(Resources.Load("Effects/Sparks"), collision.transform.position, Quaternion.identity);
                Destroy(clone, 2f);
            }

            if (collision.gameObject.name.Contains("Alien-Bullet"))
            {
                GameObject clone = (GameObject)Instantiate(Resources.Load("Effects/Sparks"), collision.transform.position, Quaternion.identity);
                Destroy(clone, 2f);
            }

            if (collision.gameObject.name.Contains("FireBall"))
            {
                GameObject clone = (GameObject)Instantiate(Resources.Load("Effects/Sparks"), collision.transform.position, Quaternion.identity);
                Destroy(clone, 2f);
            }
        }
    }

    public void Death()
    {
        if (transform.gameObject.tag == "Player")
        {
            // The Animator is looked up in children, not on this object.
            GetComponentInChildren<Animator>().SetTrigger("death");

            Camera.main.GetComponent<GameOverManager>().LevelFail();
            gameObject.GetComponent<PlayerController>().isDead = true;
        }
    }

    /// <summary>
    /// The trigger path destroys the bullet after the hit; the collision path above leaves the
    /// bullet in place.
    /// </summary>
    void OnTriggerEnter(Collider collide)
    {


        if (collide.CompareTag("Bullet") && this.gameObject.tag == "Player")
        {
            if (SingeltonBase<GameManager>.Instance.GetCurrentGameState().Equals(GameManager.GameState.GAMEPLAY))
            {
                SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.PLAYERHITSOUND);
            }
            ReducePlayerHealth();
            GameObject go = (GameObject)Instantiate(Resources.Load("Effects/Sparks"), transform.position, Quaternion.identity);
            Destroy(go, 2f);
            Destroy(collide.gameObject);
        }
    }

    /// <summary>
    /// Chooses the damage from UserPrefs.currentLevel. Levels below 4, negatives included, cost 1;
    /// 4–9 cost 2; 10–14 cost 3; 15–19 cost 4; 20 and above cost 5. Example: at level 12, health 10
    /// drops to 7.
    /// </summary>
    public void ReducePlayerHealth()
    {
        float amountReduce = 0f;

        if (UserPrefs.currentLevel >= 4 && UserPrefs.currentLevel <= 9)
        {
            amountReduce = 2;
        }
        else if (UserPrefs.currentLevel > 9 && UserPrefs.currentLevel <= 14)
        {
            amountReduce = 3;
        }
        else if (UserPrefs.currentLevel > 14 && UserPrefs.currentLevel <= 19)
        {
            amountReduce = 4;
        }
        else if (UserPrefs.currentLevel > 19)
        {
            amountReduce = 5;
        }
        else
        {
            amountReduce = 1f;
        }

        if (health > 0)
        {
            health -= amountReduce;
        }
        if (health <= 0)
        {
            Death();
        }

        SingletonForScripts<References>.Instance._eventHandlerHUD.UpdateHealth(health, maxHealth);
    }

    /// <summary>
    /// Subtracts the given amount while health is above zero. If the player is not attacking and
    /// the Robo's "motion" is 0, it raises hit, and ResetHit clears it 2 s later; while hit is set,
    /// no new latch is scheduled.
    /// </summary>
    public void ReducePlayerHealth(float decrement)
    {
        if (health > 0)
        {
            health -= decrement;

            if (!Variables.isAttack && SingletonForScripts<References>.Instance.RoboAnimator.GetFloat("motion") == 0f && hit == false)
            {
                hit = true;
                Invoke("ResetHit", 2f);
            }
        }
        if (health <= 0)
        {
            Death();
        }

        SingletonForScripts<References>.Instance._eventHandlerHUD.UpdateHealth(health, maxHealth);
    }

    private void ResetHit()
    {
        hit = false;
    }
}

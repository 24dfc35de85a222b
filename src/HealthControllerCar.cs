/*
 * Keeps health for a player car: bullets tagged "Bullet" damage it only when this object is tagged
 * "Player". A collision costs 1.8 and a trigger costs 1. ReduceHealth and ReducePlayerHealth apply
 * amounts chosen by level and report through UpdateHealthEnemy, while the bullet paths use
 * UpdateHealth. Death hands a loss to the main camera's GameOverManager.LevelFail, and FillHealth
 * restores the maxHealth captured in Start.
 */
using UnityEngine;

/// <summary>
/// Car health with the same rule: health drops only while above zero, and Death runs on the hit
/// that uses it up and on every later hit.
/// </summary>
public class HealthControllerCar : MonoBehaviour {
    public float health;
    public float maxHealth;
    private Animator animator;

    private void Start()
    {
        maxHealth = health;
        getHud();
    }

    void getHud()
    {
    }

    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "Bullet" && this.gameObject.tag == "Player")
        {
            if (SingeltonBase<GameManager>.Instance.GetCurrentGameState().Equals(GameManager.GameState.GAMEPLAY))
            {
                SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.PLAYERHITSOUND);
            }

            if (health > 0)
            {
                health -= 1.8f;
            }
            if (health <= 0)
            {
                Death();
            }
            SingletonForScripts<References>.Instance._eventHandlerHUD.UpdateHealth(health, maxHealth);


            if (collision.gameObject.name.Contains("Laser"))
            {
                GameObject clone = (GameObject)Instantiate(Resources.Load("Effects/Sparks"), collision.transform.position, Quaternion.identity);
                Destroy(clone, 2f);
            }

            // Particle systems are looked up by child name and replayed in place, so they are not
            // spawned. Each runs only when the named child exists.
            if (collision.gameObject.name.Contains("Alien-Bullet") && transform.Find("ElectricBallHitEffect"))
            {
                transform.Find("ElectricBallHitEffect").GetComponent<ParticleSystem>().Play();
            }

            if (collision.gameObject.name.Contains("FireBall") && transform.Find("FireBallAfterEffect"))
            {
                transform.Find("FireBallAfterEffect").GetComponent<ParticleSystem>().Play();
            }
        }
    }

    public void ReduceHealth()
    {
        animator = transform.gameObject.GetComponent<Animator>();

        float amountReduce = 0f;

        // Tiers by level: below 9 costs 8; 9–18 costs 10; 19–28 costs 13; 29–38 costs 18; 39 and
        // above costs 20. Example: at level 20, health 50 drops to 37.
        if (UserPrefs.currentLevel < 9)
        {
            amountReduce = 8f;
        }
        else if (UserPrefs.currentLevel < 19)
        {
            amountReduce = 10f;
        }
        else if (UserPrefs.currentLevel < 29)
        {
            amountReduce = 13f;
        }
        else if (UserPrefs.currentLevel < 39)
        {
            amountReduce = 18f;
        }
        else
        {
            amountReduce = 20f;
        }


        if (health > 0)
        {
            health -= amountReduce;
        }
        if (health <= 0)
        {
            Death();
        }
        SingletonForScripts<References>.Instance._eventHandlerHUD.UpdateHealthEnemy(health, maxHealth);
    }

    public void Death()
    {
        // Only a "Player"-tagged object triggers the loss. On any other object, health still drops
        // and the enemy bar updates, but nothing else happens.
        if (transform.gameObject.tag == "Player")
        {
            
            Debug.Log("Dead");

            Camera.main.GetComponent<GameOverManager>().LevelFail();

        }
    }

    /// <summary>
    /// Restores health without calling the HUD, so the bar shows the old value until the next
    /// damage update.
    /// </summary>
    public void FillHealth()
    {
        health = maxHealth;
    }

    void OnTriggerEnter(Collider collide)
    {
        if (collide.CompareTag("Bullet") && this.gameObject.tag == "Player")
        {
            if (SingeltonBase<GameManager>.Instance.GetCurrentGameState().Equals(GameManager.GameState.GAMEPLAY))
            {
                SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.PLAYERHITSOUND);
            }
            // Each bullet trigger costs exactly 1, and the bullet is destroyed afterwards.
            if (health > 0)
            {
                health--;
            }
            if (health <= 0)
            {
                Death();
            }
            GameObject go = (GameObject)Instantiate(Resources.Load("Effects/Sparks"), transform.position, Quaternion.identity);
            Destroy(go, 2f);
            SingletonForScripts<References>.Instance._eventHandlerHUD.UpdateHealth(health, maxHealth);
            Destroy(collide.gameObject);
        }
    }

    public void ReducePlayerHealth()
    {
        float amountReduce = 0f;

        if (UserPrefs.currentLevel < 4)
        {
            amountReduce = 3;
        }

        // The amounts in effect: below 9 costs 6; 9–18 costs 3; 19–28 costs 5; 29–38 costs 6; 39
        // and above costs 8. Example: at level 2, health 20 drops to 14.
        if (UserPrefs.currentLevel < 9)
        {
            amountReduce = 6f;
        }
        else if (UserPrefs.currentLevel < 19)
        {
            amountReduce = 3f;
        }
        else if (UserPrefs.currentLevel < 29)
        {
            amountReduce = 5f;
        }
        else if (UserPrefs.currentLevel < 39)
        {
            amountReduce = 6f;
        }
        else
        {
            amountReduce = 8f;
        }


        if (health > 0)
        {
            health -= amountReduce;
        }
        if (health <= 0)
        {
            Death();
        }
        SingletonForScripts<References>.Instance._eventHandlerHUD.UpdateHealthEnemy(health, maxHealth);

    }
}

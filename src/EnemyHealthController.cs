using UnityEngine;

/// <summary>
/// Robot health. Each hit shows on the HUD's enemy bar; at zero the robot scores by its tag,
/// asks References for a respawn and is destroyed.
/// </summary>
public class EnemyHealthController : MonoBehaviour
{
    public int health = 100;
    private int totalHealth;
    bool dead;

    void Start()
    {
        // The starting health is kept so the HUD bar can show current health against it.
        totalHealth = health;
    }

    public void ReduceHealthEnemy(int damage)
    {
        // A dead robot takes no more strikes: respawn and scoring run once, and its bar stays off.
        if (dead)
        {
            return;
        }
        health -= damage;
        SingletonForScripts<References>.Instance._eventHandlerHUD.enemy_health_bar.SetActive(true);
        SingletonForScripts<References>.Instance._eventHandlerHUD.setEnemyHealth(health, totalHealth);
        if (health <= 0)
        {
            dead = true;
            SingletonForScripts<References>.Instance.ReInstantiateNpc(gameObject.name.Replace("(Clone)", string.Empty));
            SingletonForScripts<References>.Instance._eventHandlerHUD.enemy_health_bar.SetActive(false);
            SingletonForScripts<References>.Instance._pointsmanager.updateScoreTagBased(transform.tag);
            Destroy(gameObject);
        }
    }
}

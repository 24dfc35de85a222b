/*
 * Drives an enemy robot that waits 10 seconds after Start and then faces, chases and shoots at the
 * player held in References. Awake starts a once-per-second PlayerFollow that sets the
 * NavMeshAgent destination only while the robot is in its running state, which Update switches by
 * distance. Firing runs in bursts: RobotFiring counts a 4-second timer down, then stops the guns
 * and schedules ResetShootingTimerAndToggleShooting 4 seconds later to restart them. A static flag
 * shared by every robot gates that restart.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

public class NPCRobotMovement : MonoBehaviour
{
    [ReadOnly]
    public NavMeshAgent agent;
    public GameObject[] hit_effects;
    public bool Player_WithInArea = true;
    public bool PlayerShoot = true;

    public Transform shootPosition;
    public Transform shootPosition1;

    public ParticleSystem leftGun;
    public ParticleSystem rightGun;
    public Animation animation;

    public GameObject ShootEffect;
    public GameObject ShootEffect2;
    public Animation[] gunsAnimationComponent;
    private Ray ray1;
    private RaycastHit hit;
    private RaycastHit hit1;
    /// <summary>
    /// True while the Run01 animation is playing. PlayerFollow moves the agent only then, and
    /// Update stops turning the robot to face the player while it is set.
    /// </summary>
    private bool animationToggle;
    private float fireTimer;
    /// <summary>
    /// This is static, so one robot passing its 10-second wait sets it for all robots, and any
    /// robot's Awake clears it.
    /// </summary>
    public static bool isEnemyActive;

    private Vector3 direction;
    private Quaternion look;
    private int randomNumber;

    private Vector3 difference;
    private Quaternion lookAt;
    private AudioSource audioSource;

    /// <summary>
    /// Seconds left in the current firing burst. toggleShooting is true while the guns are paused
    /// and makes RobotFiring return at once.
    /// </summary>
    private float shootingTimer;
    private bool toggleShooting;
    private float agentSpeed;

    private float startTime;
    private float elapsedTime;

    private void Awake()
    {
        isEnemyActive = false;
        agent = transform.GetComponent<NavMeshAgent>();
        agentSpeed = agent.speed;
        InvokeRepeating("PlayerFollow", 0, 1f);
    }

    void Start()
    {
        startTime = Time.time;
        audioSource = GetComponent<AudioSource>();
        animation.CrossFade("Idle01");
        fireTimer = 10f;
        shootingTimer = 4f;
        toggleShooting = false;
    }

    void Update()
    {
        elapsedTime = Time.time - startTime;
        // Until 10 seconds pass the robot stays idle: animationToggle is still false, so
        // PlayerFollow sets no destination.
        if (elapsedTime >= 10f)
        {
            isEnemyActive = true;
            if (SingletonForScripts<References>.Instance.isLevelEnded)
            {
                audioSource.Stop();
                leftGun.Stop();
                rightGun.Stop();
                // Marks firing as paused so RobotFiring does nothing, matching the stopped guns
                // and hidden effects.
                toggleShooting = true;
                ShootEffect.SetActive(false);
                ShootEffect2.SetActive(false);
                return;
            }

            if (PlayerShoot && SingletonForScripts<References>.Instance.player &&
                SingletonForScripts<References>.Instance.player.GetComponent<PlayerController>().isDead
                == false
                )
            {
                RobotFiring();
            }

            if (!animationToggle)
            {
                transform.LookAt(SingletonForScripts<References>.Instance.player.transform);
                transform.localEulerAngles = new Vector3(0f, transform.localEulerAngles.y, 0f);
            }

            // With stoppingDistance 3 the threshold is 4. Closer than 4 while running switches to
            // Idle01. Farther than 4 while idle, with Player_WithInArea set, switches to Run01. At
            // exactly 4 nothing changes.
            if (Vector3.Distance(transform.position, SingletonForScripts<References>.Instance.player.transform.position) <
                agent.stoppingDistance + 1f && animationToggle)
            {
                animation.CrossFade("Idle01");
                animationToggle = false;
            }
            else if (Vector3.Distance(transform.position, SingletonForScripts<References>.Instance.player.transform.position) >
                     agent.stoppingDistance + 1f && Player_WithInArea && !animationToggle)
            {
                animation.CrossFade("Run01");
                animationToggle = true;
            }
        }
    }

    void PlayerFollow()
    {
        if (agent.isActiveAndEnabled && animationToggle)
            agent.SetDestination(SingletonForScripts<References>.Instance.player.transform.position);
    }

    private void RobotFiring()
    {
        if (toggleShooting)
            return;

        shootingTimer -= Time.deltaTime;

        if (shootingTimer < 0f)
        {
            leftGun.Stop();
            rightGun.Stop();
            toggleShooting = true;
            ShootEffect.SetActive(false);
            ShootEffect2.SetActive(false);
            Invoke("ResetShootingTimerAndToggleShooting", 4f);
        }

        ray1.origin = shootPosition1.position;
        direction = SingletonForScripts<References>.Instance.player.transform
                        .Find("TargetPlayerPoint")
                        .transform.position -
                    shootPosition1.position;
        ray1.direction = direction;

        // Damage applies only when the first thing the ray hits, cast from shootPosition1 toward
        // the player's TargetPlayerPoint child, is tagged Player.
        if (Physics.Raycast(ray1, out hit1))
        {
            Debug.DrawLine(ray1.origin, hit1.point);
            if (hit1.transform.CompareTag("Player"))
            {
                // Random.Range with ints excludes the upper bound, so it returns 0 to 3 and a 3
                // gives a one-in-four chance per frame. At 60 frames per second that averages 15
                // hits of 0.1 health each second.
                randomNumber = Random.Range(0, 4);
                if (randomNumber == 3)
                {
                    randomNumber = Random.Range(0, hit_effects.Length);
                    Destroy(Instantiate(hit_effects[randomNumber], SingletonForScripts<References>.Instance.player.transform.position + new Vector3(0f, Random.Range(1.8f, 3.5f), 0f), Quaternion.identity),
                            0.3f);
                    SingletonForScripts<References>.Instance._playerHealthController.ReducePlayerHealth(0.1f);
                    if (UserPrefs.isSound)
                    {
                        SingeltonBase<SoundManager>.Instance.BulletImpactSound();
                    }
                }
            }
        }
    }

    private void ResetShootingTimerAndToggleShooting()
    {
        // If the flag is false the guns stay off and nothing schedules this call again.
        if (isEnemyActive)
        {
            shootingTimer = 4f;
            ShootEffect.SetActive(true);
            ShootEffect2.SetActive(true);
            toggleShooting = false;
            if (UserPrefs.isSound)
            {
                audioSource.Play();
            }
            leftGun.Play();
            rightGun.Play();
        }
    }

    private void LookTowardsPlayer()
    {
        difference = SingletonForScripts<References>.Instance.player.transform.position - transform.position;
        lookAt = Quaternion.LookRotation(difference);
        // The quaternion's x and z components are cleared before blending. A Slerp factor of
        // Time.deltaTime moves only a small part of the way toward the player each frame.
        lookAt.x = lookAt.z = 0f;
        transform.rotation = Quaternion.Slerp(transform.rotation, lookAt, Time.deltaTime);
    }
}

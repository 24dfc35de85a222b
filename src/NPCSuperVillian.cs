/*
 * Drives an enemy that waits ten seconds after Start and then acts on each fixed step outside the
 * camera rotation state. It chases the player on a NavMesh while the player is between the attack
 * range and the movement range, and fights once the player is inside the attack range. Attacks
 * reduce player health and set animator parameters, and the enemy HUD health bar is refreshed in
 * range and hidden once on leaving it. Animation events call back to play hit effects and damage
 * the player. ReduceHeath handles death by respawning, scoring and ragdolling.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

public class NPCSuperVillian : MonoBehaviour {
	public float movementEyeRange = 100f;
	public float AttackEyeRange = 6f;
	public float health = 100f;
	/// <summary>
	/// Starting health captured in Start, used as the maximum when the HUD bar shows current health
	/// against it.
	/// </summary>
	private float totalHealth;

	private NavMeshAgent navmeshAgent;
	private Animator animator;
	private Rigidbody rigidbody;
	HealthController player_health_controller;
	RagdollObjectRefrence ragdoll_object_reference;

	[HideInInspector] public Transform target;
	Transform hit_effect_transform;
	Vector3 difference;
	Quaternion lookAt;

	private float attack_time;
	private int random_number;
	public GameObject[] hit_effects;
	
	/// <summary>
	/// Set after the HUD bar is hidden so it is hidden only once per exit from attack range;
	/// cleared again on every step in attack range.
	/// </summary>
	bool disableHealthBarOnce;

	void Start () {
		startTime = Time.time;
		
		totalHealth = health;
		disableHealthBarOnce = false;

		navmeshAgent = GetComponent<NavMeshAgent>();
		animator = GetComponent<Animator>();
		ragdoll_object_reference = GetComponent<RagdollObjectRefrence>();
		hit_effect_transform = transform.Find("hit_effect_transform").transform;
	}
	
	private float startTime;
	private float elapsedTime;

	void FixedUpdate () {
		// Measured from Start, so an enemy started at 5 s begins acting at 15 s.
		elapsedTime = Time.time - startTime;
		if (elapsedTime >= 10.0f && 
			SingeltonBase<GameManager>.Instance.currentGameState != GameManager.GameState.CAMERAROTATION)
		{
			MovingEye ();
			AttackEye ();
		}
	}

	void MovingEye() {
		// Chases only in the band strictly between AttackEyeRange and movementEyeRange, 6 and 100
		// by default; at 6 or closer AttackEye takes over and the agent keeps its last
		// destination.
		if (Vector3.Distance (transform.position, SingletonForScripts<References>.Instance.player.position) < movementEyeRange &&
			Vector3.Distance (transform.position, SingletonForScripts<References>.Instance.player.position) > AttackEyeRange) {
			if (!target) {
				target = SingletonForScripts<References>.Instance.player;
			}
			Movement ();
		}
	}

	/////////////////////////Movement/////////////////
	void Movement() {
		// The run flag is set before the agent check, so the animation still plays when the agent
		// is disabled; nothing in this class clears isRun.
		animator.SetBool("isRun", true);
        if (!this.navmeshAgent.isActiveAndEnabled)
        {
            return;
        }
		navmeshAgent.SetDestination(target.position);
	}

	bool DestinationReached() {
		if (Vector3.Distance (navmeshAgent.destination, transform.position) < 1) {
			return true;
		}
		return false;
	}

	void AttackEye() {
		if (Vector3.Distance (transform.position, SingletonForScripts<References>.Instance.player.position) < AttackEyeRange) {
            this.Attack();
            if (SingletonForScripts<References>.Instance._eventHandlerHUD) {
                disableHealthBarOnce = false;
                SingletonForScripts<References>.Instance._eventHandlerHUD.UpdateHealthEnemy(health, totalHealth);
            }
		} else if(SingletonForScripts<References>.Instance._eventHandlerHUD && disableHealthBarOnce == false) {
			SingletonForScripts<References>.Instance._eventHandlerHUD.enemy_health_bar.SetActive(false);
			disableHealthBarOnce = true;
		}
	}
	
	/////////////Attack Anim///////////
	void Attack() {
		// attack_time starts at 0, so the first step in range attacks at once; after that it
		// counts down from 3, giving an attack about every three seconds of in-range steps.
		attack_time -= Time.deltaTime;
		if (attack_time < 0f) {
			transform.LookAt(SingletonForScripts<References>.Instance.player.position);
			SingletonForScripts<References>.Instance.smooth_follow.isFightSequence = true;

			if (!player_health_controller) {
				player_health_controller = SingletonForScripts<References>.Instance.player.GetComponent<HealthController>();
			}
			// A car player has no HealthController: its blow comes from PlayerGotHitAnimAndDecreaseHealth.
			if (player_health_controller) {
				player_health_controller.ReducePlayerHealth();
			}

			attack_time = 3f;
			animator.SetBool("isAttack", true);
			// Integer Random.Range excludes its maximum, so AttackFactor is 0, 1 or 2.
			random_number = Random.Range(0, 3);
			animator.SetFloat("AttackFactor", random_number);
		}
	}

	////////////////////Called By Animations////////////////
	public void PlayerGotHitAnimAndDecreaseHealth() {
		// While the shared Variables.isAttack flag is false, a hit plays a human sound and, on
		// devices reporting more than 1500 MB of memory, spawns a random hit effect 1.8 to 3.5
		// units above the player that is destroyed after 0.3 s.
		if (!Variables.isAttack) {
			SingeltonBase<SoundManager>.Instance.playHumanSound(1);
			if (SystemInfo.systemMemorySize > 1500) {
				random_number = Random.Range (0, hit_effects.Length);
				Destroy (Instantiate (hit_effects [random_number], 
				                     SingletonForScripts<References>.Instance.player.transform.position +
				                     new Vector3 (0f, Random.Range (1.8f, 3.5f), 0f), Quaternion.identity), 0.3f);
			}
		}
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.PUNCHSOUND);
		
		if (SingletonForScripts<References>.Instance.player.GetComponent<HealthController>()) {	
			if (!player_health_controller) {
				player_health_controller = SingletonForScripts<References>.Instance.player.parent.GetComponent<HealthController> ();
			}
			player_health_controller.ReducePlayerHealth();
		}
		
		// A player carrying HealthControllerCar takes damage here and gets a hit effect at its own
		// position with no memory check.
		if (SingletonForScripts<References>.Instance.player.GetComponent<HealthControllerCar>()) {
			SingletonForScripts<References>.Instance.player.GetComponent<HealthControllerCar>().ReducePlayerHealth();
			
			random_number = Random.Range (0, hit_effects.Length);
			Destroy (Instantiate (hit_effects [random_number], 
			SingletonForScripts<References>.Instance.player.transform.position, Quaternion.identity), 0.3f);
		}
	}

	bool dead;

	public void ReduceHeath(float decrementFactor) {
		
		health = health - decrementFactor;
		// Health must drop below zero, so a hit leaving exactly 0 does not kill; dead stops later
		// hits from repeating the respawn, score and ragdoll steps during the 1 s before Destroy
		// takes effect.
		if (health < 0f && !dead) {
			dead = true;
			// The respawn request passes the object name without the (Clone) suffix that Unity
			// adds to instantiated copies.
			SingletonForScripts<References>.Instance.ReInstantiateNpc(gameObject.name.Replace("(Clone)", string.Empty));
			Destroy(gameObject,1f);
			SingletonForScripts<References>.Instance._eventHandlerHUD.enemy_health_bar.SetActive(false);
			SingletonForScripts<References>.Instance._pointsmanager.updateScoreTagBased(transform.tag);
			ragdoll_object_reference.ActivateRagdoll();
		}
	}
}

/*
 * Handles the creature's pounce, bite, tail, fire and stomp attacks. It sets the "attack" integer
 * on the shared dragon Animator, spawns effect prefabs and chains later steps with Invoke and a
 * coroutine. AttackFire and BiteAttack take a tagged collider from an overlap sphere, hold it in
 * CurrrentCollider and freeze its movement components. ResetAttack or ChewAndSpit then request an
 * area hit and set turn, and the next LateUpdate faces the target and clears it, so KillEnemy only
 * sees the held target between the grab and that LateUpdate. tailAttack sets Variables.isAttack,
 * which is cleared by HideGun at the end of the chain Fire → GunAnimation → HideGun.
 */
using UnityEngine;
using System.Collections;

public class DinoAttackController : MonoBehaviour
{
	#region "Private variable"
	/// <summary>
	/// Particle systems restarted, not spawned, by LeaveRightFootPrint and LeaveLeftFootPrint on
	/// each step.
	/// </summary>
	[SerializeField]
	private ParticleSystem RightFootPrint, LeftFootPrint;

	#endregion
	#region "PublicVariable"
	public GameObject stompEffect;
	public GameObject stompEffect2;
	public GameObject tailtrail;
	public Transform stompAttackTransform;
	public Transform stompAttackTransform2;
	/// <summary>
	/// EmptyBody moves between BodyParent and RootParent; its local pose under RootParent is saved
	/// in the fields below.
	/// </summary>
	public Transform EmptyBody,BodyParent,RootParent;
	public GameObject FirePosition1;
	public Transform headOfCroc;
	public GameObject ShoulderPosition1, CrawlPosition1;
	public GameObject ShoulderPosition2, CrawlPosition2;
	#endregion
	/// <summary>
	/// Written only by SetEmptyBodyParent; if RemoveEmptyBodyParent runs first, EmptyBody gets zero
	/// local position and rotation.
	/// </summary>
	Vector3 emptybodylastPosition,emptybodylastRotation;
	/// <summary>
	/// Target held between an attack and the next LateUpdate that consumes turn; null means the
	/// next attack searches again.
	/// </summary>
	Collider CurrrentCollider;
	Collider[] allColliders;
	public GameObject attackPoint;
	/// <summary>
	/// Set when an attack resolves and cleared by the next LateUpdate.
	/// </summary>
	bool turn;
	public GameObject gun;
	public GameObject pounceEffect1;
	public GameObject pounceEffect2;


	// Use this for Attack if player have dino bot
	public void AttackFire()
	{

		// The pounce effect plays on every call, whether or not a target is found.
		PounceAttack ();
		if (CurrrentCollider == null) {
			// Searches only when no target is held, in a sphere of radius 20 centred 2 units ahead
			// of the parent; BiteAttack uses radius 3.
			allColliders = Physics.OverlapSphere (transform.parent.position + transform.parent.forward * 2f, 20);
			foreach (Collider closeCollider in allColliders) {
				// The first collider in the returned array with one of the four tags is taken; no
				// distance comparison is made.
				if (closeCollider.CompareTag ("Enemy") || closeCollider.CompareTag ("Robot") || closeCollider.CompareTag ("TrafficCar") || closeCollider.CompareTag ("SuperVillian")) {
					CurrrentCollider = closeCollider;
					// Each movement or AI component present is turned off so the target stays put;
					// TrafficAI is stopped through its active field instead of enabled. Nothing in
					// this class turns them back on.
					if (CurrrentCollider.GetComponent<NPCSuperVillian> ()) {
						CurrrentCollider.GetComponent<NPCSuperVillian> ().enabled = false;
					}
					if (CurrrentCollider.GetComponent<BehaviorDesigner.Runtime.BehaviorTree> ()) {
						CurrrentCollider.GetComponent<BehaviorDesigner.Runtime.BehaviorTree> ().enabled = false;
					}
					if (CurrrentCollider.GetComponent<NPCRobotMovement> ()) {
						CurrrentCollider.GetComponent<NPCRobotMovement> ().enabled = false;
					}
					if (CurrrentCollider.GetComponent<UnityEngine.AI.NavMeshAgent> ()) {
						CurrrentCollider.GetComponent<UnityEngine.AI.NavMeshAgent> ().enabled = false;
					}
					if (CurrrentCollider.GetComponent<WanderingAI> ()) {
						CurrrentCollider.GetComponent<WanderingAI> ().enabled = false;
					}
					if (CurrrentCollider.GetComponent<TrafficAI> ()) {
						CurrrentCollider.GetComponent<TrafficAI> ().active = false;
					}

					SingletonForScripts<References>.Instance.DragonAnimator.SetInteger ("attack", 1);
					// With a target the reset waits 1 s; without one it waits 0.3 s.
					Invoke ("ResetAttack", 1f);
					return;
				} 
			}
		} 

		// Reached when nothing tagged is in range or a target was already held; the same animation
		// plays with the shorter reset.
		SingletonForScripts<References>.Instance.DragonAnimator.SetInteger ("attack", 1);
		Invoke ("ResetAttack", 0.3f);

		return;
	}
	void ResetAttack()
	{
		// Ends the animation, hits everything within radius 3 and lets LateUpdate face and release
		// the target.
		SingletonForScripts<References>.Instance.DragonAnimator.SetInteger ("attack", 0);
		AttackTarget (3);
		turn = true;
	}
	// Use this for Attack if player have Robot
	public void BiteAttack()
	{

		if (CurrrentCollider == null) {
			// Radius 3, so only close targets can be grabbed.
			allColliders = Physics.OverlapSphere (transform.parent.position + transform.parent.forward * 2f, 3);
			foreach (Collider closeCollider in allColliders) {
				if (closeCollider.CompareTag ("Enemy") || closeCollider.CompareTag ("Robot") || closeCollider.CompareTag ("TrafficCar") || closeCollider.CompareTag ("SuperVillian")) {
					CurrrentCollider = closeCollider;
					if (CurrrentCollider.GetComponent<NPCSuperVillian> ()) {
						CurrrentCollider.GetComponent<NPCSuperVillian> ().enabled = false;
					}
					if (CurrrentCollider.GetComponent<BehaviorDesigner.Runtime.BehaviorTree> ()) {
						CurrrentCollider.GetComponent<BehaviorDesigner.Runtime.BehaviorTree> ().enabled = false;
					}
					if (CurrrentCollider.GetComponent<NPCRobotMovement> ()) {
						CurrrentCollider.GetComponent<NPCRobotMovement> ().enabled = false;
					}
					if (CurrrentCollider.GetComponent<UnityEngine.AI.NavMeshAgent> ()) {
						CurrrentCollider.GetComponent<UnityEngine.AI.NavMeshAgent> ().enabled = false;
					}
					if (CurrrentCollider.GetComponent<WanderingAI> ()) {
						CurrrentCollider.GetComponent<WanderingAI> ().enabled = false;
					}
					if (CurrrentCollider.GetComponent<TrafficAI> ()) {
						CurrrentCollider.GetComponent<TrafficAI> ().active = false;
					}

					SingletonForScripts<References>.Instance.DragonAnimator.SetInteger ("attack", 5);

					// Parenting to headOfCroc makes the victim follow the mouth while it is
					// chewed.
					CurrrentCollider.transform.parent = headOfCroc;
					Instantiate (stompEffect2, CurrrentCollider.transform.position, Quaternion.identity);
					// The victim is released after 1.5 s; until then CurrrentCollider stays held.
					StartCoroutine (ChewAndSpit(CurrrentCollider.transform));

					return;
				}  
			}
		}

		// With no prey the bite still plays, but turn is not set, so no facing step follows.
		SingletonForScripts<References>.Instance.DragonAnimator.SetInteger ("attack", 5);
		return;
	}

	IEnumerator ChewAndSpit(Transform victum)
	{
		yield return new WaitForSeconds (1.5f);
		// The victim may have been destroyed during the wait; Unity's null check skips the
		// unparenting then.
		if(victum)
		{
			// Setting parent to null keeps its world position, so it drops where the mouth was.
			victum.parent = null;
		} 
		AttackTarget (3);
		turn = true;
	}


	#region "Used to play tail attack"

	// Use this for tail attack
	public void tailAttack()
	{
		// Variables.isAttack acts as a lock: repeat calls do nothing until HideGun clears it.
		if (Variables.isAttack) {
			return;
		}
		Variables.isAttack = true;
		if (FindObjectOfType<PlayerController> ()) {
			FindObjectOfType<PlayerController> ().isBusy = true;
		}

		gun.SetActive (true);
		// The gun is shown first; the tail animation (attack 3) starts 0.3 s later.
		Invoke ("StartAttackAnimation",0.3f);

	}
	void StartAttackAnimation()
	{
		SingletonForScripts<References>.Instance.DragonAnimator.SetInteger ("attack", 3);
	}
	void GunAnimation()
	{
		// Plays the gun's reverse tween, then hides it after 0.5 s.
		gun.GetComponent<ITweenMagic> ().PlayReverseWorldMovement ();
		Invoke ("HideGun",0.5f);
	}
	void HideGun()
	{
		gun.SetActive (false);
		// Releases the lock and the player's busy flag set in tailAttack.
		Variables.isAttack = false;
		if (FindObjectOfType<PlayerController> ()) {
			FindObjectOfType<PlayerController> ().isBusy = false;
		}
	}
	#endregion

	#region "User to play Fire attack"


	// Use this for fire attack
	public void SimpleAttack()
	{
		// Only raises the flag; FixedUpdate does the throttled firing.
		isFiring = true;
	}

	// Use this to Stop fire effect
	public void StopSimpleAttack()
	{
		isFiring = false;
	}
	#endregion

	/// <summary>
	/// isFiring, currentTime and delay throttle the shoulder blasts in FixedUpdate.
	/// </summary>
	bool isFiring=false;
	float currentTime = 0.0f;
	public float delay = 0.5f;

	void FixedUpdate() 
	{
		if(isFiring)
		{
			// currentTime starts at 0, so the first step fires at once. With delay 0.5 and a blast
			// at Time.time 10, currentTime becomes 10.5 and steps before then spawn nothing.
			if (Time.time > currentTime)
			{
				currentTime = Time.time + delay;
				Instantiate (Resources.Load ("Effects/ShoulderBlast"), ShoulderPosition1.transform.position,  ShoulderPosition1.transform.rotation);
				Instantiate (Resources.Load ("Effects/ShoulderBlast"), ShoulderPosition2.transform.position,  ShoulderPosition2.transform.rotation);

				SingeltonBase<SoundManager>.Instance.playOtherSound (2);
			}
		}

	}

	public void Fire()
	{
		SingeltonBase<SoundManager>.Instance.playPlayerSound(1);
		Instantiate (Resources.Load ("Effects/MouthBlast"), FirePosition1.transform.position, FirePosition1.transform.rotation);
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.ALIENBULLET1);
		SingeltonBase<SoundManager>.Instance.PlaySound();
		// GunAnimation runs 0.4 s later and HideGun 0.5 s after that, so the lock clears about 0.9
		// s after Fire.
		Invoke ("GunAnimation", 0.4f);
	}

	void SecondFireBall()
	{
		Instantiate (Resources.Load ("Effects/MouthBlast"), FirePosition1.transform.position, FirePosition1.transform.rotation);
	}

	#region Dino Bot Attacks like Simple Blast Attack
	public void FireNew()
	{

		SingeltonBase<SoundManager>.Instance.playPlayerSound(1);

		// One unthrottled volley from both shoulders, unlike the repeating FixedUpdate fire.
		Instantiate (Resources.Load ("Effects/ShoulderBlast"), ShoulderPosition1.transform.position, ShoulderPosition1.transform.rotation);
		Instantiate (Resources.Load ("Effects/ShoulderBlast"), ShoulderPosition2.transform.position, ShoulderPosition2.transform.rotation);

	}
	#endregion


	#region Dino Bot Attacks like Simple Blast Attack

	public void FireCrawl()
	{

		SingeltonBase<SoundManager>.Instance.playPlayerSound(1);

		// Each crawl position gets a bullet effect and a muzzle effect.
		Instantiate (Resources.Load ("Effects/BulletEffect"), CrawlPosition1.transform.position, CrawlPosition1.transform.rotation);
		Instantiate (Resources.Load ("Effects/ShoulderFire"), CrawlPosition1.transform.position, CrawlPosition1.transform.rotation);
		Instantiate (Resources.Load ("Effects/BulletEffect"), CrawlPosition2.transform.position, CrawlPosition2.transform.rotation);
		Instantiate (Resources.Load ("Effects/ShoulderFire"), CrawlPosition2.transform.position, CrawlPosition2.transform.rotation);
	}

	#endregion


	#region "User to Work With Press Attack"


	// Use this to start pounce effect
	public void PounceAttack()
	{		
		pounceEffect1.SetActive (true);
		pounceEffect2.SetActive (true);
		// Pounce effects stay visible for 0.8 s.
		Invoke ("DeactivatePounceEffect", 0.8f);
	}

	void DeactivatePounceEffect()
	{
		pounceEffect1.SetActive (false);
		pounceEffect2.SetActive (false);
	}
	#endregion

	#region "Used to play sound effect"
	// Use this for right footprint
	public void LeaveRightFootPrint()
	{
		if (UserPrefs.isSound) {
			SingeltonBase<SoundManager>.Instance.playPlayerSound (0);
		}
		// Stop then Play restarts the system, so each step emits afresh even if the last one is
		// still playing.
		RightFootPrint.Stop ();
		RightFootPrint.Play();

	}
	// Use this for left footprint
	public void LeaveLeftFootPrint()
	{
		if (UserPrefs.isSound) {
			SingeltonBase<SoundManager>.Instance.playPlayerSound (0);
		}
		LeftFootPrint.Stop ();
		LeftFootPrint.Play ();
	}
	#endregion 
	public void StompEffect()
	{
		// The stomp effect is spawned at stompAttackTransform and not destroyed here.
		Instantiate (stompEffect, stompAttackTransform.position, Quaternion.identity);
	}

	public void TailEffect()
	{
		tailtrail.SetActive (true);
		Invoke ("HideTailTrail", 1f);
	}
	void HideTailTrail()
	{
		tailtrail.SetActive (false);
	}


	/// <summary>
	/// Used to Activate Simple Stomp
	/// </summary>
	///
	public void SimpleStomp()
	{
		
		// Plays the sound state, hits within radius 5, calls the camera shake hook and shows the
		// tail trail for 1 s.
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.LEVELUPSOUND);
		AttackTarget (5);

		CameraShakeOnStompAttack ();
		TailEffect ();
	}

	void AttackTarget(int attackRange)
	{
		// Every area hit uses the STOMP type; only the radius varies: 3 after pounce or bite, 5
		// for SimpleStomp, 15 in KillEnemy.
		SingletonForScripts<References>.Instance._npcDetectionManager.AttackTarget (Constants.AttackType.STOMP, attackRange);
	}



	public void CameraShakeOnStompAttack()
	{
	}

	// Use this to Set Parent of Empty body
	public void SetEmptyBodyParent()
	{
		// Saves the pose before reparenting so RemoveEmptyBodyParent can put EmptyBody back
		// exactly under RootParent.
		emptybodylastPosition = EmptyBody.transform.localPosition;
		emptybodylastRotation = EmptyBody.transform.localEulerAngles;
		EmptyBody.SetParent (BodyParent);
	}

	// Use this to remove Empty body parent when player drive other robot
	public void RemoveEmptyBodyParent()
	{
		EmptyBody.SetParent (RootParent);
		// SetParent keeps the world pose, so the saved local values are written back afterwards.
		EmptyBody.transform.localPosition = emptybodylastPosition;
		EmptyBody.transform.localEulerAngles = emptybodylastRotation;
	}
	void LateUpdate()
	{
		// The dragon faces a target that is still there, then the held collider is cleared, so the
		// next attack searches again.
		if (turn) {
			if (CurrrentCollider != null) {
				if (CurrrentCollider.CompareTag ("Enemy") || CurrrentCollider.CompareTag ("Robot") || CurrrentCollider.CompareTag ("TrafficCar") || CurrrentCollider.CompareTag("SuperVillian")) {
					Vector3 normalDirection = CurrrentCollider.gameObject.transform.position - transform.parent.position;
					Quaternion Rotation = Quaternion.LookRotation (normalDirection);
					transform.parent.localEulerAngles = new Vector3 (-Rotation.eulerAngles.z, Rotation.eulerAngles.y, Rotation.eulerAngles.x);
					// LookAt aims at the target, then the next line keeps only yaw so the parent
					// stays upright.
					transform.parent.transform.LookAt (CurrrentCollider.gameObject.transform);
					transform.parent.localEulerAngles = new Vector3 (0, transform.parent.localEulerAngles.y, 0);
				}
			}
			// Turn and target are cleared even when the target was destroyed or retagged.
			turn = false;
			CurrrentCollider = null;
		}
	}

	public void KillEnemy()
	{
		// A pounce with nothing in range holds no target: it only releases the attack lock.
		if (CurrrentCollider == null) {
			Variables.isAttack = false;
		} else if (CurrrentCollider.gameObject.CompareTag ("SuperVillian")) {
			// Villains lose 50 health, get the GotHit animator flag and show a random hit effect
			// that is destroyed after 0.3 s.
			CurrrentCollider.gameObject.GetComponent<NPCSuperVillian>().ReduceHeath(50);
			CurrrentCollider.gameObject.GetComponent<Animator>().SetBool("GotHit",true);

			// Random.Range with ints excludes the upper bound, so index stays inside hit_effects.
			int index=UnityEngine.Random.Range(0,SingletonForScripts<References>.Instance._playerAttackController.hit_effects.Length);
			Destroy(Instantiate(SingletonForScripts<References>.Instance._playerAttackController.hit_effects[index], SingletonForScripts<References>.Instance._playerAttackController.player_hit_Effect_position.position,Quaternion.identity),0.3f);
		} else if (CurrrentCollider.gameObject.CompareTag ("Robot")) {

			// Robots lose 50 health through EnemyHealthController.
			CurrrentCollider.gameObject.GetComponent<EnemyHealthController> ().ReduceHealthEnemy (50);
		}else if (CurrrentCollider.CompareTag ("TrafficCar")) {
			// Traffic cars and enemies get a radius-15 area hit plus Effect7 at the player's
			// position.
			AttackTarget (15);
			Instantiate (Resources.Load ("Effects/Effect7"), SingletonForScripts<References>.Instance.player.position, Quaternion.identity);
		} else if (CurrrentCollider.CompareTag("Enemy")) {
			AttackTarget (15);
			Instantiate (Resources.Load ("Effects/Effect7"), SingletonForScripts<References>.Instance.player.position, Quaternion.identity);
		}else {
			// Any other tag only releases the attack lock.
			Variables.isAttack = false;
		}
	}
}

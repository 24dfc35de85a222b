/*
 * Drives an enemy tank that, each frame the player is within movementEyeRange, sets the player as
 * its NavMesh destination and spins its wheels until near that destination. Within firingEyeRange
 * it fires and turns its turret, but only during the GAMEPLAY state. Firing spawns one
 * bulletEffect at each firing transform every three seconds of in-range frames. Collisions with
 * tagged street props push them, give them a rigidbody or spawn effects, then untag them.
 */
using UnityEngine;
using UnityEngine.AI;


public class NPCTank : MonoBehaviour {
	public GameObject bulletEffect;
	public Transform tankTurret;
	public Transform[] firingTransform;
	public Transform[] wheels;
	public float wheelsRotationSpeed = 10f;
	public float tankTurretRotationSpeed = 7f;
	public float movementEyeRange = 20f;
	public float firingEyeRange = 15f;
	
	private NavMeshAgent navmeshAgent;
	private Rigidbody rigidbody;
	
	[HideInInspector] public Transform target;
	Vector3 difference;
	Quaternion lookAt;
	
	private float firingTime;
	
	void Start () {
		navmeshAgent = GetComponent<NavMeshAgent>();
	}
	
	void Update () {
		MovingEye();
	}
	
	void MovingEye() {
		// target is cached from the References singleton once and then reused as the destination,
		// while the range checks read the player position fresh each frame.
		if (Vector3.Distance (transform.position, SingletonForScripts<References>.Instance.player.position) < movementEyeRange) {
			if (!target) {
				target = SingletonForScripts<References>.Instance.player;
			}
			Movement();
			FiringEye();
		}
	}
	
	void Movement() {
		// DestinationReached compares against the destination set on the previous frame, before it
		// is updated below; within 1 unit of it the wheels stop turning.
		if (!DestinationReached ()) {
			WheelsRotation();
		}
		navmeshAgent.SetDestination(target.position);
	}
	
	bool DestinationReached() {
		if (Vector3.Distance (navmeshAgent.destination, transform.position) < 1) {
			return true;
		}
		return false;
	}
	
	void WheelsRotation() {
		if (wheels.Length < 1) {
			return;
		}
		for (int i=0; i<wheels.Length; i++) {
			// Rotates each wheel by wheelsRotationSpeed degrees about its local x axis per frame,
			// so spin speed follows frame rate.
			wheels[i].Rotate(wheelsRotationSpeed, 0, 0);
		}
	}
	
	void FiringEye() {
		if (Vector3.Distance (transform.position, SingletonForScripts<References>.Instance.player.position) < firingEyeRange) {
			if(SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.GAMEPLAY) {
				Fire();
				TurretRotation();
			} else {
				Debug.Log("Tanks stopped firing");
			}
		}
	}
	
	void TurretRotation() {
		difference = SingletonForScripts<References>.Instance.player.position - tankTurret.position;
		lookAt = Quaternion.LookRotation(difference);
		// Zeroing the x and z quaternion components leaves mainly the yaw, so the turret turns
		// around its vertical axis rather than tilting toward the player's height.
		lookAt.x = lookAt.z = 0;
		// Slerp by deltaTime times speed covers a fraction of the remaining angle each frame, for
		// example 0.016 × 7 ≈ 11% at 60 fps, easing in as it nears the player.
		tankTurret.rotation = Quaternion.Slerp (tankTurret.rotation, lookAt, Time.deltaTime * tankTurretRotationSpeed);
	}
	
	void Fire() {
		// firingTime starts at 0, so the first in-range frame fires at once from every firing
		// transform; each later volley waits 3 s of in-range frames.
		firingTime -= Time.deltaTime;
		if (firingTime < 0f) {
			firingTime = 3f;
			for (int i=0; i<firingTransform.Length; i++) {
				Instantiate (bulletEffect, firingTransform[i].position, firingTransform[i].rotation);
			}
		}
	}
	
	///////////////////Destroy things on collisions/////////////////
	void OnCollisionEnter(Collision collide) {
		// Each handled case ends by setting the tag to Untagged, so a prop reacts to the tank only
		// on its first hit.
		switch (collide.gameObject.tag) {
		case "Bench":
			AttachRigidbody(collide);
			collide.gameObject.GetComponent<Rigidbody>().AddForce(transform.forward * 10f, ForceMode.Impulse);
			collide.gameObject.tag = "Untagged" ;
			break;
		case "Fences":
			AttachRigidbody(collide);
			collide.gameObject.GetComponent<Rigidbody>().AddForce(transform.forward * 10f, ForceMode.Impulse);
			collide.gameObject.tag = "Untagged" ;
			break;
		case "Lights":
			Destroy(Instantiate(Resources.Load("Effects/Sparks"), transform.position, Quaternion.identity), 2f);
			AttachRigidbody(collide, 0.5f);
			collide.gameObject.GetComponent<Rigidbody>().AddForce(transform.forward * 10f, ForceMode.Impulse);
			collide.gameObject.tag = "Untagged" ;
			break;
		case "TrashCans":
			// Trash cans get no rigidbody added here, so they are expected to carry one already
			// before the impulse is applied.
			collide.gameObject.GetComponent<Rigidbody>().AddForce(transform.forward * 4f, ForceMode.Impulse);
			collide.gameObject.tag = "Untagged" ;
			break;
		case "MailBox":
			AttachRigidbody(collide);
			collide.gameObject.tag = "Untagged" ;
			break;
		case "StreetPhone":
			collide.gameObject.tag = "Untagged" ;
			break;
		case "Hydrant":
			Destroy(Instantiate(Resources.Load("Effects/HydrantWaterEffect"), transform.position, Quaternion.identity), 10f);
			collide.gameObject.tag = "Untagged" ;
			break;
		case "Tree":
			AttachRigidbody(collide, 0.5f);
			collide.gameObject.GetComponent<Rigidbody>().AddForce(transform.forward * 8f, ForceMode.Impulse);
			collide.gameObject.tag = "Untagged" ;
			break;
		default:
			break;
		}
	}
	
	void AttachRigidbody(Collision collide) {
		if (!collide.gameObject.GetComponent<Rigidbody>()) {
			collide.gameObject.AddComponent<Rigidbody>();
		}
	}
	
	/// <summary>
	/// Mass is set only when this call adds the Rigidbody; a prop that already has one keeps its
	/// own mass.
	/// </summary>
	void AttachRigidbody(Collision collide, float mass) {
		if (!collide.gameObject.GetComponent<Rigidbody>()) {
			collide.gameObject.AddComponent<Rigidbody>();
			Rigidbody m_rigidbody = collide.gameObject.GetComponent<Rigidbody>();
			m_rigidbody.mass = mass;
		}
	}
	
	/// <summary>
	/// Like the two-argument overload, and also sets drag on a newly added Rigidbody.
	/// </summary>
	void AttachRigidbody(Collision collide, float mass, float drag) {
		if (!collide.gameObject.GetComponent<Rigidbody>()) {
			collide.gameObject.AddComponent<Rigidbody>();
			Rigidbody m_rigidbody = collide.gameObject.GetComponent<Rigidbody>();
			m_rigidbody.mass = mass;
			m_rigidbody.drag = drag;
		}
	}
}

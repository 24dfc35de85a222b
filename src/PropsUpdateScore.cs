/*
 * Handles hits from this object's CharacterController, choosing what to do by the other object's
 * tag. Most prop tags spawn the first hit effect for 0.3 seconds and pass the collider to
 * References.ApplyCollisionEffectProps with a name, a number (9 or 8), the push force, this
 * transform and an effect path. The names match entries in PointsManager's targetNames. Hydrants
 * skip the spark burst and use a water effect instead. Traffic cars trigger a stomp attack,
 * enemies are struck only when the player controller's y exceeds 0.3, and three tags are matched
 * without doing anything.
 */
using UnityEngine;

public class PropsUpdateScore : MonoBehaviour
{
	/// <summary>
	/// The push strength handed to every prop collision below.
	/// </summary>
	public float forceValue = 5f;
	
	private float timer;

	private Collider[] allColliders;

	private void Start()
	{
		timer = 3f;
	}

	/// <summary>
	/// Unity raises this only for a CharacterController while it moves, and it can repeat on every
	/// frame of contact with the same prop.
	/// </summary>
	private void OnControllerColliderHit(ControllerColliderHit collide)
	{
		switch (collide.gameObject.tag)
		{
		case "Bench":
			Destroy(Instantiate(SingletonForScripts<References>.Instance.hit_effects[0], collide.point, Quaternion.identity), 0.3f);
			SingletonForScripts<References>.Instance.ApplyCollisionEffectProps(collide.collider, "bench", 9, forceValue, transform, "Effects/Sparks", true);
			break;
		case "Bush":
			Destroy(Instantiate(SingletonForScripts<References>.Instance.hit_effects[0], collide.point, Quaternion.identity), 0.3f);
			SingletonForScripts<References>.Instance.ApplyCollisionEffectProps(collide.collider, "bush", 9, forceValue, transform, "Effects/Sparks", true);
			break;
		case "Lights":
			Destroy(Instantiate(SingletonForScripts<References>.Instance.hit_effects[0], collide.point, Quaternion.identity), 0.3f);
			SingletonForScripts<References>.Instance.ApplyCollisionEffectProps(collide.collider, "light", 9, forceValue, transform, "Effects/Sparks", true);
			break;
		case "TrafficLights":
			Destroy(Instantiate(SingletonForScripts<References>.Instance.hit_effects[0], collide.point, Quaternion.identity), 0.3f);
			// Traffic lights reuse the "light" name, the same as the "Lights" tag.
			SingletonForScripts<References>.Instance.ApplyCollisionEffectProps(collide.collider, "light", 9, forceValue, transform, "Effects/Sparks", true);
			break;
		// The tag checked here is "TrashCans", while PointsManager's tag list holds "TrashCan".
		case "TrashCans":
			Destroy(Instantiate(SingletonForScripts<References>.Instance.hit_effects[0], collide.point, Quaternion.identity), 0.3f);
			SingletonForScripts<References>.Instance.ApplyCollisionEffectProps(collide.collider, "trashCan", 9, forceValue, transform, "Effects/Sparks", true);
			break;
		case "MailBox":
			Destroy(Instantiate(SingletonForScripts<References>.Instance.hit_effects[0], collide.point, Quaternion.identity), 0.3f);
			SingletonForScripts<References>.Instance.ApplyCollisionEffectProps(collide.collider, "mailBox", 9, forceValue, transform, "Effects/Sparks", true);
			break;
		// The "StreetPhone" tag is handed on as "phoneBooth".
		case "StreetPhone":
			Destroy(Instantiate(SingletonForScripts<References>.Instance.hit_effects[0], collide.point, Quaternion.identity), 0.3f);
			SingletonForScripts<References>.Instance.ApplyCollisionEffectProps(collide.collider, "phoneBooth", 9, forceValue, transform, "Effects/Sparks", true);
			break;
		case "Hydrant":
			SingletonForScripts<References>.Instance.ApplyCollisionEffectProps(collide.collider, "hydrant", 8, forceValue, transform, "Effects/WaterFountain", true);
			break;
		case "Tree":
			Destroy(Instantiate(SingletonForScripts<References>.Instance.hit_effects[0], collide.point, Quaternion.identity), 0.3f);
			SingletonForScripts<References>.Instance.ApplyCollisionEffectProps(collide.collider, "tree", 8, forceValue, transform, "Effects/Sparks", true);
			break;
		// These tags are caught here so that no effect or score happens for them.
		case "SuperVillian":
			break;
		case "Robot":
			break;
		case "TrafficCar":
			// Traffic cars do not get the prop handling; they start a stomp attack with the value
			// 3.
			SingletonForScripts<References>.Instance._npcDetectionManager.AttackTarget(Constants.AttackType.STOMP, 3);
			break;
		case "Building":
			break;
		case "Enemy":
			if (SingletonForScripts<References>.Instance._playerController.y > 0.3f)
			{
				transform.LookAt(collide.gameObject.transform);
				// Keeping only the yaw makes transform.forward level, and that level forward is
				// the direction the enemy is pushed.
				transform.localEulerAngles = new Vector3(0f, transform.localEulerAngles.y, 0f);
				Destroy(Instantiate(SingletonForScripts<References>.Instance.hit_effects[0], collide.point, Quaternion.identity), 0.3f);
				SingletonForScripts<References>.Instance.ApplyCollisionEffectEnemy(collide.collider, transform.forward, true);
			}
			break;
		}
	}
}

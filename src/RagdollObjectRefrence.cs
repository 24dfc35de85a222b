/*
 * Swaps a character for its prepared ragdoll. Every entry point activates ragdollRefrence,
 * unparents it and destroys this object; they differ in the impulse they give. The parameterless
 * ActivateRagdoll chooses its force by the menu flag and the game state. The directional overloads
 * push away from a point. JustActivateRagdoll applies no force and returns the ragdoll to the
 * caller.
 */
using UnityEngine;

public class RagdollObjectRefrence : MonoBehaviour
{
	public GameObject ragdollRefrence;

	public bool isMenu;

	public void ActivateRagdoll()
	{
		ragdollRefrence.SetActive(true);
		// Unparenting first keeps the ragdoll alive when this object is destroyed at the end.
		ragdollRefrence.transform.parent = null;
		// Outside the menu and outside CAMERAROTATION, the push follows the player's facing; in
		// CAMERAROTATION, even in the menu, a strong backward-and-up push (50, 250) is used; the
		// remaining menu case uses 15 and 150.
		if (!isMenu && SingeltonBase<GameManager>.Instance.GetCurrentGameState() != GameManager.GameState.CAMERAROTATION)
		{
			ragdollRefrence.GetComponentInChildren<Rigidbody>().AddForce(SingletonForScripts<References>.Instance.player.transform.forward * 10f, ForceMode.Impulse);
			ragdollRefrence.GetComponentInChildren<Rigidbody>().AddForce(SingletonForScripts<References>.Instance.player.transform.up * 5f, ForceMode.Impulse);
		}
		else if (SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.CAMERAROTATION)
		{
			ragdollRefrence.GetComponentInChildren<Rigidbody>().AddForce(-transform.forward * 50f, ForceMode.Impulse);
			ragdollRefrence.GetComponentInChildren<Rigidbody>().AddForce(transform.up * 250f, ForceMode.Impulse);
		}
		else
		{
			ragdollRefrence.GetComponentInChildren<Rigidbody>().AddForce(-transform.forward * 15f, ForceMode.Impulse);
			ragdollRefrence.GetComponentInChildren<Rigidbody>().AddForce(transform.up * 150f, ForceMode.Impulse);
		}
		if (!isMenu)
		{
			// Menu ragdolls are never cleaned up here; in play they vanish after 4 seconds.
			Destroy(ragdollRefrence, 4f);
		}
		Destroy(gameObject);
	}

	public GameObject JustActivateRagdoll()
	{
		ragdollRefrence.SetActive(true);
		ragdollRefrence.transform.parent = null;
		Destroy(gameObject);
		return ragdollRefrence;
	}

	public void ActivateRagdoll(Vector3 playerPosition, Vector3 humanPosition)
	{
		Vector3 vector = playerPosition - humanPosition;
		// y is zeroed, so the push stays level. For example, player (2,0,5) and human (0,0,1)
		// give a push of (-2,0,-4).
		vector.y = 0f;
		ActivateRagdoll(-vector);
	}

	public void ActivateRagdoll(Vector3 direction)
	{
		ragdollRefrence.SetActive(true);
		ragdollRefrence.transform.parent = null;
		// The direction is not normalized, so the push grows with distance; the vector (-2,0,-4)
		// gives an impulse of (-120,0,-240).
		ragdollRefrence.GetComponentInChildren<Rigidbody>().AddForce(direction * 60f, ForceMode.Impulse);
		ragdollRefrence.GetComponentInChildren<Rigidbody>().AddForce(SingletonForScripts<References>.Instance.player.transform.up * 60f, ForceMode.Impulse);
		Destroy(gameObject);
	}
}

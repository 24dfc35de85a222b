/*
 * Pushes a tree over when the player collides with it, and spawns leaves and plays a sound only on
 * the first hit.
 */
using UnityEngine;

public class treescript : MonoBehaviour {

	[SerializeField]
	private GameObject leavesEffect; 

	private Transform treeTransform; 
	private Rigidbody treeRigidbody; 

	private bool isTreeFallen; 

	void Awake()
	{
		treeTransform = transform; 

		treeRigidbody = GetComponent<Rigidbody> (); 

		isTreeFallen = false; 
	}

	void OnCollisionEnter (Collision collide)
	{
		if (collide.gameObject.CompareTag ("Player"))
		{
			if (!isTreeFallen)
			{
				isTreeFallen = true; 
				
				Instantiate (leavesEffect, treeTransform.position, Quaternion.identity); 

				if (UserPrefs.isSound) {
					SoundManager.Instance.playOtherSound (8); 
				}
			}

			// This push sits outside the fallen check, so every player contact pushes again: 100
			// upward plus 150 along the player's forward direction.
			treeRigidbody.AddForce (treeTransform.up * 100 + collide.transform.forward * 150); 
		}
	}
}

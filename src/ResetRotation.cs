/*
 * Forces local rotation to zero every frame, so it matches its parent.
 */
using UnityEngine;

public class ResetRotation : MonoBehaviour {

	void Update () {
		transform.localEulerAngles = new Vector3 (0, 0, 0); 
	}
}

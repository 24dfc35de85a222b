/*
 * Stateless static helpers for rotation differences, linear range mapping and smooth turning
 * toward a target.
 */
using UnityEngine;

public class UtilityFunctions : MonoBehaviour {


	public static Vector3 eulerAnglesBetween(Quaternion from, Quaternion to) {
		Vector3 difference = to.eulerAngles - from.eulerAngles;
		
			// Each axis is wrapped into -180 to 180 to give the shorter turn: from 350 to 10
			// degrees the raw difference is -340, which becomes +20.
			if (difference.x > 180f) {
				difference.x -= 360f;
			} else if (difference.x < -180f) {
				difference.x += 360f;
			}
			if (difference.y > 180f) {
				difference.y -= 360f;
			} else if (difference.y < -180f) {
				difference.y += 360f;
			}
			if (difference.z > 180f) {
				difference.z -= 360f;
			} else if (difference.z < -180f) {
				difference.z += 360f;
			}

			return difference;
	}



	public static float scale(float OldMin, float OldMax, float NewMin, float NewMax, float OldValue){
		
		float OldRange = (OldMax - OldMin);
		float NewRange = (NewMax - NewMin);
		// Linear remap: scale(0, 10, 0, 100, 5) gives 50. When OldMin equals OldMax, the division
		// is by zero.
		float NewValue = (((OldValue - OldMin) * NewRange) / OldRange) + NewMin;
		
		return(NewValue);
	}

	public static void lookAtTarget (Transform obj, Transform target, float rotateSpeed)
	{
		Quaternion lookAtRotation = Quaternion.LookRotation(target.position - obj.position);

		// Roll is dropped so the object turns toward the target without tilting sideways.
		lookAtRotation = Quaternion.Euler (lookAtRotation.eulerAngles.x, lookAtRotation.eulerAngles.y, 0); 

		// Each call moves only part of the way, by deltaTime times rotateSpeed, so it is called
		// repeatedly to finish the turn.
		obj.rotation = Quaternion.Slerp(obj.rotation, lookAtRotation, Time.deltaTime * rotateSpeed);
	}

	public static void lookAtTargetHorizontal (Transform obj, Transform target, float rotateSpeed)
	{
		Quaternion lookAtRotation = Quaternion.LookRotation(target.position - obj.position);
		
		// Only yaw is kept, so the object turns on the spot and stays upright.
		lookAtRotation = Quaternion.Euler (0, lookAtRotation.eulerAngles.y, 0); 

		obj.rotation = Quaternion.Slerp(obj.rotation, lookAtRotation, Time.deltaTime * rotateSpeed);
	}
	
}

/*
 * Each time the component is enabled, it sends the follower toward the first mover at once, then
 * toward the next three, 3, 7 and 14 seconds after enabling.
 */
using UnityEngine;

public class AllignScript : MonoBehaviour {
	
	/// <summary>
	/// Must hold at least four transforms, since indices 0 to 3 are read.
	/// </summary>
	public Transform[] mover;
	public Transform follower;
	
	void OnEnable(){
		MoveObj ();
		// The delays all count from this enable, not from the previous step.
		Invoke ("MoveObj1",3);
		Invoke ("MoveObj2",7);
		Invoke ("MoveObj3",14);
	}
	
	
	void MoveObj(){
		iTween.MoveTo(follower.gameObject, mover[0].position, 5.0f);
		iTween.RotateTo(follower.gameObject, mover[0].eulerAngles, 15.0f);
	}
	
	void MoveObj1(){
		iTween.MoveTo(follower.gameObject, mover[1].position, 15.0f);
		iTween.RotateTo(follower.gameObject, mover[1].eulerAngles, 5.0f);
	}
	
	void MoveObj2(){
		iTween.MoveTo(follower.gameObject, mover[2].position, 15.0f);
		iTween.RotateTo(follower.gameObject, mover[2].eulerAngles, 5.0f);
	}
	
	void MoveObj3(){
		iTween.MoveTo(follower.gameObject, mover[3].position, 15.0f);
		iTween.RotateTo(follower.gameObject, mover[3].eulerAngles, 5.0f);
	}
}

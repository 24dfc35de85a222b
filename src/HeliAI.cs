/*
 * Turns an enemy toward the player and fires at a fixed interval while gameplay is active, the
 * level is unfinished, and a player exists within attackDistance. Each shot plays a sound picked
 * from the object's name, spawns a bullet at shootPoint and starts a three-second destroy
 * coroutine.
 */
using UnityEngine;
using System.Collections;

public class HeliAI : MonoBehaviour {

    /*Parameters*/
    public GameObject bullet;
    public float attackDistance;
    public float attackRate;
    private float lastAttackTime;
    public Transform shootPoint;




	
	// Update is called once per frame
	void Update () {
        if((SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.GAMEPLAY) && (!Variables.isLevelComplete) 
            && (SingletonForScripts<References>.Instance.player) && (Vector3.Distance(transform.position, SingletonForScripts<References>.Instance.player.transform.position) < attackDistance))
        {
            //Look at player
            transform.LookAt(SingletonForScripts<References>.Instance.player.position);
            /*Prevent pitch and roll*/
            transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);
			
			// lastAttackTime holds the earliest time of the next shot; with attackRate 2 and a
			// shot at 10 s, no shot fires until after 12 s.
			if (Time.time > lastAttackTime){
				lastAttackTime = Time.time + attackRate;
				StartFire();
			}
        }	
	}
	
	void StartFire() {
        if (transform.gameObject.name.Contains("Wander"))
        {
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.ALIENBULLET1);
        }
        else if (transform.gameObject.name.Contains("Mamalien"))
        {
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.ENEMY_FIREBALL);
        }
        else
        {
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.ALIENBULLET2);
        }
        GameObject gObject = Instantiate(bullet, shootPoint.position, shootPoint.rotation);
        StartCoroutine(disableBullet(gObject));
	}

    IEnumerator disableBullet(GameObject bullet)
    {
        yield return new WaitForSeconds(3);
        // The bullet may already be gone through its own collision or timer, so the check skips
        // destroyed objects.
        if (bullet)
        {
            Destroy(bullet);
        }
    }
}

/*
 * Runs the player character's attacks, driven mostly by animation events. CheckAttack or
 * TwinAttackStart picks a target from physics overlap queries by tag, freezes its AI components
 * and sets the "attack" integer on the shared RoboAnimator. The event methods that follow, such as
 * KillEnemy, HitEnemy and the stomp methods, then deal damage through the NPC detection manager or
 * the target's own health component and spawn effects and sounds. The chosen target lives in
 * CurrrentCollider, which LateUpdate uses to aim the Head and FirePoint while turn is set.
 * GrabAttack and the grab events pass the grabbed object along through grabObject, and the shared
 * Variables.isAttack flag is raised when a target is chosen and cleared by several end events.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using BehaviorDesigner.Runtime.Tasks.Unity.UnityAnimator;
using BehaviorDesigner.Runtime;
using System;
using UnityStandardAssets.Utility;

public class PlayerAttackController : MonoBehaviour
{
    public GameObject Mouth;

    public GameObject GrabPosition, Hand;
    public Transform Head;
    public GameObject WinEffectObj;

    [Header("Effects References")]
    public GameObject AtEffect;
    public GameObject cracks;

    public GameObject meteorRainMobileEffectTarget, effectForSpell2Attack, Spell2AttackTarget;
    public GameObject punchJumpStompEffect, punchJumpStompEffect2;
    public GameObject[] squashEffects;
    public GameObject TrailEffect;
    public Transform playerPlevis;

    /// <summary>
    /// Scratch array that each overlap query in CheckAttack and TwinAttackStart overwrites.
    /// </summary>
    Collider[] allColliders;
    /// <summary>
    /// Target chosen by CheckAttack or TwinAttackStart and read by KillEnemy, GrabAttack and
    /// LateUpdate; it stays null when CheckAttack finds nothing in either search area.
    /// </summary>
    Collider CurrrentCollider;

    public GameObject FireEffect;
    public GameObject[] hit_effects;
    public Transform player_hit_Effect_position;
    public GameObject attackPoint;

    public GameObject FirePoint;
    /// <summary>
    /// Set when a target comes from a box search and cleared by ThrowBall; while true, LateUpdate
    /// keeps the head and FirePoint turned toward the target.
    /// </summary>
    bool turn;

    /// <summary>
    /// Set by GrabAttack for an "Enemy" target, used by GrabAttackAnimationEvent, and cleared by
    /// ChangeGrabPositionHuman once it is parented to GrabPosition.
    /// </summary>
    GameObject grabObject;
    public GameObject groundBeatEffectSmall, groundBeatEffectBig;
    public Transform groundBeatEffectRightHandTransform, groundBeatEffectleftHandTransform;
    public GameObject laserAttack;
    public Transform laserAttackTransform;
    /// <summary>
    /// Set by LaserAttack and cleared by DisableLaserAttack; LateUpdate spins the character while
    /// it is true.
    /// </summary>
    bool isRotate = false;

    public GameObject stompEffect;
    public Transform stompAttackTransform;
    // Use this for initialization

    private void Start()
    {
        // The laser stays hidden until LaserAttack shows it.
        laserAttack.SetActive(false);
    }

    public void KillEnemy()
    {
        // Branches on the "attack" value that CheckAttack chose. For value 2 the target's tag
        // selects the damage path, for value 3 a KILL attack goes through the detection manager,
        // and any other value only plays the hand effect.
        if (References.Instance.RoboAnimator.GetInteger("attack") == 2)
        {

            if (CurrrentCollider.gameObject.CompareTag("SuperVillian"))
            {
                // SuperVillian targets take 50 damage directly, play their GotHit animation and
                // get a random hit effect that is removed after 0.3 seconds.
                CurrrentCollider.gameObject.GetComponent<NPCSuperVillian>().ReduceHeath(50f);
                CurrrentCollider.gameObject.GetComponent<Animator>().SetBool("GotHit", true);
                // Integer Random.Range excludes the upper bound, so with three hit effects the
                // index is 0, 1 or 2 and every entry can be picked.
                int randomIndex = UnityEngine.Random.Range(0, References.Instance._playerAttackController.hit_effects.Length);
                Destroy(Instantiate(References.Instance._playerAttackController.hit_effects[randomIndex], References.Instance._playerAttackController.player_hit_Effect_position.position, Quaternion.identity), 0.3f);
                // These early returns skip the AttackEffect call at the end of the method.
                return;
            }
            else if (CurrrentCollider.gameObject.CompareTag("Robot"))
            {
                CurrrentCollider.gameObject.GetComponent<EnemyHealthController>().ReduceHealthEnemy(50);
                return;
            }
            else if (CurrrentCollider.CompareTag("TrafficCar"))
            {
                // Cars and "Enemy" targets take the shared stomp attack rather than direct damage,
                // plus an Effect7 burst at the player.
                AttackTarget();
                Instantiate(Resources.Load("Effects/Effect7"), References.Instance.player.position, Quaternion.identity);
                return;
            }
            else if(CurrrentCollider.CompareTag("Enemy"))
            {

                AttackTarget();
                Instantiate(Resources.Load("Effects/Effect7"), References.Instance.player.position, Quaternion.identity);
                return;
            }
            else
            {
                // Any other tag ends the attack state but still falls through to the hand effect.
                Variables.isAttack = false;
            }
        }
        else if(References.Instance.RoboAnimator.GetInteger("attack") == 3)
        {
            // This path does not read CurrrentCollider, so it still works when CheckAttack chose
            // value 3 without finding a target.
            References.Instance._npcDetectionManager.AttackTarget(Constants.AttackType.KILL, 15);
           
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.PUNCHSOUND);

        }
        AttackEffect();
    }

    /// <summary>
    /// Spawns the fireball and its laser at the mouth, pointed along FirePoint, which LateUpdate
    /// aims at the target. Only the ball is destroyed, after 4 seconds, and clearing turn stops the
    /// aiming.
    /// </summary>
    public void ThrowBall()
    {
            GameObject ball = (GameObject)Instantiate(Resources.Load("Effects/Fireball1"), Mouth.transform.position, FirePoint.transform.rotation);
            Instantiate(Resources.Load("Effects/FireBallLayser"), Mouth.transform.position,
               FirePoint.transform.rotation);
            Destroy(ball, 4);
            turn = false;
    }

    private void LateUpdate()
    {
        if ((turn) && (CurrrentCollider != null))
        {
            if ((CurrrentCollider.CompareTag("Enemy")) || (CurrrentCollider.CompareTag("TrafficCar"))
                || (CurrrentCollider.CompareTag("SuperVillian")))
            {
                Vector3 vectorToTarget = CurrrentCollider.gameObject.transform.position - Head.transform.position;
                Quaternion lookRotation = Quaternion.LookRotation(vectorToTarget);
                // Feeds the look rotation's Z (negated), Y and X angles into the head's local X, Y
                // and Z; for example, a look rotation of (10, 30, 0) becomes a local (0, 30, 10).
                Head.transform.localEulerAngles = new Vector3(-lookRotation.eulerAngles.z, lookRotation.eulerAngles.y, lookRotation.eulerAngles.x);

                FirePoint.transform.LookAt(CurrrentCollider.gameObject.transform);
            }
        }
        if(isRotate)
        {
            // Turns 1 degree per rendered frame, so the speed follows the frame rate, for example
            // 60 degrees a second at 60 fps.
            transform.Rotate(0, 1, 0);
        }
    }

    /// <summary>
    /// Sends a HIT attack through the detection manager and plays the punch sound; GrabEnemy below
    /// does the same with the Grab type.
    /// </summary>
    public void HitEnemy()
           {
        References.Instance._npcDetectionManager.AttackTarget(Constants.AttackType.HIT, 15);
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.PUNCHSOUND);

    }

    public void GrabEnemy()
    {
        References.Instance._npcDetectionManager.AttackTarget(Constants.AttackType.Grab, 15);
     
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.PUNCHSOUND);
     }

    /// <summary>
    /// Spawns the spell at the character and points its EffectSettings at Spell2AttackTarget, then
    /// ends the attack state.
    /// </summary>
    public void Spell2AttackEffect()
    {
        GameObject spellEffect = Instantiate(effectForSpell2Attack, transform.position, effectForSpell2Attack.transform.rotation);
        spellEffect.GetComponent<EffectSettings>().Target = Spell2AttackTarget;
        Variables.isAttack = false;
    }

    /// <summary>
    /// Parents the effect to the hand and zeroes its local position so it follows the hand, then
    /// removes it after 1.5 seconds.
    /// </summary>
    public void AttackEffect()
    {
        GameObject effect1 = Instantiate(AtEffect, Hand.transform.position, AtEffect.transform.rotation);

        effect1.transform.SetParent(Hand.transform);
        effect1.transform.localPosition = Vector3.zero;
        Destroy(effect1, 1.5f);
    }

    void CrackEffect()
    {
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.STOMPSOUND);
        // Places the crack 1.5 units along the character's up axis.
        Vector3 crackPos = transform.position + transform.up*1.5f;
        Instantiate(cracks, crackPos, cracks.transform.rotation);
    }

    void ThunderStormEffect()
    {
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.THUNDERSOUND);
        Instantiate(References.Instance.lightningEffect, References.Instance.player.position, References.Instance.lightningEffect.transform.rotation);
    }

    void FireRainEffect()
    {
    }

    public void playFightIdleEffect()
    {
    }

    /// <summary>
    /// Relies on CurrrentCollider being set by an earlier CheckAttack or TwinAttackStart. A car
    /// that has a TrafficAI is stopped and gets super attack 3. An "Enemy" becomes grabObject and
    /// loses its box collider, wandering and navigation so it cannot move or collide while held,
    /// then gets super attack 2.
    /// </summary>
    public void GrabAttack()
    {
        if ((CurrrentCollider.CompareTag("TrafficCar")) && (CurrrentCollider.GetComponent<TrafficAI>()))
        {
            References.Instance.RoboAnimator.SetInteger("superattack", 3);
            CurrrentCollider.GetComponent<TrafficAI>().active = false;
        }

        if (CurrrentCollider.CompareTag("Enemy"))
        {
            grabObject = CurrrentCollider.gameObject;
           
            if (grabObject.GetComponent<BoxCollider>())
            {
                grabObject.GetComponent<BoxCollider>().enabled = false;
            }
            if (grabObject.GetComponent<WanderingAI>())
            {
                grabObject.GetComponent<WanderingAI>().enabled = false;
            }
            if (grabObject.GetComponent<NavMeshAgent>())
            {
                grabObject.GetComponent<NavMeshAgent>().enabled = false;
            }
            References.Instance.RoboAnimator.SetInteger("superattack", 2);
        }
    }
    void SelectAttack()
    {
        References.Instance.RoboAnimator.SetInteger("superattack", 2);
    }

    void playLaughSound()
    {
        SingeltonBase<SoundManager>.Instance.playOtherSound(13);
    }

    public void playHornSound()
    {
        SingeltonBase<SoundManager>.Instance.playOtherSound(12);
    }

    /// <summary>
    /// Hands the grabbed collider to ApplyGrabEffect with the mouth, then untags it so the
    /// tag-based overlap searches no longer pick it.
    /// </summary>
    public void GrabAttackAnimationEvent()
    {
        if (grabObject)
        { 
            References.Instance.ApplyGrabEffect(grabObject.GetComponent<Collider>(), Mouth, true);
            grabObject.tag = "Untagged";
        }
    }

    /// <summary>
    /// Needs grabObject from GrabAttack. It parents and centres the object at GrabPosition, then
    /// clears the reference so later grab events leave it alone.
    /// </summary>
    public void ChangeGrabPositionHuman()
    {
        grabObject.transform.SetParent(GrabPosition.transform);
        grabObject.transform.localPosition = Vector3.zero;
        grabObject = null; 
    }

    void grabCalloutInvoke()
    {
        References.Instance._eventHandlerHUD.GrabCallOut.SetActive(false);
    }

    public void CameraShakeOnStompAttack()
    {
    }

    public void SimpleStomp()
    {
        AttackTarget();
        CameraShakeOnStompAttack();
    }

    void ApplyEffect()
    {
        AttackTarget();
    }

    /// <summary>
    /// Invoke calls by method name, so ApplyEffect runs after 1 second and HideFaceStomp after 2
    /// seconds only while those names stay as they are.
    /// </summary>
    public void FaceStomp()
    {
        SingeltonBase<SoundManager>.Instance.playPlayerSound(1);
        Invoke("HideFaceStomp", 2f);
        Invoke("ApplyEffect", 1f);

    }

    void HideFaceStomp()
    {
    }

    public void JumpStompAnimationEvent1()
    {
        FireRainEffect();
    }
    public void JumpStompAnimationEvent2()
    {
        CrackEffect();
        AttackTarget();
        CameraShakeOnStompAttack();
    }

    public void PunchJumpStompAttackEffect()
    {
        punchJumpStompEffect.SetActive(true);       
    }

    /// <summary>
    /// Deals stomp damage, swaps the first jump-punch effect for the second and restores the normal
    /// speed that TimeScaleAnimationEvent halved. Because the 5-second hide is invoked after the
    /// scale returns to 1, it takes 5 real seconds.
    /// </summary>
    public void PunchJumpStompAttack()
    {      
        AttackTarget();
        punchJumpStompEffect.SetActive(false);
        punchJumpStompEffect2.SetActive(true);
        Time.timeScale = 1f;
        Invoke("DisableJumpPunchEffect", 5f);
        References.Instance._eventHandlerHUD.jumpPunchStompAttack = false;
    }

    void DisableJumpPunchEffect()
    {
        punchJumpStompEffect2.SetActive(false);
    }

    public void TimeScaleAnimationEvent()
    {
         // Game time stays at half speed until PunchJumpStompAttack sets it back to 1.
         Time.timeScale = 0.5f;       
    }

    /// <summary>
    /// Shared helper for stomp damage: a STOMP attack through the detection manager, with 15 as its
    /// second argument.
    /// </summary>
    void AttackTarget()
    {
        References.Instance._npcDetectionManager.AttackTarget(Constants.AttackType.STOMP, 15);
    }

    public void AdvancedStomp()
    {
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.STOMPSOUND);
        // Puts the electric crack 4 units in front of the character and removes it after 10
        // seconds.
        GameObject crackObj = (GameObject)Instantiate(Resources.Load("Effects/Electric-Crack"),
           transform.position + transform.forward * 4f, Quaternion.identity);
        Destroy(crackObj, 10);
    }

    public void OnFireEffect()
    {
    }

    public void OffFireEffect()
    {
    }

    public void startEffect()
    {
    }

    public void WinEffect()
    {
        AttackTarget();
        CrackEffect();
        WinEffectObj.SetActive(true);
                }

    public void endEffect()
    {
        Variables.isAttack = false;
    }

    public void TwinAttackStart()
    {
        // OverlapBox takes half extents, so this searches a 30 by 2 by 30 box around attackPoint
        // along the world axes.
        allColliders = Physics.OverlapBox(attackPoint.transform.position, new Vector3(15, 1, 15));

        foreach (Collider col in allColliders)
        {          
            // The first collider in the returned array with a matching tag becomes the target. Its
            // movement and AI components are switched off, a lion clone is sent at it, and the
            // camera follows the clone's EmptyBody child.
            if ((col.CompareTag("Enemy")) || (col.CompareTag("TrafficCar")) ||
                (col.CompareTag("SuperVillian")))
            {
                CurrrentCollider = col;
                Variables.isAttack = true;
                turn = true;

                if (CurrrentCollider.GetComponent<NPCSuperVillian>())
                {
                    CurrrentCollider.GetComponent<NPCSuperVillian>().enabled = false;
                }
                if (CurrrentCollider.GetComponent<BehaviorDesigner.Runtime.BehaviorTree>())
                {
                    CurrrentCollider.GetComponent<BehaviorDesigner.Runtime.BehaviorTree>().enabled = false;
                }
                if (CurrrentCollider.GetComponent<NPCRobotMovement>())
                {
                    CurrrentCollider.GetComponent<NPCRobotMovement>().enabled = false;
                }
                if (CurrrentCollider.GetComponent<NavMeshAgent>())
                {
                    CurrrentCollider.GetComponent<NavMeshAgent>().enabled = false;
                }
                if (CurrrentCollider.GetComponent<WanderingAI>())
                {
                    CurrrentCollider.GetComponent<WanderingAI>().enabled = false;
                }
                if (CurrrentCollider.GetComponent<TrafficAI>())
                {
                    CurrrentCollider.GetComponent<TrafficAI>().active = false;
                }


                GameObject lion1 = (GameObject)Instantiate(Resources.Load("Effects/LionClone"), transform.position, transform.rotation);
                lion1.GetComponent<TwinLionAttack>().target = col.transform;


                FindObjectOfType<SmoothFollowNew>().target = lion1.transform.Find("EmptyBody").transform;

                // Returns after the first match, so only one target is ever taken.
                return;
            }
        }

        // Reached only when no tagged collider is inside the box.
        FindObjectOfType<EventHandlerHUD>().ResetButtonNotinRange();
    }

    public void TwinAttackEnd()
    {
        Variables.isAttack = false;
    }

    /// <summary>
    /// Picks a target in two stages, and the first matching collider in array order decides. A
    /// 2-unit sphere around the character is searched first; if nothing there matches, a box in
    /// front of attackPoint is searched instead. Each outcome sets the "attack" integer that
    /// KillEnemy later branches on.
    /// </summary>
    public void CheckAttack()
    {
        allColliders = Physics.OverlapSphere(transform.position, 2f);
        // Clearing the old target keeps a stale one from being reused, and null afterwards is what
        // triggers the box search.
        CurrrentCollider = null;
        foreach (Collider col in allColliders)
        {
            if (col.gameObject.CompareTag("SuperVillian"))
            {
                Variables.isAttack = true;
                CurrrentCollider = col;
                // Close SuperVillian and Robot targets always get attack 3, and their AI is left
                // running.
                References.Instance.RoboAnimator.SetInteger("attack", 3);
                break;
            }
            if (col.gameObject.CompareTag("Robot"))
            {
                Variables.isAttack = true;
                CurrrentCollider = col;
                References.Instance.RoboAnimator.SetInteger("attack", 3);
                break;
            }
            if (col.CompareTag("TrafficCar"))
            {
                Variables.isAttack = true;
                CurrrentCollider = col;
                if (CurrrentCollider.GetComponent<TrafficAI>())
                {
                    CurrrentCollider.GetComponent<TrafficAI>().active = false;
                }
                // Yields 0 or 1, so a nearby car gets attack 2 or 3 with even odds.
                int randomIndex = UnityEngine.Random.Range(0, 2);
                if (randomIndex == 0)
                {
                    References.Instance.RoboAnimator.SetInteger("attack", 2);
                }
                else
                {
                    References.Instance.RoboAnimator.SetInteger("attack", 3);

                }
                break;
            }
            if (col.CompareTag("Enemy"))
            {
                Variables.isAttack = true;
                // Yields 0, 1 or 2, so a nearby "Enemy" gets attack 3 one time in three and attack
                // 2 two times in three.
                int randomIndex = UnityEngine.Random.Range(0, 3);
                if (randomIndex == 0)
                {
                    CurrrentCollider = col;

                    if (CurrrentCollider.GetComponent<WanderingAI>())
                    {
                        CurrrentCollider.GetComponent<WanderingAI>().enabled = false;
                    }
                    if (CurrrentCollider.GetComponent<NavMeshAgent>())
                    {
                        CurrrentCollider.GetComponent<NavMeshAgent>().enabled = false;
                    }
                    References.Instance.RoboAnimator.SetInteger("attack", 3);
                }
                else if (randomIndex == 1)
                {
                    CurrrentCollider = col;

                    if (CurrrentCollider.GetComponent<WanderingAI>())
                    {
                        CurrrentCollider.GetComponent<WanderingAI>().enabled = false;
                    }
                    if (CurrrentCollider.GetComponent<NavMeshAgent>())
                    {
                        CurrrentCollider.GetComponent<NavMeshAgent>().enabled = false;
                    }
                    References.Instance.RoboAnimator.SetInteger("attack", 2);
                }
                else
                {
                    CurrrentCollider = col;

                    if (CurrrentCollider.GetComponent<WanderingAI>())
                    {
                        CurrrentCollider.GetComponent<WanderingAI>().enabled = false;
                    }
                    if (CurrrentCollider.GetComponent<NavMeshAgent>())
                    {
                        CurrrentCollider.GetComponent<NavMeshAgent>().enabled = false;
                    }
                    References.Instance.RoboAnimator.SetInteger("attack", 2);
                }
                break;
            }
        }

        if (CurrrentCollider == null)
        {
            // Half extents of 8, 1 and 15 give a 16 by 2 by 30 box around attackPoint, along the
            // world axes.
            allColliders = Physics.OverlapBox(attackPoint.transform.position, new Vector3(8, 1, 15));

            foreach (Collider col in allColliders)
            {
                if ((col.CompareTag("Enemy")) || (col.CompareTag("TrafficCar"))  ||
                    (col.CompareTag("SuperVillian")))
                {
                    CurrrentCollider = col;
                    Variables.isAttack = true;
                    turn = true;

                    if (CurrrentCollider.GetComponent<NPCSuperVillian>())
                    {
                        CurrrentCollider.GetComponent<NPCSuperVillian>().enabled = false;
                    }
                    if (CurrrentCollider.GetComponent<BehaviorDesigner.Runtime.BehaviorTree>())
                    {
                        CurrrentCollider.GetComponent<BehaviorDesigner.Runtime.BehaviorTree>().enabled = false;
                    }
                    if (CurrrentCollider.GetComponent<NPCRobotMovement>())
                    {
                        CurrrentCollider.GetComponent<NPCRobotMovement>().enabled = false;
                    }
                    if (CurrrentCollider.GetComponent<NavMeshAgent>())
                    {
                        CurrrentCollider.GetComponent<NavMeshAgent>().enabled = false;
                    }
                    if (CurrrentCollider.GetComponent<WanderingAI>())
                    {
                        CurrrentCollider.GetComponent<WanderingAI>().enabled = false;
                    }
                    if (CurrrentCollider.GetComponent<TrafficAI>())
                    {
                        CurrrentCollider.GetComponent<TrafficAI>().active = false;
                    }
                    // A distant target gets attack 1, and turn makes LateUpdate aim at it.
                    References.Instance.RoboAnimator.SetInteger("attack", 1);
                    return;
                }
            }

            // Nothing in either area, so the animator gets attack 3 while CurrrentCollider stays
            // null.
            References.Instance.RoboAnimator.SetInteger("attack", 3);
        }
    }

	public void TrailEffectStart()
    {
        TrailEffect.SetActive(true);
    }

	public void TrailEffectEnd()
    {
        TrailEffect.SetActive(false);
        Variables.isAttack = false;
        // Needs a PlayerController on the parent object and frees it by clearing isBusy.
        transform.parent.GetComponent<PlayerController>().isBusy = false;
    }

    public void PlayWinSound()
    {
        SingeltonBase<SoundManager>.Instance.playPlayerSound(1);
    }

    public void GroundBeatEffectLeftHand()
    {
        GameObject beatEffect = Instantiate(groundBeatEffectSmall) as GameObject;
        beatEffect.transform.position = groundBeatEffectleftHandTransform.position;
    }

    public void GroundBeatEffectRightHand()
    {
        GameObject beatEffect = Instantiate(groundBeatEffectSmall) as GameObject;
        beatEffect.transform.position = groundBeatEffectRightHandTransform.position;
    }

    /// <summary>
    /// The big punch reuses the left-hand position.
    /// </summary>
    public void GroundBeatEffectBigPunch()
    {
        GameObject beatEffect = Instantiate(groundBeatEffectBig) as GameObject;
        beatEffect.transform.position = groundBeatEffectleftHandTransform.position;
    }

    public void LaserAttack()
    {
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.LASERSOUND);
        // Plays the laser sound, starts the LateUpdate spin and shows the laser until
        // DisableLaserAttack undoes both.
        isRotate = true;
        laserAttack.SetActive(true);
        
    }

    public void DisableLaserAttack()
    {
        isRotate = false;
        laserAttack.SetActive(false);
    }

    public void StompEffect()
    {
        Instantiate(stompEffect, stompAttackTransform.position, Quaternion.identity);
    }

    public void RoarSound()
    {
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.WINROARKONG);
    }
}

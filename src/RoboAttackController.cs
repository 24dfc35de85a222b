/*
 * Drives a robot character's weapons, stomps and footsteps from animation events and FixedUpdate.
 * StartBulletsFire and StopBulletsFire toggle isFiring. While isFiring is set and the shared
 * Variables.isAttack flag is clear, FixedUpdate spins both guns every physics step and fires a
 * volley at most once per delay seconds. Stomps choose an effect by device memory, and SimpleStomp
 * either attacks through the NPC detection manager or, in the main menu, calls the root
 * PlayerController's EnemyHit.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using UnityStandardAssets.Utility;

public class RoboAttackController : MonoBehaviour {
    [SerializeField]
    private ParticleSystem RightFootPrint;

    [SerializeField]
    private ParticleSystem LeftFootPrint;
    public GameObject stompEffect, stompEffectHigh;
    public Transform stompAttackTransform;
    public GameObject FirePosition1, FirePosition2;
    public Transform BulletsFire1, BulletsFire2;

    public Transform EmptyBody, BodyParent, RootParent;
    Vector3 emptybodylastPosition;
    Vector3 emptybodylastRotation;

    /// <summary>
    /// Seconds between volleys; currentTime holds the earliest Time.time at which the next volley
    /// may fire.
    /// </summary>
    public float delay = 0.5f;
    bool isFiring;
    float currentTime;
    public GameObject gun1, gun2;
    public float gunRotation = 3f;
    public ParticleSystem gunEffect1, gunEffect2;


    public void Start()
    {
        // Records EmptyBody's starting local pose only when one is assigned.
        if (EmptyBody != null)
        {
            emptybodylastPosition = EmptyBody.transform.localPosition;
            emptybodylastRotation = EmptyBody.transform.localEulerAngles;
        }
    }

    public void Fire()
    {
        Instantiate(Resources.Load("Effects/MissleFire"), FirePosition1.transform.position, FirePosition1.transform.rotation);
        Instantiate(Resources.Load("Effects/MissleFire"), FirePosition2.transform.position, FirePosition2.transform.rotation);

        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.ALIENBULLET1);
        SingeltonBase<SoundManager>.Instance.PlaySound();
    }

    public void StartBulletsFire()
    {
        isFiring = true;
    }

    public void StopBulletsFire()
    {
        isFiring = false;
    }

    void Firing()
    {
        Instantiate(Resources.Load("Effects/BulletFire"), BulletsFire1.position, BulletsFire1.rotation);
        Instantiate(Resources.Load("Effects/BulletFire"), BulletsFire2.position, BulletsFire2.rotation);
    }

    void FixedUpdate()
    {
        if ((isFiring) && (!Variables.isAttack))
        {
            if (Time.time > currentTime)
            {
                // With delay 0.5, a volley fired at Time.time 10.2 blocks the next one until after
                // 10.7.
                currentTime = Time.time + delay;
                LightAttack();
                gunEffect1.Play();
                gunEffect2.Play();
                SingeltonBase<SoundManager>.Instance.playOtherSound(2);
            }
            // The guns turn every fixed step even between volleys; at a 0.02-second step the
            // default of 3 degrees gives 150 degrees a second.
            gun1.transform.Rotate(0f, 0f, gunRotation);
            gun2.transform.Rotate(0f, 0f, gunRotation);
        }
    }

    public void StompEffect()
    {
        // systemMemorySize is in megabytes, so devices reporting under 1600 get stompEffect and
        // all others get stompEffectHigh, both tilted -90 degrees on X.
        if (SystemInfo.systemMemorySize < 1600)
        {
            Instantiate(stompEffect, stompAttackTransform.position, Quaternion.Euler(-90f, 0, 0));
        }
        else
        {
            Instantiate(stompEffectHigh, stompAttackTransform.position, Quaternion.Euler(-90f, 0, 0));
        }
    }

    public void SimpleStomp()
    {
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.LEVELUPSOUND);
        // RootParent must carry a PlayerController; outside the main menu the stomp hits targets
        // through the detection manager, and in it, EnemyHit is called instead.
        if (!RootParent.GetComponent<PlayerController>().IsMainMenu)
        {
            AttackTarget();
        }else
        {
            RootParent.GetComponent<PlayerController>().EnemyHit();
        }
       
    }

    

    void AttackTarget()
    {
        References.Instance._npcDetectionManager.AttackTarget(Constants.AttackType.STOMP, 10);
    }

    public void CameraShakeOnStompAttack()
    {
        if (Camera.main)
        {
           
        }
    }

    public void LeaveRightFootPrint()
    {
        if (UserPrefs.isSound)
        {
            SingeltonBase<SoundManager>.Instance.playPlayerSound(0);
        }
        // Stop then Play restarts the particle system, so each step emits a fresh print even if
        // the last one is still playing.
        RightFootPrint.Stop();
        RightFootPrint.Play();
    }

    public void LeaveLeftFootPrint()
    {
        if (UserPrefs.isSound)
        {
            SingeltonBase<SoundManager>.Instance.playPlayerSound(0);
        }
        LeftFootPrint.Stop();
        LeftFootPrint.Play();
    }

    public void SetEmptyBodyParent()
    {
    }

    public void RemoveEmptyBodyParent()
    {
    }

    public void KillEnemy()
    {
    }
   
    public void HeavyAttack()
    {
        SingletonForScripts<EventHandlerHUD>.Instance.HeavyAttack();
    }
    public void LightAttack()
    {
        Instantiate(Resources.Load("Effects/BulletFire"), BulletsFire1.position, BulletsFire1.rotation);
        Instantiate(Resources.Load("Effects/BulletFire"), BulletsFire2.position, BulletsFire2.rotation);
    }
}

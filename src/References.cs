/*
 * Holds scene-wide references that other scripts read through SingletonForScripts, and carries out
 * what happens to objects the player hits. Awake gathers the colliders of Road-tagged objects.
 * Start looks up the camera follower, points, tutorial and HUD components, then asks the ad
 * manager for an ad. The collision and grab methods push a hit object with rigidbody forces,
 * switch off its AI components, and play effects and sounds. They can add score through
 * PointsManager, and some schedule the object's removal with delayed Destroy calls, Invoke or
 * coroutines. Police cars and a few named NPCs are respawned near the player after
 * NpcInstantiationDelay seconds.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tactical;
using System.Collections;
using UnityEngine;
using UnityEngine.AI;
using UnityStandardAssets.Utility;

/// <summary>
/// Methods below also reach this class through SingletonForScripts&lt;References&gt;.Instance
/// rather than through this.
/// </summary>
public class References : SingletonForScripts<References>
{
    #region PrivateVars

    [ReadOnly]
    public Transform player;
    [ReadOnly]
    public Animator RoboAnimator;
    [ReadOnly]
    public Animator DragonAnimator;


    [ReadOnly]
    public NPCDetectionManager _npcDetectionManager;
    [ReadOnly]
    public PlayerController _playerController;
    [ReadOnly]
    public RoboAttackController _RoboAttackController;
    [ReadOnly]
    public DinoAttackController _DinoAttackController;
    [ReadOnly]
    public PlayerAttackController _playerAttackController;
    [ReadOnly]
    public HealthController _playerHealthController;

    [ReadOnly]
    public EventHandlerHUD _eventHandlerHUD;

    [ReadOnly]
    public SmoothFollowNew smooth_follow;

    [ReadOnly]
    public PointsManager _pointsmanager;

    [ReadOnly]
    public TutorialManager _tutorialManager;

    [ReadOnly]
    public bool isLevelEnded;

    /// <summary>
    /// Filled in Awake with one entry per Road-tagged object, in FindGameObjectsWithTag order; an
    /// entry is null where that object has no Collider.
    /// </summary>
    [HideInInspector]
    public Collider[] all_ground_colliders;
    /// <summary>
    /// Seconds to wait before a police car or one of the named NPCs is spawned again.
    /// </summary>
    public float NpcInstantiationDelay = 10f;
    #endregion

    #region PublicVars

    //==========================GameObject Refrence=========================//
    public GameObject[] hit_effects;
    public LayerMask humanAILayerMask;
    public GameObject lightningEffect;
    public GameObject sparks;

    private GameObject[] all_ground_tag_gameobjects;
    private GameObject tempEnemy;
    public GameObject playerHealthBar;
    public GameObject hud;
    /// <summary>
    /// Write index into all_ground_colliders while Awake fills it.
    /// </summary>
    private int counter = 0;
    #endregion

    #region MonoCallback

    /// <summary>
    /// Collecting the road colliders in Awake makes them available before Start methods of objects
    /// loaded with the scene read all_ground_colliders.
    /// </summary>
    private void Awake()
    {
        GetAllColliderOfTagGround();
    }

    private void Start()
    {
        // Camera.main is null when no enabled camera is tagged MainCamera, and smooth_follow then
        // stays unassigned.
        if (Camera.main)
            smooth_follow = Camera.main.GetComponent<SmoothFollowNew>();

        // PointsManager is looked up on this same GameObject; if it is absent, ForceDelay skips
        // scoring.
        _pointsmanager = GetComponent<PointsManager>();

        _tutorialManager = FindObjectOfType<TutorialManager>();

        // The HUD handler stays null when no object carries the Hud tag.
        if (GameObject.FindWithTag("Hud"))
        {
            _eventHandlerHUD = GameObject.FindWithTag("Hud").GetComponent<EventHandlerHUD>();
        }

        SingeltonBase<AdsManager>.Instance.RequestForAd();
    }

    #endregion

    #region Helper

    private void GetAllColliderOfTagGround()
    {
        all_ground_tag_gameobjects = GameObject.FindGameObjectsWithTag("Road");
        all_ground_colliders = new Collider[all_ground_tag_gameobjects.Length];
        foreach (GameObject gameobj in all_ground_tag_gameobjects)
        {
            all_ground_colliders[counter] = gameobj.GetComponent<Collider>();
            counter++;
        }
    }

    /// <summary>
    /// StartCoroutine runs ForceDelay up to its first yield before returning, so the impulse,
    /// effect and sound already happen before the tag change below.
    /// </summary>
    public void ApplyCollisionEffectProps(Collider collide, string propName, int soundID, float force, Transform Objecttransform, string effectPath, bool addScore)
    {
        StartCoroutine(ForceDelay(collide, propName, soundID, force, Objecttransform, effectPath, addScore));
        collide.gameObject.tag = "Untagged";
    }

    /// <summary>
    /// Adds a Rigidbody of mass 1 only if none exists, then pushes the prop along
    /// Objecttransform.forward with an impulse of size force. It spawns the effect for 2 seconds
    /// and plays the sound. Scoring waits 0.1 seconds, and the prop is destroyed 5 seconds after
    /// that.
    /// </summary>
    private IEnumerator ForceDelay(Collider collide, string propName, int soundID, float force, Transform Objecttransform, string effectPath, bool addScore)
    {

        AttachRigidbody(collide, 1.0f);

        collide.gameObject.GetComponent<Rigidbody>().AddForce(Objecttransform.forward * force, ForceMode.Impulse);
        // Resources.Load returns null for an unknown path and Instantiate then throws, so
        // effectPath must name an asset inside a Resources folder.
        GameObject effect = Instantiate(Resources.Load(effectPath), Objecttransform.position, Quaternion.identity) as GameObject;
        Destroy(effect, 2);
        SingeltonBase<SoundManager>.Instance.playOtherSound(soundID);
        yield return new WaitForSeconds(0.1f);
        if (addScore)
            if (_pointsmanager)
            {

                _pointsmanager.updateScore(propName);
            }

        Destroy(collide.gameObject, 5f);
    }

    /// <summary>
    /// Works at once without a coroutine. The impulse follows the given direction rather than
    /// Objecttransform.forward, and an added Rigidbody gets mass 0.5. This overload does not
    /// destroy the prop.
    /// </summary>
    public void ApplyCollisionEffectProps(Collider collide, string propName, int soundID, int force, Transform Objecttransform, string effectPath, Vector3 direction, bool addScore)
    {

        GameObject effect = Instantiate(Resources.Load(effectPath), Objecttransform.position, Quaternion.identity) as GameObject;
        Destroy(effect, 2);
        SingeltonBase<SoundManager>.Instance.playOtherSound(soundID);
        AttachRigidbody(collide, 0.5f);
        collide.gameObject.GetComponent<Rigidbody>().AddForce(direction * force, ForceMode.Impulse);
        if (addScore)
            _pointsmanager.updateScore(propName);
        collide.gameObject.tag = "Untagged";
    }

    /// <summary>
    /// Marks the player busy and switches off the enemy's Shootable, NavMeshAgent and BehaviorTree
    /// so its navigation and behavior tree stop before ForceDelayEnemy handles the rest.
    /// </summary>
    public void ApplyCollisionEffectEnemy(Collider collide, Vector3 direction, bool addScore)
    {
        player.gameObject.GetComponent<PlayerController>().isBusy = true;
        if (collide.gameObject.GetComponent<Shootable>())
        {
            collide.gameObject.GetComponent<Shootable>().enabled = false;
        }
        if (collide.gameObject.GetComponent<NavMeshAgent>())
        {
            collide.gameObject.GetComponent<NavMeshAgent>().enabled = false;
        }
        if (collide.gameObject.GetComponent<BehaviorTree>())
        {
            collide.gameObject.GetComponent<BehaviorTree>().enabled = false;
        }
        StartCoroutine(ForceDelayEnemy(collide, direction, addScore));
        collide.gameObject.tag = "Untagged";
    }

    private IEnumerator ForceDelayEnemy(Collider collide, Vector3 direction, bool addScore)
    {
        // WaitForSeconds(0f) still suspends the coroutine, so isBusy stays true until at least a
        // later frame.
        yield return new WaitForSeconds(0f);
        player.gameObject.GetComponent<PlayerController>().isBusy = false;
        if (addScore)
            SingletonForScripts<References>.Instance._pointsmanager.updateScore("human");
        // Any name containing Female gets the female death sound; every other name gets the male
        // one.
        if (collide.gameObject.name.Contains("Female"))
        {
            SingeltonBase<SoundManager>.Instance.DeathSounds("female");
        }
        else
        {
            SingeltonBase<SoundManager>.Instance.DeathSounds("male");
        }

        // Objects with RagdollObjectRefrence hand the hit direction to their ragdoll. The others
        // get the fallback below: AI parts off again, a dynamic impulse of 15 along direction, a
        // spin of 15 about the player's right axis, the first child particle system hidden, and
        // the Die animator flag set.
        if (collide.gameObject.GetComponent<RagdollObjectRefrence>())
        {
            collide.gameObject.GetComponent<RagdollObjectRefrence>().ActivateRagdoll(direction);
        }
        else
        {
            if (collide.gameObject.GetComponent<Shootable>())
            {
                collide.gameObject.GetComponent<Shootable>().enabled = false;
            }
            if (collide.gameObject.GetComponent<NavMeshAgent>())
            {
                collide.gameObject.GetComponent<NavMeshAgent>().enabled = false;
            }
            if (collide.gameObject.GetComponent<BehaviorTree>())
            {
                collide.gameObject.GetComponent<BehaviorTree>().enabled = false;
            }
            if (collide.gameObject.GetComponent<Rigidbody>())
            {
                collide.gameObject.GetComponent<Rigidbody>().isKinematic = false;
                collide.gameObject.GetComponent<Rigidbody>().AddForce(direction * 15, ForceMode.Impulse);
                collide.gameObject.GetComponent<Rigidbody>().AddTorque(SingletonForScripts<References>.Instance.player.right * 15, ForceMode.Impulse);
            }
            if (collide.gameObject.GetComponentInChildren<ParticleSystem>())
            {
                collide.gameObject.GetComponentInChildren<ParticleSystem>().gameObject.SetActive(false);
            }
            // The fallback branch needs an Animator on the hit object.
            collide.gameObject.GetComponent<Animator>().SetBool("Die", true);
        }


    }

    /// <summary>
    /// Plays sound 5, makes sure a dynamic Rigidbody exists and refits a box collider. It then
    /// launches the car with an upward impulse of 5, a torque of 15 about its right axis and an
    /// impulse of 5 along direction. TrafficAI and NavMeshAgent are switched off so they no longer
    /// steer it.
    /// </summary>
    public void ApplyCollisionEffectVehicle(Collider collide, Vector3 direction, bool addScore)
    {
        SingeltonBase<SoundManager>.Instance.playOtherSound(5);
        if (!collide.gameObject.GetComponent<Rigidbody>())
        {
            collide.gameObject.AddComponent<Rigidbody>();
        }
        ResetColliderValues(collide);
        collide.GetComponent<Rigidbody>().isKinematic = false;
        collide.GetComponent<Rigidbody>().AddForce(collide.transform.up * 5, ForceMode.Impulse);
        collide.GetComponent<Rigidbody>().AddTorque(collide.transform.right * 15, ForceMode.Impulse);
        collide.GetComponent<Rigidbody>().AddForce(direction * 5, ForceMode.Impulse);
        if (collide.GetComponent<TrafficAI>())
        {
            collide.GetComponent<TrafficAI>().active = false;
        }
        if (collide.GetComponent<NavMeshAgent>())
        {
            collide.GetComponent<NavMeshAgent>().enabled = false;
        }
        StartCoroutine(DestroyCar(collide));

        // The check uses Contains, so an instance named PoliceCarWithEnemy(Clone) also matches and
        // is replaced NpcInstantiationDelay seconds later.
        if (collide.name.Contains("PoliceCarWithEnemy"))
        {
            Invoke("ReInstantiatePoliceCar", NpcInstantiationDelay);
        }
    }

    /// <summary>
    /// Spawns the PoliceCarWithEnemy prefab from Resources with no rotation, at the point
    /// RandomNavSphere returns for the player's position, 75 and -1.
    /// </summary>
    private void ReInstantiatePoliceCar()
    {
        Debug.Log("ReInstantiatePoliceCar");
        Instantiate(
    Resources.Load("PoliceCarWithEnemy"),
    SingletonForScripts<LevelConfigurationManager>.Instance.RandomNavSphere(
        SingletonForScripts<References>.Instance.player.position,
        75,
        -1), Quaternion.identity);
    }

    /// <summary>
    /// Each name check is separate. A name containing several of these substrings starts several
    /// respawns, and a name matching none does nothing. The coroutines are started by method name,
    /// so renaming a method below means changing its string here too.
    /// </summary>
    public void ReInstantiateNpc(string name)
    {
        Debug.Log("ReInstantiateNpc called");
        if (name.Contains("ThunderMan-SuperVillian"))
        {
            StartCoroutine("InstantiateSuperVillian");
        }

        if (name.Contains("CarRobo"))
        {
            StartCoroutine("InstantiateCarRobo");
        }

        if (name.Contains("Robot-4"))
        {
            StartCoroutine("InstantiateRobot");
        }

        if (name.Contains("EnemyRobot"))
        {
            StartCoroutine("InstantiateEnemyRobot");
        }
    }

    /// <summary>
    /// Each of these four coroutines waits NpcInstantiationDelay seconds, then spawns the Resources
    /// prefab of the same name near the player, the same way ReInstantiatePoliceCar does.
    /// </summary>
    IEnumerator InstantiateSuperVillian()
    {
        yield return new WaitForSeconds(NpcInstantiationDelay);
        Debug.Log("InstantiateSuperVillian called");
        Instantiate(
        Resources.Load("ThunderMan-SuperVillian"),
        SingletonForScripts<LevelConfigurationManager>.Instance.RandomNavSphere(
            SingletonForScripts<References>.Instance.player.position,
            75,
            -1), Quaternion.identity);

    }

    IEnumerator InstantiateCarRobo()
    {
        yield return new WaitForSeconds(NpcInstantiationDelay);
        Debug.Log("InstantiateCarRobo called");
        Instantiate(
        Resources.Load("CarRobo"),
        SingletonForScripts<LevelConfigurationManager>.Instance.RandomNavSphere(
            SingletonForScripts<References>.Instance.player.position,
            75,
            -1), Quaternion.identity);
    }

    IEnumerator InstantiateRobot()
    {
        yield return new WaitForSeconds(NpcInstantiationDelay);
        Debug.Log("InstantiateRobot called");
        Instantiate(
        Resources.Load("Robot-4"),
        SingletonForScripts<LevelConfigurationManager>.Instance.RandomNavSphere(
            SingletonForScripts<References>.Instance.player.position,
            75,
            -1), Quaternion.identity);
    }

    IEnumerator InstantiateEnemyRobot()
    {
        yield return new WaitForSeconds(NpcInstantiationDelay);
        Debug.Log("InstantiateEnemyRobot called");
        Instantiate(
        Resources.Load("EnemyRobot"),
        SingletonForScripts<LevelConfigurationManager>.Instance.RandomNavSphere(
            SingletonForScripts<References>.Instance.player.position,
            75,
            -1), Quaternion.identity);
    }

    /// <summary>
    /// Scores a human if asked, plays a death sound chosen by name and stops the NPC's Shootable,
    /// NavMeshAgent and BehaviorTree. It then snaps the NPC to parent's origin and plays Grab.
    /// After 2 seconds initMaleParts spawns an effect at its position, and half a second later the
    /// NPC is destroyed.
    /// </summary>
    public void ApplyGrabEffect(Collider collide, GameObject parent, bool addScore)
    {

        if (addScore)
            SingletonForScripts<References>.Instance._pointsmanager.updateScore("human");

        if (collide.gameObject.name.Contains("Female"))
        {
            SingeltonBase<SoundManager>.Instance.DeathSounds("female");
        }
        else
        {
            SingeltonBase<SoundManager>.Instance.DeathSounds("male");
        }
        if (collide.gameObject.GetComponent<Shootable>())
        {
            collide.gameObject.GetComponent<Shootable>().enabled = false;
        }
        if (collide.gameObject.GetComponent<NavMeshAgent>())
        {
            collide.gameObject.GetComponent<NavMeshAgent>().enabled = false;
        }
        if (collide.gameObject.GetComponent<BehaviorTree>())
        {
            collide.gameObject.GetComponent<BehaviorTree>().enabled = false;
        }
        collide.gameObject.transform.SetParent(parent.transform);
        collide.gameObject.transform.localPosition = Vector3.zero;
        collide.gameObject.GetComponent<Animator>().SetBool("Grab", true);
        // tempEnemy holds one object, so a second grab within 2 seconds replaces it and both
        // pending initMaleParts calls use the later one.
        tempEnemy = collide.gameObject;
        Invoke("initMaleParts", 2);
        Destroy(collide.gameObject, 2.5f);
    }

    private void initMaleParts()
    {
        // Runs 2 seconds after the grab, half a second before tempEnemy is destroyed, so its
        // transform can still be read.
        GameObject effect = Instantiate(Resources.Load("Effects/MaleParts"), tempEnemy.transform.position, Quaternion.identity) as GameObject;
        Destroy(effect, 2);
    }

    /// <summary>
    /// A newly added BoxCollider is fitted by Unity to the object's renderer bounds. Its center and
    /// size are copied onto collide only when collide is exactly a BoxCollider, and the temporary
    /// collider is then removed. For other collider types nothing changes.
    /// </summary>
    private void ResetColliderValues(Collider collide)
    {
        BoxCollider dummyCol = collide.gameObject.AddComponent<BoxCollider>();
        Vector3 size = dummyCol.size;
        Vector3 center = dummyCol.center;
        if (collide.GetType() == typeof(BoxCollider))
        {
            (collide as BoxCollider).center = center;
            (collide as BoxCollider).size = size;
        }

        Destroy(dummyCol);
    }

    /// <summary>
    /// Runs in three 4-second stages, 12 seconds in all. First comes an explosion, plus a Rigidbody
    /// for each direct child lacking one and a BoxCollider if it has none. Next the car's collider
    /// and its children's box colliders are turned off. Last the car is destroyed. Each stage first
    /// checks that the collider still exists, since the car may have been destroyed meanwhile.
    /// </summary>
    private IEnumerator DestroyCar(Collider col)
    {
        yield return new WaitForSeconds(4f);
        if (!col)
        {
            yield break;
        }
        Instantiate(Resources.Load("Effects/Explosion"), col.transform.position, Quaternion.identity);

        for (int i = 0; i < col.gameObject.transform.childCount; i++)
        {
            if (!col.transform.GetChild(i).gameObject.GetComponent<Rigidbody>())
            {
                col.transform.GetChild(i).gameObject.AddComponent<Rigidbody>();
                if (!col.transform.GetChild(i).gameObject.GetComponent<BoxCollider>())
                {
                    col.transform.GetChild(i).gameObject.AddComponent<BoxCollider>();
                }
            }
        }

        yield return new WaitForSeconds(4f);
        if (!col)
        {
            yield break;
        }
        col.enabled = false;

        for (int i = 0; i < col.gameObject.transform.childCount; i++)
        {
            if (col.transform.GetChild(i).gameObject.GetComponent<BoxCollider>())
            {
                col.transform.GetChild(i).gameObject.GetComponent<BoxCollider>().enabled = false;
            }
        }

        yield return new WaitForSeconds(4f);
        if (col)
        {
            Destroy(col.gameObject);
        }
    }

    /// <summary>
    /// Each overload adds a Rigidbody only when the object has none. Mass and drag go only to a
    /// newly added body, so an existing Rigidbody keeps its own values.
    /// </summary>
    private void AttachRigidbody(Collider collide)
    {
        if (!collide.gameObject.GetComponent<Rigidbody>())
        {
            collide.gameObject.AddComponent<Rigidbody>();
        }
    }
    private void AttachRigidbody(Collider collide, float mass)
    {
        if (!collide.gameObject.GetComponent<Rigidbody>())
        {
            collide.gameObject.AddComponent<Rigidbody>();
            Rigidbody body = collide.gameObject.GetComponent<Rigidbody>();
            body.mass = mass;
        }
    }
    private void AttachRigidbody(Collider collide, float mass, float drag)
    {
        if (!collide.gameObject.GetComponent<Rigidbody>())
        {
            collide.gameObject.AddComponent<Rigidbody>();
            Rigidbody body = collide.gameObject.GetComponent<Rigidbody>();
            body.mass = mass;
            body.drag = drag;
        }
    }
    /// <summary>
    /// These overloads do the same for the object a CharacterController touched, reached through
    /// ControllerColliderHit.
    /// </summary>
    private void AttachRigidbody(ControllerColliderHit collide)
    {
        if (!collide.gameObject.GetComponent<Rigidbody>())
        {
            collide.gameObject.AddComponent<Rigidbody>();
        }
    }
    private void AttachRigidbody(ControllerColliderHit collide, float mass)
    {
        if (!collide.gameObject.GetComponent<Rigidbody>())
        {
            collide.gameObject.AddComponent<Rigidbody>();
            Rigidbody body = collide.gameObject.GetComponent<Rigidbody>();
            body.mass = mass;
        }
    }
    private void AttachRigidbody(ControllerColliderHit collide, float mass, float drag)
    {
        if (!collide.gameObject.GetComponent<Rigidbody>())
        {
            collide.gameObject.AddComponent<Rigidbody>();
            Rigidbody body = collide.gameObject.GetComponent<Rigidbody>();
            body.mass = mass;
            body.drag = drag;
        }
    }
    #endregion
}

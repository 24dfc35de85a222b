using UnityEngine;

/// <summary>
/// The lion clone of the twin attack: runs at its target, strikes it as NPCDetectionManager does
/// and is gone.
/// </summary>
public class TwinLionAttack : MonoBehaviour
{
    [HideInInspector]
    public Transform target;
    public float speed = 20f;
    public float strikeDistance = 2f;

    void Update()
    {
        // A target destroyed on the way leaves nothing to strike.
        if (!target)
        {
            Destroy(gameObject);
            return;
        }
        Vector3 toTarget = target.position - transform.position;
        toTarget.y = 0f;
        if (toTarget.magnitude <= strikeDistance)
        {
            SingletonForScripts<References>.Instance._npcDetectionManager.StrikeTarget(target.GetComponent<Collider>(), Constants.AttackType.HIT, transform.position);
            Destroy(gameObject);
            return;
        }
        transform.rotation = Quaternion.LookRotation(toTarget);
        transform.position += toTarget.normalized * speed * Time.deltaTime;
    }
}

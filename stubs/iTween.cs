// Stand-in for iTween and ITweenMagic (outside tweening code, not here): a small driver component
// moves or turns the object linearly over the given time, in scaled time.
using UnityEngine;

public static class iTween
{
    public static void MoveTo(GameObject target, Vector3 position, float time)
    {
        var tween = Driver(target);
        tween.moveFrom = target.transform.position;
        tween.moveTo = position;
        tween.moveTime = time;
        tween.moveAt = 0f;
        tween.moving = true;
    }

    public static void RotateTo(GameObject target, Vector3 rotation, float time)
    {
        var tween = Driver(target);
        tween.turnFrom = target.transform.rotation;
        tween.turnTo = Quaternion.Euler(rotation);
        tween.turnTime = time;
        tween.turnAt = 0f;
        tween.turning = true;
    }

    static iTweenDriver Driver(GameObject target)
    {
        var driver = target.GetComponent<iTweenDriver>();
        return driver ? driver : target.AddComponent<iTweenDriver>();
    }
}

// A new MoveTo replaces the running move, a new RotateTo the running turn.
internal class iTweenDriver : MonoBehaviour
{
    internal bool moving, turning;
    internal Vector3 moveFrom, moveTo;
    internal Quaternion turnFrom, turnTo;
    internal float moveTime, moveAt, turnTime, turnAt;

    void Update()
    {
        if (moving)
        {
            moveAt += Time.deltaTime;
            float t = moveTime > 0f ? Mathf.Clamp01(moveAt / moveTime) : 1f;
            transform.position = Vector3.Lerp(moveFrom, moveTo, t);
            moving = t < 1f;
        }
        if (turning)
        {
            turnAt += Time.deltaTime;
            float t = turnTime > 0f ? Mathf.Clamp01(turnAt / turnTime) : 1f;
            transform.rotation = Quaternion.Slerp(turnFrom, turnTo, t);
            turning = t < 1f;
        }
    }
}

// Slides its object back to the local position it had when first enabled (a gun drawing back in).
public class ITweenMagic : MonoBehaviour
{
    const float ReturnTime = 0.3f;
    bool homeKnown, returning;
    Vector3 home, from;
    float at;

    void OnEnable()
    {
        if (!homeKnown)
        {
            home = transform.localPosition;
            homeKnown = true;
        }
    }

    public void PlayReverseWorldMovement()
    {
        from = transform.localPosition;
        at = 0f;
        returning = true;
    }

    void Update()
    {
        if (!returning)
            return;
        at += Time.deltaTime;
        transform.localPosition = Vector3.Lerp(from, home, Mathf.Clamp01(at / ReturnTime));
        returning = at < ReturnTime;
    }
}

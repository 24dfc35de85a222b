using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Deals the damage of every attack: looks around the player within range and strikes the humans,
/// cars, robots and villains there, and the street props for a stomp. STOMP and KILL strike all in
/// range (KILL leaves props alone), HIT the nearest target, Grab the nearest human.
/// </summary>
public class NPCDetectionManager : MonoBehaviour
{
    // Health a robot or a villain loses per strike.
    private const int DAMAGE = 50;
    private const int PROP_FORCE = 10;

    void Awake()
    {
        SingletonForScripts<References>.Instance._npcDetectionManager = this;
    }

    public void AttackTarget(Constants.AttackType attackType, int range)
    {
        Transform player = SingletonForScripts<References>.Instance.player;
        Collider[] colliders = Physics.OverlapSphere(player.position, range);

        if (attackType == Constants.AttackType.Grab)
        {
            Collider human = Nearest(colliders, player.position, true);
            if (human)
            {
                SingletonForScripts<References>.Instance.ApplyGrabEffect(human, SingletonForScripts<References>.Instance._playerAttackController.Mouth, true);
                // Untagged as GrabAttackAnimationEvent does, so the held human is not struck again.
                human.gameObject.tag = "Untagged";
            }
        }
        else if (attackType == Constants.AttackType.HIT)
        {
            Collider target = Nearest(colliders, player.position, false);
            if (target)
            {
                StrikeTarget(target, attackType, player.position);
            }
        }
        else
        {
            // An object with several colliders is struck once.
            List<GameObject> struck = new List<GameObject>();
            foreach (Collider col in colliders)
            {
                if (!struck.Contains(col.gameObject))
                {
                    struck.Add(col.gameObject);
                    StrikeTarget(col, attackType, player.position);
                }
            }
        }
    }

    /// <summary>
    /// Strikes one target by its tag, pushing it away from origin. Humans and props score through
    /// References, robots and villains as they die, and a wrecked car here. Struck humans, props
    /// and cars are untagged, so they are not struck again.
    /// </summary>
    public void StrikeTarget(Collider target, Constants.AttackType attackType, Vector3 origin)
    {
        Vector3 direction = target.transform.position - origin;
        direction.y = 0f;
        direction = direction.normalized;

        switch (target.gameObject.tag)
        {
        case "Enemy":
            SingletonForScripts<References>.Instance.ApplyCollisionEffectEnemy(target, direction, true);
            break;
        case "TrafficCar":
            SingletonForScripts<References>.Instance.ApplyCollisionEffectVehicle(target, direction, true);
            target.gameObject.tag = "Untagged";
            SingletonForScripts<References>.Instance._pointsmanager.updateScore("TrafficCar");
            break;
        case "Robot":
            target.GetComponent<EnemyHealthController>().ReduceHealthEnemy(DAMAGE);
            break;
        case "SuperVillian":
            target.GetComponent<NPCSuperVillian>().ReduceHeath(DAMAGE);
            break;
        default:
            if (attackType == Constants.AttackType.STOMP)
            {
                StrikeProp(target, direction);
            }
            break;
        }
    }

    // Prop names and sounds as PropsUpdateScore passes them.
    void StrikeProp(Collider prop, Vector3 direction)
    {
        switch (prop.gameObject.tag)
        {
        case "Bench":
            HitProp(prop, "bench", 9, "Effects/Sparks", direction);
            break;
        case "Bush":
            HitProp(prop, "bush", 9, "Effects/Sparks", direction);
            break;
        case "Lights":
        case "TrafficLights":
            HitProp(prop, "light", 9, "Effects/Sparks", direction);
            break;
        case "TrashCans":
            HitProp(prop, "trashCan", 9, "Effects/Sparks", direction);
            break;
        case "MailBox":
            HitProp(prop, "mailBox", 9, "Effects/Sparks", direction);
            break;
        case "StreetPhone":
            HitProp(prop, "phoneBooth", 9, "Effects/Sparks", direction);
            break;
        case "Hydrant":
            HitProp(prop, "hydrant", 8, "Effects/WaterFountain", direction);
            break;
        case "Tree":
            HitProp(prop, "tree", 8, "Effects/Sparks", direction);
            break;
        }
    }

    void HitProp(Collider prop, string propName, int soundID, string effectPath, Vector3 direction)
    {
        SingletonForScripts<References>.Instance.ApplyCollisionEffectProps(prop, propName, soundID, PROP_FORCE, prop.transform, effectPath, direction, true);
    }

    // The nearest human, or with humansOnly false the nearest human, car, robot or villain.
    Collider Nearest(Collider[] colliders, Vector3 origin, bool humansOnly)
    {
        Collider nearest = null;
        float minDistance = Mathf.Infinity;
        foreach (Collider col in colliders)
        {
            bool isTarget = col.CompareTag("Enemy");
            if (!humansOnly)
            {
                isTarget = isTarget || col.CompareTag("TrafficCar") || col.CompareTag("Robot") || col.CompareTag("SuperVillian");
            }
            float distance = Vector3.Distance(origin, col.transform.position);
            if (isTarget && distance < minDistance)
            {
                minDistance = distance;
                nearest = col;
            }
        }
        return nearest;
    }
}

using UnityEngine;

/// <summary>
/// Drives a traffic car forward while active. Attacks clear active so the car stops.
/// </summary>
public class TrafficAI : MonoBehaviour
{
    public bool active = true;
    public float speed = 8f;

    void Update()
    {
        if (active)
        {
            transform.position += transform.forward * speed * Time.deltaTime;
        }
    }
}

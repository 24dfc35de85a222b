using UnityEngine;

/// <summary>
/// Scene singleton: Instance is the scene's object of type T, found once and remembered until it
/// is destroyed. Null when the scene has none.
/// </summary>
public class SingletonForScripts<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T instance;

    public static T Instance
    {
        get
        {
            // A destroyed object equals null, so a new scene's object is looked up again.
            if (instance == null)
            {
                instance = FindObjectOfType<T>();
            }
            return instance;
        }
    }
}

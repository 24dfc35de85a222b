/*
 * Handles the Yes and No buttons of a more-games popup. Yes opens a store listing chosen by
 * UserPrefs.isAmazonBuild, and both buttons destroy the first object tagged Popup.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MoreGamesListener : MonoBehaviour
{

    void Start()
    {
    }

    public void Button_Yes()
    {
        if (UserPrefs.isAmazonBuild)
        {
            Application.OpenURL("amzn://apps/android?s=com.example");
        }
        else
        {
            Application.OpenURL("https://play.google.com/store/apps/developer?id=Example%20Studio");
        }

        Destroy(GameObject.FindWithTag("Popup"));
    }

    public void Button_No()
    {
        Destroy(GameObject.FindWithTag("Popup"));
    }
}

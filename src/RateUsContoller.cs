/*
 * Star rating buttons that fill in the stars up to the clicked one. Half a second later they open
 * a store page, mark the game as rated and move it to the level-complete state. GameObject.Find in
 * Start only finds active objects, so both star panels must be active then.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class RateUsContoller : MonoBehaviour
{
    GameObject filledStarsPanel, emptyStarsPanel;

    private void Start()
    {
        filledStarsPanel = GameObject.Find("FilledStars");
        emptyStarsPanel = GameObject.Find("EmptyStars");
    }

    public void BtnOnClick()
    {
        // For a name ending in 4, Image1 to Image4 are shown in the filled panel and hidden in the
        // empty one. A non-digit last character gives -1, and neither loop runs.
        int count = (int)char.GetNumericValue(name[name.Length - 1]);
        for (int i = 1; i <= count; i++)
        {
            string image = "Image" + i.ToString();
            filledStarsPanel.transform.Find(image).gameObject.SetActive(true);
        }

        for (int i = 1; i <= count; i++)
        {
            string image = "Image" + i.ToString();
            emptyStarsPanel.transform.Find(image).gameObject.SetActive(false);
        }
        // Invoke looks up RateUs by its name string.
        Invoke("RateUs", 0.5f);
    }

    void RateUs()
    {

        SingeltonBase<GAManager>.Instance.LogDesignEvent("RateUS:Rate");
        if (UserPrefs.isAmazonBuild)
        {
            Application.OpenURL("amzn://apps/android?p=com.example.robotgame");
        }
        else
        {
            Application.OpenURL("market://details?id=com.example.robotgame");
        }
        UserPrefs.isRatesUS = true;
        Destroy(GameObject.FindWithTag("RateUs"));
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.LEVELCOMPLETE);
    }

    void sendRateUsCall()
    {

        Debug.Log("sendRateUsCall");
        Application.OpenURL("market://details?id=com.example.robotgame");
    }
}

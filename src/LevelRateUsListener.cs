/*
 * Handles the buttons of a rate-us popup and picks each button's action from its object name.
 * Start runs on every object with this script and pauses the game. Never, Later and Cancel close
 * the popup at once, resume the game and move it to its level-complete state. Review and the star
 * buttons set the rated flag, then hand off to RateUs half a second later. RateUs opens a store
 * page, resumes the game and closes the popup.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelRateUsListener : MonoBehaviour
{
    GameObject starsPanel;

    private void Start()
    {
        starsPanel = GameObject.FindWithTag("StarsPanel");
        // Only the object named btn_Never enables the submenu background.
        if (gameObject.name.Equals("btn_Never"))
        {
            SingeltonBase<SubMenuManager>.Instance.EnableBackground();
        }
        GameObject.FindWithTag("Manager").GetComponent<PauseResume>().pauseGame();
    }

    public void BtnOnClick()
    {
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
        // Names are compared exactly. A name that matches none of the four buttons is handled as a
        // star button.
        if (name.Equals("btn_Never"))
        {
            SingeltonBase<GAManager>.Instance.LogDesignEvent("RateUS:Never");
            Destroy(GameObject.FindWithTag("RateUs"));
            // Never saves the rated flag. Later and Cancel leave the flag unchanged.
            UserPrefs.isRatesUS = true;
            UserPrefs.Save();
            GameObject.FindWithTag("Manager").GetComponent<PauseResume>().resumeGame();
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.LEVELCOMPLETIONSOUND, GameManager.GameState.LEVELCOMPLETE);
        }
        else if (name.Equals("btn_Later"))
        {
            SingeltonBase<GAManager>.Instance.LogDesignEvent("RateUS:Later");
            Destroy(GameObject.FindWithTag("RateUs"));

            // Sound and music are unmuted only if the player's saved settings have them on.
            if (UserPrefs .isSound)
            {
                SingeltonBase<SoundManager>.Instance.UnMuteSound();
            }
            if (UserPrefs.isMusic)
            {
                SingeltonBase<SoundManager>.Instance.UnMuteMusic();
            }
            GameObject.FindWithTag("Manager").GetComponent<PauseResume>().resumeGame();

            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.LEVELCOMPLETIONSOUND, GameManager.GameState.LEVELCOMPLETE);
        }
        else if (name.Equals("btn_Cancel"))
        {
            SingeltonBase<GAManager>.Instance.LogDesignEvent("RateUS:Cancel");
            Destroy(GameObject.FindWithTag("RateUs"));
            GameObject.FindWithTag("Manager").GetComponent<PauseResume>().resumeGame();
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.LEVELCOMPLETIONSOUND, GameManager.GameState.LEVELCOMPLETE);
        }
        else if (name.Equals("btn_Review"))
        {
            // Invoke finds RateUs by its name string, so renaming that method breaks this delay.
            Invoke("RateUs", 0.5f);
            UserPrefs.isRatesUS = true;
            UserPrefs.Save();

        }
        else
        {
            // The last character of the name gives the star count. A name ending in 3 gives 3 and
            // switches on the toggles under Image1 to Image3, each of which must exist under the
            // stars panel. A non-digit gives -1 and switches on nothing.
            int count = (int)char.GetNumericValue(name[name.Length - 1]);
            for (int i = 1; i <= count; i++)
            {
                string image = "Image" + i.ToString();
                starsPanel.transform.Find(image).gameObject.GetComponent<Toggle>().isOn = true;
            }
            Invoke("RateUs", 0.5f);
            UserPrefs.isRatesUS = true;
            UserPrefs.Save();
        }
    }

    void RateUs()
    {
        // UserPrefs.isAmazonBuild chooses which store page opens. The unmute, resume and
        // level-complete steps match the Later button.
        SingeltonBase<GAManager>.Instance.LogDesignEvent("RateUS:Rate");
        if (UserPrefs.isAmazonBuild)
        {
            Application.OpenURL("amzn://apps/android?p=com.example.robotgame");
        }
        else
        {
            Application.OpenURL("market://details?id=com.example.robotgame");
        }
        if (UserPrefs.isSound)
        {
            SingeltonBase<SoundManager>.Instance.UnMuteSound();
        }
        if (UserPrefs.isMusic)
        {
            SingeltonBase<SoundManager>.Instance.UnMuteMusic();
        }
        GameObject.FindWithTag("Manager").GetComponent<PauseResume>().resumeGame();
        UserPrefs.isRatesUS = true;
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.LEVELCOMPLETIONSOUND, GameManager.GameState.LEVELCOMPLETE);
        Destroy(GameObject.FindWithTag("RateUs"));
    }

    void sendRateUsCall()
    {

        Debug.Log("sendRateUsCall");
        Application.OpenURL("market://details?id=com.example.robotgame");
    }
}

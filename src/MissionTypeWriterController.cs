/*
 * Shows the current level's mission text one character at a time, then after a pause brings back
 * the HUD and tutorial panels and removes itself. Start logs a level-start event, builds the
 * description table and starts the TypeWriter coroutine with the entry at the current level index.
 * The coroutine handles the hand-back: it raises the HUD canvas group's alpha and interactability
 * and the tutorial panel's alpha, then destroys this object.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class MissionTypeWriterController : MonoBehaviour
{
    [SerializeField]
    private Text levelPrintText;
    /// <summary>
    /// Rebuilt by GetLevelDescription each time Start runs, and indexed by the zero-based current
    /// level.
    /// </summary>
    string[] LEVEL_DESCRIPTION;
    void Start()
    {
        
        // The level index is zero-based, so level 0 is logged as "Gameplay:LevelStart:1".
        SingeltonBase<GAManager>.Instance.LogDesignEvent("Gameplay:LevelStart:" + (UserPrefs.currentLevel + 1));
        GetLevelDescription();
        var levelText = LEVEL_DESCRIPTION[UserPrefs.currentLevel];
        StartCoroutine(TypeWriter(levelText));
    }

    IEnumerator TypeWriter(string stringlevelText)
    {
        int i = 0;
        string generatedString = string.Empty;
        // Each pass appends one character and waits 0.05 seconds, so a 40-character description
        // takes about 2 seconds to finish before the 2-second pause below.
        while (i < stringlevelText.Length)
        {
            generatedString += stringlevelText[i++];
            levelPrintText.text = generatedString;

            yield return new WaitForSeconds(0.05f);
        }

        yield return new WaitForSeconds(2.0f);
        // These steps run only after the whole text has been shown and the pause has ended.
        SingletonForScripts<References>.Instance._eventHandlerHUD.GetComponent<CanvasGroup>().alpha = 1f;
        SingletonForScripts<References>.Instance._eventHandlerHUD.GetComponent<CanvasGroup>().interactable = true;
        FindObjectOfType<TutorialManager>().GetComponent<CanvasGroup>().alpha = 1f;
        Destroy(gameObject);
    }

    public void onBtnClick()
    {
        // Destroying the object ends the TypeWriter coroutine, so when this button is used the HUD
        // and tutorial alpha changes at the coroutine's end are not made by this script.
        Destroy(gameObject);
    }

    private void GetLevelDescription()
    {
        // Every entry reads the target points of the current level, not of its own position, so
        // only the selected entry's number matters. The entry at index 2 has no target score at
        // all. There are 24 entries, listed in level order.
        LEVEL_DESCRIPTION = new string[]
        {
            " Destroy Your Enemies with\n Your Powerful Attacks\n" +  "Target Score: " + Constants.LevelTargetPoints[UserPrefs.currentLevel] ,
            " Destroy the City and \nKill Them All!\n Target Score: " + Constants.LevelTargetPoints[UserPrefs.currentLevel],
            " Use your Attacks to Destroy Each of \nHumans And Robots " ,
            " Robots Everywhere,\n Show Them Who is Better!\n Target Score: " + Constants.LevelTargetPoints[UserPrefs.currentLevel],
            " Use your Powers To Destroy \nYour enemies."
            + "\nTarget Score: " + Constants.LevelTargetPoints[UserPrefs.currentLevel],
            " No one is Your Friend Here!\n kill them All.\n Target Score: " + Constants.LevelTargetPoints[UserPrefs.currentLevel],
            " Still a long way ahead, \nKeep Going!\n Target Score: " + Constants.LevelTargetPoints[UserPrefs.currentLevel],
            " Still Thirsty?\nFind and  kill Robots!\n Target Score:" + Constants.LevelTargetPoints[UserPrefs.currentLevel],
            " You have made Enemies!\n Ready to Fight Them?\n Target Score: " + Constants.LevelTargetPoints[UserPrefs.currentLevel],
            " Looking Good!\n Robots are ready to attack,\n are you ready?\n Target Score: " + Constants.LevelTargetPoints[UserPrefs.currentLevel],
            " Keep Destroying,\n you will soon be Victorious."
            +"\nTarget Score: " + Constants.LevelTargetPoints[UserPrefs.currentLevel],
            " Nothing can stop your way!\n Keep heading."+"\n  Score Needed:"+ Constants.LevelTargetPoints[UserPrefs.currentLevel],
            " New Robots Ahead! \nDefeat them to Proceed!  \nTarget Score: " + Constants.LevelTargetPoints[UserPrefs.currentLevel],
            " Great! \nShow The World What you are! \n Target Score: " + Constants.LevelTargetPoints[UserPrefs.currentLevel],
            " Atttacked By Robots, \nKill them or Get Killed! \nTarget Score: " + Constants.LevelTargetPoints[UserPrefs.currentLevel],
            " Dont Stop,\n the End is Near! \nTarget Score: " + Constants.LevelTargetPoints[UserPrefs.currentLevel],
            " Congrats!\nYou are in the final phase now.\nDestroy everything " 
            + "\n Target Score: " + Constants.LevelTargetPoints[UserPrefs.currentLevel],
            " Not far away from destination.\nMove ahead.\n Target Score: " + Constants.LevelTargetPoints[UserPrefs.currentLevel],
            " There is lot to destroy! \nEnjoy.\n Target Score: " + Constants.LevelTargetPoints[UserPrefs.currentLevel],
            " Don't lose hope now. \n Target Score: " + Constants.LevelTargetPoints[UserPrefs.currentLevel],
            " Its your time to Shine \n Target Score: " + Constants.LevelTargetPoints[UserPrefs.currentLevel],
            " Come on just two more \n Target Score: " + Constants.LevelTargetPoints[UserPrefs.currentLevel],
            " Just one shot away from \nglory  \n Target Score: " + Constants.LevelTargetPoints[UserPrefs.currentLevel],
            " You are King Now. Rule! \n Target Score: " + Constants.LevelTargetPoints[UserPrefs.currentLevel],
        };
       
    }
}

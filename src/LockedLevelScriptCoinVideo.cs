/*
 * Handles the buttons of a locked-level popup that is found by its tag. Cancel returns to level
 * selection. Two buttons record which reward a rewarded video is for and then show it. A coin
 * button buys one more unlocked level for the current episode for 200 coins.
 */
using UnityEngine;

public class LockedLevelScriptCoinVideo : MonoBehaviour
{
    public LockedLevelScriptCoinVideo()
    {
    }

    void Start()
    {

    }

    void Update()
    {

    }

    public void OnBtnCancel()
    {
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.LEVELSELECTIONMENU);
        Destroy(GameObject.FindGameObjectWithTag("LockedLevelScriptCoinVideo"));
    }

    /// <summary>
    /// The popup is destroyed right after the ad is requested, while OnTextureBtnVideo leaves it
    /// open.
    /// </summary>
    public void OnBtnVideo()
    {
        Variables.videoAdRewardType = Variables.VideoAdReward.LEVEL_UNLOCK;
        SingeltonBase<AdsManager>.Instance.ShowRewardedVideo();
        Destroy(GameObject.FindGameObjectWithTag("LockedLevelScriptCoinVideo"));
    }

    public void OnTextureBtnVideo()
    {
        Variables.videoAdRewardType = Variables.VideoAdReward.PLAYER_UNLOCK;
        SingeltonBase<AdsManager>.Instance.ShowRewardedVideo();
    }

    public void onBtnCoin()
    {
       
		if (UserPrefs.totalCoins >= 200)
        {
            SingeltonBase<GAManager>.Instance.LogResourceEvent(true, "Coin", 200 , "Coin", "Coin");
            // Episodes are counted from 1, so episode 1 uses slot 0; the count rises by one and is
            // saved together with the lower coin total below.
            UserPrefs.unlockLevelsArrays[UserPrefs.currentEpisode - 1] = UserPrefs.unlockLevelsArrays[UserPrefs.currentEpisode - 1] + 1;
            SingeltonBase<GameManager>.Instance.SubtractCoins(200);
            UserPrefs.Save();
            Destroy(GameObject.FindGameObjectWithTag("LevelSelectionMenu"));
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.LEVELSELECTIONMENU);

            if (GameObject.FindGameObjectWithTag("LevelFail"))
            {
                Destroy(GameObject.FindGameObjectWithTag("LevelFail"));
            }

            Destroy(GameObject.FindGameObjectWithTag("LockedLevelScriptCoinVideo"));
            SingeltonBase<MenuManager>.Instance.StartMenu();
        }
		else
		{
			// Without enough coins the popup stays open and only the game state changes.
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.OUTOFCOINS);	
		}        

    }
  
}

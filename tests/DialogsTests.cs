/*
 * Drives the pause dialog and the locked-level popup with Play's command runner, then checks game
 * state, time scale, audio flags and saved preferences after each button press. Paused starts
 * level 1, pauses it from the HUD and returns the player object from before the pause. A test can
 * then tell whether the level reloaded by checking whether that object was destroyed. LockedLevel
 * starts level 1, sets the coin total, spawns the popup, presses one of its buttons and returns
 * the captured output. The tests change UserPrefs only after Play.Level has reset them to their
 * defaults.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DialogsTests
{
    /// <summary>
    /// A destroyed Unity object tests as false, so after a reload the returned object reads false
    /// while Play.Refs.player points at the new player.
    /// </summary>
    static GameObject Paused()
    {
        Play.Level(1);
        GameObject player = Play.Refs.player.gameObject;
        // The first wait lets the level run before the pause click, and the second lets the pause
        // dialog appear before a button on it is called.
        Play.Do("wait 0.1", "call HUD OnPauseClick", "wait 0.1");
        return player;
    }

    static SoundManager Sound
    {
        get { return SoundManager.Instance; }
    }

    /// <summary>
    /// The resume button is tried with two handlers, and both must end the same way as cancel.
    /// </summary>
    [Theory]
    [InlineData("btn_Resume", "OnResumeClick")]
    [InlineData("btn_Cancel", "OnCancelClick")]
    [InlineData("btn_Resume", "BtnOnClick")]
    public void ResumeAndCancelPlayOnWithTheSavedSoundSettings(string button, string method)
    {
        Paused();
        // Music is turned off after the pause, so resuming must apply the saved setting: music
        // stays muted while effects, left on by Play.Level, are unmuted.
        UserPrefs.isMusic = false;
        Play.Do("call " + button + " " + method, "wait 0.1");
        Assert.Equal(GameManager.GameState.GAMEPLAY, Play.State);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(AudioListener.pause);
        Assert.False(Sound.EffectsSoundSource.mute);
        Assert.True(Sound.BackgroundSoundSource.mute);
        // The dialog button must be gone once play resumes; Play.Find also looks for the name with
        // (Clone) appended.
        Assert.False(Play.Find(button));
    }

    [Fact]
    public void RestartShowsTheLoadingBarThenLoadsTheLevelAgain()
    {
        GameObject player = Paused();
        // At 0.2 s the load is partway through: the bar reads 0.9 to three decimals, the text
        // reads 90%, and the old player still exists.
        Play.Do("call btn_Restart OnRestartClick", "wait 0.2");
        Assert.False(GameObject.FindWithTag("LevelExit"));
        Assert.Equal(1f, Time.timeScale);
        Assert.False(AudioListener.pause);
        Assert.True(MenuManager.loadingCalled);
        Assert.False(Sound.BackgroundSoundSource.mute);
        Assert.Equal(0.9f, Play.Get<Image>("LoadingBar").fillAmount, 3);
        Assert.Equal("90%", Play.Get<Text>("LoadingText").text);
        Assert.True(player);
        // One more second finishes the load, so the old player is destroyed, a new one is
        // referenced and the loading object is gone.
        Play.Do("wait 1");
        Assert.False(player);
        Assert.True(Play.Refs.player);
        Assert.False(GameObject.FindWithTag("Loading"));
        Assert.Equal(GameManager.GameState.GAMEPLAY, Play.State);
    }

    [Fact]
    public void RestartButtonReloadsTheLevelAtOnce()
    {
        GameObject player = Paused();
        // The button's own handler reloads within 0.02 s, with no loading stage to wait through.
        Play.Do("call btn_Restart BtnOnClick", "wait 0.02");
        Assert.False(player);
        Assert.True(Play.Refs.player);
        Assert.Equal(GameManager.GameState.GAMEPLAY, Play.State);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(AudioListener.pause);
        Assert.False(GameObject.FindWithTag("LevelExit"));
    }

    [Theory]
    [InlineData("OnHomeClick")]
    [InlineData("BtnOnClick")]
    public void HomeGoesToTheMenuWithTheSavedSoundSettings(string method)
    {
        GameObject player = Paused();
        // Sound is turned off after the pause, so going home must mute effects from the saved
        // setting while music, still on, is unmuted.
        UserPrefs.isSound = false;
        Play.Do("call btn_Home " + method, "wait 0.02");
        Assert.False(player);
        Assert.False(GameObject.FindWithTag("Hud"));
        Assert.Equal(GameManager.GameState.MAINMENU, Play.State);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(AudioListener.pause);
        Assert.True(Sound.EffectsSoundSource.mute);
        Assert.False(Sound.BackgroundSoundSource.mute);
    }

    /// <summary>
    /// Episodes are counted from 1 here, so episode 1 reads index 0 of the unlock array.
    /// </summary>
    static int Unlocked
    {
        get { return UserPrefs.unlockLevelsArrays[UserPrefs.currentEpisode - 1]; }
    }

    /// <summary>
    /// The coins are set after Play.Level, which zeroes them, and before the popup spawns.
    /// </summary>
    static string LockedLevel(int coins, string button)
    {
        Play.Level(1);
        UserPrefs.totalCoins = coins;
        return Play.Do("spawn uGUIMenus/LockedLevel", "wait 0.1", "call LockedLevel " + button, "wait 0.1");
    }

    /// <summary>
    /// 199 coins is one short of the 200 that the next test spends exactly, so the purchase opens
    /// the out-of-coins state over the popup and changes nothing.
    /// </summary>
    [Fact]
    public void CoinsShortOfThePriceOpenOutOfCoinsAndSpendNothing()
    {
        UserPrefs.currentEpisode = 1;
        int unlocked = Unlocked;
        LockedLevel(199, "onBtnCoin");
        Assert.Equal(GameManager.GameState.OUTOFCOINS, Play.State);
        Assert.True(GameObject.FindWithTag("OutOfCoins"));
        Assert.True(GameObject.FindWithTag("LockedLevelScriptCoinVideo"));
        Assert.Equal(199, UserPrefs.totalCoins);
        Assert.Equal(unlocked, Unlocked);
    }

    [Fact]
    public void ExactlyThePriceUnlocksTheEpisodesNextLevelAndIsSaved()
    {
        // Episode 2 is used so the checks can see that index 1 of the unlock array moves while
        // index 0 stays put.
        UserPrefs.currentEpisode = 2;
        int first = UserPrefs.unlockLevelsArrays[0], unlocked = Unlocked;
        // 200 coins minus the 200 price leaves 0, and episode 2's unlock count rises by one, for
        // example from 3 to 4.
        LockedLevel(200, "onBtnCoin");
        UserPrefs.currentEpisode = 1;
        Assert.Equal(0, UserPrefs.totalCoins);
        Assert.Equal(unlocked + 1, UserPrefs.unlockLevelsArrays[1]);
        Assert.Equal(first, UserPrefs.unlockLevelsArrays[0]);
        Assert.False(GameObject.FindWithTag("LockedLevelScriptCoinVideo"));
        Assert.Equal(GameManager.GameState.LEVELSELECTIONMENU, Play.State);
        // The reads after Host.Reset check what the purchase persisted; the -1 default makes a
        // missing TotalCoins key fail.
        Host.Reset();
        Assert.Equal(0, PlayerPrefs.GetInt("TotalCoins", -1));
        Assert.Equal(unlocked + 1, PlayerPrefs.GetInt("UnlockLevels2"));
    }

    [Fact]
    public void VideoClosesThePopupAndGrantsNothing()
    {
        UserPrefs.currentEpisode = 1;
        int unlocked = Unlocked;
        // 500 coins would cover the price, so the unchanged total shows that the video path spends
        // nothing; the output must mention a rewarded video.
        Assert.Contains("rewarded video", LockedLevel(500, "OnBtnVideo"));
        // The reward type is set to LEVEL_UNLOCK even though no level is unlocked yet.
        Assert.Equal(Variables.VideoAdReward.LEVEL_UNLOCK, Variables.videoAdRewardType);
        Assert.False(GameObject.FindWithTag("LockedLevelScriptCoinVideo"));
        Assert.Equal(500, UserPrefs.totalCoins);
        Assert.Equal(unlocked, Unlocked);
    }
}

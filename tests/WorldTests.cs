/*
 * Runs level 1 and checks how scene objects behave over time: traffic, civilians, aliens,
 * soldiers, rocks, trees and ragdolls. It also covers pausing, the rate-us, more-games and
 * locked-level popups, sound settings and several helper scripts. Each test starts from
 * Play.Level, moves objects with Play.Put relative to the player and advances game time with wait
 * commands. Its timing asserts are therefore tied to the lengths of those waits. Apart measures
 * how far a named object is from a point.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;

public class WorldTests
{
    static float Apart(string a, Vector3 b)
    {
        return Vector3.Distance(Play.Find(a).transform.position, b);
    }

    [Fact]
    public void TrafficDrivesUntilStompedThenExplodesAndGoes()
    {
        Play.Level(1);
        GameObject car = Play.Find("TrafficCar");
        float x = car.transform.position.x;
        Play.Do("wait 1");
        // One second of driving moves the car 7.5 to 8.5 units along x, about 8 units a second.
        Assert.InRange(car.transform.position.x - x, 7.5f, 8.5f);
        Play.Put("TrafficCar", 4f, 0f);
        Play.Do("call HUD StompAttack", "wait 1");
        Rigidbody body = car.GetComponent<Rigidbody>();
        x = car.transform.position.x;
        Play.Do("wait 1");
        // After the stomp the car moves only by its rigidbody velocity, so over one second its x
        // changes by velocity.x, to one decimal place.
        Assert.Equal(x + body.velocity.x, car.transform.position.x, 1);
        Assert.False(Play.Find("Explosion"));
        // The explosion appears between 2 s and 4.8 s after the stomp, and the car is removed
        // between 12.4 s and 12.8 s.
        Play.Do("wait 2.8");
        Assert.True(Play.Find("Explosion"));
        Play.Do("wait 7.6");
        Assert.True(car);
        Play.Do("wait 0.4");
        Assert.False(car);
    }

    [Fact]
    public void CiviliansWanderRunNearThePlayerAndSleepOutsideTheZone()
    {
        Play.Level(1);
        GameObject far = Play.Find("Human_Far");
        NavMeshAgent male = Play.Get<NavMeshAgent>("Human_Male");
        Vector3 start = male.transform.position;
        Play.Do("wait 1");
        Assert.True(Apart("Human_Male", start) > 1f);
        Assert.Equal(2f, male.speed);
        // Human_Far starts with its agent disabled, while Human_Male has walked more than 1 unit
        // at speed 2.
        Assert.False(far.GetComponent<NavMeshAgent>().enabled);
        Play.Put("Human_Male", 0f, 2.5f);
        Play.Do("wait 0.1");
        // About 14 units away the speed reads 2; after 0.1 s at 2.5 units ahead it reads 4.
        Play.Put("Human_Male", 10f, 10f);
        Play.Do("wait 0.1");
        Assert.Equal(2f, male.speed);
        Play.Put("Human_Male", 0f, 2.5f);
        Play.Do("wait 0.1");
        Assert.Equal(4f, male.speed);
        // At 100 units away the male's agent is disabled, while Human_Far moved to about 14 units
        // away is enabled.
        Play.Put("Human_Male", 100f, 0f);
        Play.Put("Human_Far", 10f, -10f);
        Play.Do("wait 0.1");
        Assert.False(male.enabled);
        Assert.True(far.GetComponent<NavMeshAgent>().enabled);
    }

    [Fact]
    public void AliensSeekTheNearestHumanAndSoldiersRunAtThePlayer()
    {
        Play.Level(1);
        Vector3 human = Play.Find("Bystander").transform.position;
        Vector3 player = Play.Refs.player.position;
        // The starting distances are taken before the wait. In 2 s the alien must close more than
        // 5 units on the Bystander and the soldier more than 9 units on the player.
        float alien = Apart("ALIEN", human), soldier = Apart("EliteSoldier", player);
        Play.Do("wait 2");
        Assert.True(Apart("ALIEN", human) < alien - 5f);
        Assert.True(Apart("EliteSoldier", player) < soldier - 9f);
        Assert.True(Play.Get<Animator>("EliteSoldier").GetBool("isRun"));
    }

    [Fact]
    public void FallingRocksKillAnEnemyOnceScoreAndRemoveIt()
    {
        Play.Level(1);
        GameObject alien = Play.Find("ALIEN");
        Play.Do("wait 0.1", "call ROCKS OnParticleCollision ALIEN");
        int points = Variables.points;
        // The second hit comes before any wait and must add nothing, so the points equal the first
        // award.
        Play.Do("call ROCKS OnParticleCollision ALIEN", "wait 1");
        Assert.True(points > 0);
        Assert.Equal(points, Variables.points);
        Assert.False(alien.GetComponent<NavMeshAgent>().enabled);
        Assert.False(alien.transform.Find("Fire_Alien_Effect").gameObject.activeSelf);
        // The dead alien is removed within 6.1 s of the kill.
        Play.Do("wait 5.1");
        Assert.False(alien);
    }

    [Fact]
    public void TreeFallsWhenHitAndAStompedCivilianTurnsRagdoll()
    {
        Play.Level(1);
        // The tree is 1.2 units ahead; 0.1 s later leaves have spawned and the tree is moving
        // upward.
        Rigidbody tree = Play.Put("Tree", 0f, 1.2f).GetComponent<Rigidbody>();
        GameObject ragdoll = Play.Find("Tutorial Human").transform.Find("Ragdoll").gameObject;
        Play.Do("wait 0.1");
        Assert.True(Play.Find("Leaves"));
        Assert.True(tree.velocity.y > 0f);
        Play.Do("call HUD StompAttack", "wait 1");
        Assert.False(Play.Find("Tutorial Human"));
        // The stomp destroys the human, and its ragdoll child is detached, shown and moving.
        Assert.True(ragdoll.activeInHierarchy);
        Assert.Null(ragdoll.transform.parent);
        Assert.NotEqual(Vector3.zero, ragdoll.GetComponent<Rigidbody>().velocity);
    }

    [Fact]
    public void PauseStopsTimeAndSoundAndResumeGoesBackToPlay()
    {
        Play.Level(1);
        Play.Do("wait 0.1", "call HUD OnPauseClick", "wait 0.1");
        Assert.Equal(GameManager.GameState.PAUSEMENU, Play.State);
        Assert.Equal(0f, Time.timeScale);
        Assert.True(AudioListener.pause);
        Assert.True(SoundManager.Instance.BackgroundSoundSource.mute);
        Play.Do("call btn_Resume BtnOnClick", "wait 0.1");
        Assert.Equal(GameManager.GameState.GAMEPLAY, Play.State);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(AudioListener.pause);
        Assert.False(GameObject.FindWithTag("LevelExit"));
    }

    [Fact]
    public void RateUsStarsLightOpenTheStoreAndShowLevelComplete()
    {
        Play.Level(1);
        // Clicking Star4 lights the stars up to the fourth and leaves the fifth off.
        Play.Do("spawn uGUIMenus/RateUs", "wait 0.1", "call Star4 BtnOnClick");
        Transform stars = GameObject.FindWithTag("StarsPanel").transform;
        Assert.True(stars.Find("Image4").GetComponent<Toggle>().isOn);
        Assert.False(stars.Find("Image5").GetComponent<Toggle>().isOn);
        // Within 0.6 s the output carries the store address, the game moves to LEVELCOMPLETE and
        // the popup closes.
        Assert.Contains("market://details?id=", Play.Do("wait 0.6"));
        Assert.True(UserPrefs.isRatesUS);
        Assert.Equal(GameManager.GameState.LEVELCOMPLETE, Play.State);
        Assert.False(GameObject.FindWithTag("RateUs"));
        Assert.True(GameObject.FindWithTag("LevelComplete"));
        Assert.False(AudioListener.pause);
        // The flag is cleared and saved so that a stored IsRatesUS of 1 afterwards can only come
        // from the never button.
        UserPrefs.isRatesUS = false;
        UserPrefs.Save();
        GameManager.Instance.ChangeState(GameManager.GameState.RATEUS);
        Play.Do("wait 0.1", "call btn_Never BtnOnClick", "wait 0.1");
        Assert.Equal(GameManager.GameState.LEVELCOMPLETE, Play.State);
        Assert.False(GameObject.FindWithTag("RateUs"));
        Assert.False(AudioListener.pause);
        Assert.Equal(1, PlayerPrefs.GetInt("IsRatesUS", 0));
    }

    [Fact]
    public void MoreGamesYesOpensTheStorePageAndCloses()
    {
        Play.Level(1);
        Play.Do("spawn uGUIMenus/MoreGames", "wait 0.1");
        // Button_Yes must print the developer's store page address and close the popup.
        Assert.Contains("play.google.com/store/apps/developer", Play.Do("call MoreGames Button_Yes", "wait 0.1"));
        Assert.False(GameObject.FindWithTag("Popup"));
    }

    [Fact]
    public void LockedLevelCancelClosesThePopupForTheLevelSelection()
    {
        Play.Level(1);
        // 300 coins covers the 200 price, yet cancel leaves both the coins and the unlock count
        // unchanged.
        UserPrefs.totalCoins = 300;
        int unlocked = UserPrefs.unlockLevelsArrays[UserPrefs.currentEpisode - 1];
        Play.Do("spawn uGUIMenus/LockedLevel", "wait 0.1", "call LockedLevel OnBtnCancel", "wait 0.1");
        Assert.False(GameObject.FindWithTag("LockedLevelScriptCoinVideo"));
        Assert.Equal(GameManager.GameState.LEVELSELECTIONMENU, Play.State);
        Assert.Equal(300, UserPrefs.totalCoins);
        Assert.Equal(unlocked, UserPrefs.unlockLevelsArrays[UserPrefs.currentEpisode - 1]);
    }

    [Fact]
    public void SoundOffMutesAndSilencesFootstepsSoundOnPlaysThem()
    {
        Play.Level(1);
        UserPrefs.isSound = false;
        UserPrefs.isMusic = false;
        // The scene is reloaded after the settings change so that the sound manager starts with
        // both off; its instance is read after the reload.
        Host.LoadScene("Gameplay");
        SoundManager sound = SoundManager.Instance;
        Play.Do("wait 0.1", "call Robo LeaveRightFootPrint");
        Assert.True(sound.EffectsSoundSource.mute);
        Assert.True(sound.BackgroundSoundSource.mute);
        Assert.Null(sound.RunSoundSource.lastPlayed);
        UserPrefs.isSound = true;
        // Sound is switched back on without a reload, and the next footprint plays the player0
        // clip.
        Play.Do("call Robo LeaveRightFootPrint");
        Assert.Equal("player0", sound.RunSoundSource.lastPlayed.name);
    }

    [Fact]
    public void HelpersTweenAlongThePathKeepRotationMakeSpritesAndCompute()
    {
        Play.Level(1);
        GameObject path = new GameObject("Path");
        // The path object is kept inactive so its fields can be filled before its scripts start
        // when SetActive(true) runs.
        path.SetActive(false);
        AllignScript align = path.AddComponent<AllignScript>();
        align.follower = new GameObject("Follower").transform;
        align.mover = new Transform[4];
        for (int i = 0; i < 4; i++)
        {
            align.mover[i] = new GameObject("P" + i).transform;
            // The waypoints sit at x 10, 20, 30 and 40.
            align.mover[i].position = new Vector3(10f * (i + 1), 0f, 0f);
        }
        GameObject child = new GameObject("Child");
        child.transform.SetParent(align.follower, false);
        child.AddComponent<ResetRotation>();
        child.transform.localEulerAngles = new Vector3(0f, 45f, 0f);
        tempScript sprites = new GameObject("img3").AddComponent<tempScript>();
        sprites.gameObject.AddComponent<Image>();
        sprites.img3 = new Texture2D(64, 64);
        path.SetActive(true);
        Play.Do("wait 2.5");
        // After 2.5 s the follower is at x 5, and after 29.5 s at x 40, the last waypoint.
        Assert.Equal(5f, align.follower.position.x, 1);
        Assert.Equal(Quaternion.identity, child.transform.localRotation);
        Assert.Equal(250, sprites.GetComponent<Image>().sprite.texture.width);
        Play.Do("wait 27");
        Assert.Equal(40f, align.follower.position.x, 1);
        // Going from a yaw of 350 to 10 takes the short way through 0, giving 20 rather than -340.
        Assert.Equal(20f, UtilityFunctions.eulerAnglesBetween(Quaternion.Euler(0f, 350f, 0f), Quaternion.Euler(0f, 10f, 0f)).y, 3);
        // Mapping 5 from the range 0 to 10 onto 100 to 200 gives 150.
        Assert.Equal(150f, UtilityFunctions.scale(0f, 10f, 100f, 200f, 5f));
        align.mover[0].position = new Vector3(10f, 30f, 0f);
        // Only the horizontal direction counts: the target at (10, 30, 0) lies along -x from the
        // follower at x 40, giving a yaw of 270 with no pitch.
        UtilityFunctions.lookAtTargetHorizontal(align.follower, align.mover[0], 100f);
        Assert.Equal(new Vector3(0f, 270f, 0f), align.follower.eulerAngles);
    }
}

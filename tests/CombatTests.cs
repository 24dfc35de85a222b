/*
 * Checks scoring, enemy behaviour and level outcome. Levels 0 or 1 are loaded through Play and
 * driven with Play.Do steps, including direct calls such as "call Robo HitEnemy". Results are read
 * from scene objects, Variables, UserPrefs and Play.State. Hits.Shoot damages the player,
 * Hits.Health reads the player's health, and Hits.Car gives a car health controller. Several tests
 * follow enemies that respawn: the destroyed object tests False, and a copy named with "(Clone)"
 * appears after a wait.
 */
using System.Linq;
using UnityEngine;
using UnityStandardAssets.Utility;
using Xunit;

public class CombatTests
{
    /// <summary>
    /// Unlike the attack tests' Count, this one matches any name that contains name, so copies with
    /// suffixes such as "(Clone)" are counted too.
    /// </summary>
    static int Count(string name)
    {
        return Object.FindObjectsOfType<Transform>().Count(t => t.name.Contains(name));
    }

    [Fact]
    public void GrabEatsTheHumanOfTheLastAttack()
    {
        Play.Level(1);
        GameObject human = Play.Find("Tutorial Human");
        // A second human 40 units away is not the one struck, so the grab must take the human of
        // the last attack.
        Play.Put("Human_Male", 40f, 0f);
        // 0.6 s after the grab, the struck human hangs from the Mouth and exactly 8 points are
        // scored. 2.5 s later it is destroyed and the attack has ended.
        Play.Do("wait 0.1", "call HUD SimpleAttack", "call HUD GrabButton", "wait 0.6");
        Assert.Equal(Play.Refs._playerAttackController.Mouth.transform, human.transform.parent);
        Assert.Equal(8, Variables.points);
        Play.Do("wait 2.5");
        Assert.False(human);
        Assert.False(Variables.isAttack);
    }

    [Fact]
    public void TwinAttackSendsLionCloneAtTargetAndJumpPunchSlowsTime()
    {
        Play.Level(1);
        // TwinAttackStart spawns the lion clone, and the follow camera switches to the clone's
        // EmptyBody child.
        Play.Do("wait 0.1", "call Robo TwinAttackStart");
        GameObject lion = Play.Find("LionClone(Clone)");
        Assert.Equal(lion.transform.Find("EmptyBody"), Object.FindObjectOfType<SmoothFollowNew>().target);
        // The spawned Spell2Attack effect aims at Spell2AttackTarget, and the attack flag stays
        // clear.
        Play.Do("call Robo Spell2AttackEffect");
        Assert.Same(Play.Refs._playerAttackController.Spell2AttackTarget, Play.Get<EffectSettings>("Spell2Attack(Clone)").Target);
        Assert.False(Variables.isAttack);
        // Ending the twin attack removes the lion and scores 8 points.
        Play.Do("wait 0.5", "call Robo TwinAttackEnd");
        Assert.False(lion);
        Assert.Equal(8, Variables.points);
        Assert.False(Variables.isAttack);
        // TimeScaleAnimationEvent halves the time scale, and PunchJumpStompAttack puts it back to
        // 1.
        Play.Do("call Robo TimeScaleAnimationEvent");
        Assert.Equal(0.5f, Time.timeScale);
        Play.Do("call Robo PunchJumpStompAttack");
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void WalkingIntoBenchPushesScoresAndRemovesIt()
    {
        Play.Level(1);
        GameObject bench = Play.Find("Bench");
        // 0.4 s of forward stick, then 0.2 s at rest, must push the bench past z 6.5 and score 2
        // points. 5 s later the bench is gone.
        Play.Do("wait 0.1", "stick 0 1", "wait 0.4", "stick 0 0", "wait 0.2");
        Assert.Equal(2, Variables.points);
        Assert.True(bench.transform.position.z > 6.5f);
        Play.Do("wait 5");
        Assert.False(bench);
    }

    [Fact]
    public void AwardShowsPlusLabelThenPreyCount()
    {
        Play.Level(0);
        // "+8" shows first while the prey label still reads 0/30. After 1.8 s the text is empty
        // and the label reads 8/30.
        Play.Do("wait 0.1", "call ROCKS OnParticleCollision HUMAN");
        Assert.Equal("+8", Play.Refs._pointsmanager.points_text.text);
        Assert.Equal("0/30", Play.Refs._eventHandlerHUD.preyCountLabel.text);
        Play.Do("wait 1.8");
        Assert.Equal("", Play.Refs._pointsmanager.points_text.text);
        Assert.Equal("8/30", Play.Refs._eventHandlerHUD.preyCountLabel.text);
    }

    [Fact]
    public void ReachingTargetCompletesLevel()
    {
        Play.Level(0);
        // Within 3.4 s the stomp completes level 0: camera rotation begins and the coins equal
        // exactly CHALLENGE_REWARD. The villain's AI and the player controller are off, and the
        // camera is flagged LevelComp.
        Play.Do("wait 0.1", "call HUD StompAttack", "wait 3.4");
        Assert.Equal(GameManager.GameState.CAMERAROTATION, Play.State);
        Assert.Equal(Constants.CHALLENGE_REWARD, UserPrefs.totalCoins);
        Assert.False(Play.Find("ThunderMan-SuperVillian").GetComponent<NPCSuperVillian>().enabled);
        Assert.True(Object.FindObjectOfType<SmoothFollowNew>().LevelComp);
        Assert.False(Play.Refs._playerController.enabled);
        // 5 s on, the state is LEVELCOMPLETE and an object tagged LevelComplete exists.
        Play.Do("wait 5");
        Assert.Equal(GameManager.GameState.LEVELCOMPLETE, Play.State);
        Assert.True(GameObject.FindWithTag("LevelComplete"));
    }

    [Fact]
    public void PlayerShotToDeathFailsLevel()
    {
        Play.Level(0);
        Play.Do("wait 0.1");
        Hits.Shoot(false);
        // One shot leaves the bar at 0.91, checked to 3 decimals. That agrees with the helicopter
        // test's 18.2 of 20 on 1.8 a hit.
        Assert.Equal(0.91f, Play.Refs._eventHandlerHUD.playerHealthBar.fillAmount, 3);
        // Twelve hits in all take 21.6, past 20, while eleven would only take 19.8.
        for (int i = 0; i < 11; i++)
        {
            Hits.Shoot(false);
        }
        Assert.True(Play.Refs._playerController.isDead);
        Assert.Equal(GameManager.GameState.CAMERAROTATION, Play.State);
        // 2 s after death, the fail ad is logged and the HUD is hidden. The state is still camera
        // rotation at 3.9 s and is LEVELFAIL by 4.1 s.
        Assert.Contains("ad on fail", Play.Do("wait 2"));
        Assert.False(Play.Refs._eventHandlerHUD.gameObject.activeSelf);
        Play.Do("wait 1.9");
        Assert.Equal(GameManager.GameState.CAMERAROTATION, Play.State);
        Play.Do("wait 0.2");
        Assert.Equal(GameManager.GameState.LEVELFAIL, Play.State);
        Assert.True(GameObject.FindWithTag("LevelFail"));
    }

    [Fact]
    public void RobotIdlesTenSecondsThenRunsAndShoots()
    {
        Play.Level(0);
        Animation robot = Play.Put("Robot-4", 0f, -20f).GetComponent<Animation>();
        // A robot 20 units off idles for 9.9 s without touching the player's 20 health, and it is
        // running 1.2 s later.
        Play.Do("wait 9.9");
        Assert.Equal("Idle01", robot.crossFaded);
        Assert.Equal(20f, Hits.Health);
        Play.Do("wait 1.2");
        Assert.Equal("Run01", robot.crossFaded);
        // The loss must lie between 0.1 and 3.0 and be a whole number of tenths; for example, a
        // loss of 1.8 gives 18.
        float tenths = (20f - Hits.Health) * 10f;
        Assert.InRange(tenths, 1f, 30f);
        Assert.Equal(System.MathF.Round(tenths), tenths, 2);
    }

    [Fact]
    public void VillainStrikesThenDiesOnceAndRespawns()
    {
        Play.Level(1);
        GameObject villain = Play.Put("ThunderMan-SuperVillian", 0f, 1.5f);
        GameObject ragdoll = villain.GetComponent<RagdollObjectRefrence>().ragdollRefrence;
        // A villain 1.5 units off strikes within 10.1 s, taking at least 1 health, and its health
        // bar shows.
        Play.Do("wait 10.1");
        Assert.True(Hits.Health <= 19f);
        Assert.True(Play.Refs._eventHandlerHUD.enemy_health_bar.activeSelf);
        // Four hits kill it, for 10 points: its ragdoll shows and the villain is destroyed. 10 s
        // later a clone is back.
        Play.Do("call Robo HitEnemy", "call Robo HitEnemy", "call Robo HitEnemy", "call Robo HitEnemy", "wait 0.1");
        Assert.Equal(10, Variables.points);
        Assert.True(ragdoll.activeInHierarchy);
        Assert.False(villain);
        Play.Do("wait 10");
        Assert.True(GameObject.Find("ThunderMan-SuperVillian(Clone)"));
    }

    [Fact]
    public void RobotLosesHealthDiesScoresAndRespawns()
    {
        Play.Level(1);
        GameObject robot = Play.Put("Robot-4", 0f, 1f);
        Play.Do("wait 0.1", "call Robo HitEnemy");
        Assert.True(Play.Refs._eventHandlerHUD.enemy_health_bar.activeSelf);
        // One hit halves the robot's bar, so the second kills it for 15 points and hides the bar.
        Assert.Equal(0.5f, Play.Refs._eventHandlerHUD.enemyHealthBar.fillAmount);
        Play.Do("call Robo HitEnemy", "wait 0.1");
        Assert.False(robot);
        Assert.Equal(15, Variables.points);
        Assert.False(Play.Refs._eventHandlerHUD.enemy_health_bar.activeSelf);
        Play.Do("wait 10");
        // A stomp reaches it twice; killed by the first strike, it takes no second one.
        robot = Play.Put("Robot-4(Clone)", 0f, 1f);
        // HitEnemy halves the respawned robot first, so the stomp's first strike finishes it.
        Play.Do("call Robo HitEnemy", "call Robo SimpleStomp", "wait 0.1");
        Assert.False(robot);
        Assert.False(Play.Refs._eventHandlerHUD.enemy_health_bar.activeSelf);
    }

    [Fact]
    public void TankFollowsFiresEveryThreeSecondsAndKnocksPropsOver()
    {
        Play.Level(0);
        GameObject tank = Play.Put("Tank", 0f, 14f);
        GameObject bench = Play.Find("Bench");
        // A tank 14 units ahead fires its first shell within 0.2 s and its second by 3.2 s.
        Play.Do("wait 0.2");
        Assert.Equal(1, Count("TankShell"));
        Play.Do("wait 3");
        Assert.Equal(2, Count("TankShell"));
        // The turret's yaw, rounded to whole degrees, is 180, facing -z. The tank has driven
        // inside z 10, and the bench reads Untagged.
        Assert.Equal(180f, tank.transform.Find("Turret").eulerAngles.y, 0);
        Assert.True(tank.transform.position.z < 10f);
        Assert.Equal("Untagged", bench.tag);
    }

    [Fact]
    public void HelicopterTurnsToPlayerAndShootsAtItsRate()
    {
        Play.Level(0);
        GameObject heli = Play.Put("Helicopter", -6f, 0f);
        // A helicopter at x -6 faces +x within 0.04 s, with a yaw of 90 to 1 decimal, and fires
        // one bullet. By 0.24 s the bullet is gone and the player has lost 1.8 health.
        Play.Do("wait 0.04");
        Assert.Equal(90f, heli.transform.eulerAngles.y, 1);
        Assert.Equal(1, Count("Alien-Bullet"));
        Play.Do("wait 0.2");
        Assert.Equal(0, Count("Alien-Bullet"));
        Assert.Equal(18.2f, Hits.Health, 3);
        Play.Do("wait 1");
        // One more second costs exactly one more hit: 18.2 - 1.8 = 16.4.
        Assert.Equal(16.4f, Hits.Health, 3);
    }

    [Fact]
    public void PoliceCarReleasesOfficerOnceAndIsReplacedWhenWrecked()
    {
        Play.Level(1);
        GameObject car = Play.Put("PoliceCarWithEnemy", 0f, 14f);
        GameObject officer = car.GetComponent<PoliceCarAi>().PoliceMan;
        // Within 1 s the car has let its officer out: active and without a parent.
        Play.Do("wait 1");
        Assert.True(officer.activeInHierarchy);
        Assert.Null(officer.transform.parent);
        // The stomp wrecks the car, leaving one explosion. 6 s later a new car clone exists while
        // the wreck remains, and 2 s after that the wreck is destroyed.
        Play.Do("call HUD StompAttack", "wait 4.7");
        Assert.Equal(1, Count("Explosion"));
        Play.Do("wait 6");
        Assert.True(GameObject.Find("PoliceCarWithEnemy(Clone)"));
        Assert.True(car);
        Play.Do("wait 2");
        Assert.False(car);
    }

    [Fact]
    public void CarPlayerLosesHealthToBullet()
    {
        Play.Level(0);
        HealthControllerCar car = Hits.Car(2f);
        Play.Do("wait 0.1");
        Hits.Shoot(false);
        // A 1.8 shot leaves 0.2 of the car's 2 health and gameplay goes on. The second shot ends
        // it, and camera rotation begins.
        Assert.Equal(0.2f, car.health, 3);
        Assert.Equal(GameManager.GameState.GAMEPLAY, Play.State);
        Hits.Shoot(false);
        Assert.Equal(GameManager.GameState.CAMERAROTATION, Play.State);
    }
}

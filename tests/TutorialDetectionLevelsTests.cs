/*
 * Checks the tutorial steps of the first levels, which attacks reach which targets, grabbing,
 * enemy spawning and the order of spawn points. Begin starts a level with the given tutorial flag
 * and waits 0.1 s so the level's first frames have run. Most tests then place named scene objects
 * around the player with Play.Put and issue HUD or Robo commands. Destroyed objects are detected
 * by their Unity truth value turning false.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TutorialDetectionLevelsTests
{
    static void Begin(int level, bool tutorialFinished = true)
    {
        Play.Level(level, tutorialFinished);
        Play.Do("wait 0.1");
    }

    /// <summary>
    /// Level 0 with the tutorial unfinished starts the joystick step, which lets the player move
    /// but not turn. Level 2 starts the attack step, which holds the player still. A finished
    /// tutorial leaves both moving and turning free.
    /// </summary>
    [Theory]
    [InlineData(0, false, TutorialManager.TutorialState.JOYSTICK_TUTORIAL, true, false)]
    [InlineData(2, false, TutorialManager.TutorialState.SIMPLE_ATTACK_TUTORIAL, false, false)]
    [InlineData(0, true, TutorialManager.TutorialState.NONE, true, true)]
    public void TutorialStepOfTheLevelLimitsTheStick(int level, bool finished, TutorialManager.TutorialState step, bool moves, bool turns)
    {
        Begin(level, finished);
        TutorialManager tutorial = Play.Refs._tutorialManager;
        Assert.Equal(step, tutorial.currentTutorialState);
        Assert.Equal(step == TutorialManager.TutorialState.JOYSTICK_TUTORIAL, tutorial.joystickTutorialPanel.activeSelf);
        Assert.Equal(step == TutorialManager.TutorialState.SIMPLE_ATTACK_TUTORIAL, tutorial.simpleAttackTutorialPanel.activeSelf);
        Vector3 start = Play.Refs.player.position;
        // Movement counts as more than 1 unit travelled in 0.5 s of full stick, and turning as a
        // yaw above 1 degree.
        Play.Do("stick 1 1", "wait 0.5");
        Assert.Equal(moves, Vector3.Distance(start, Play.Refs.player.position) > 1f);
        Assert.Equal(turns, Play.Refs.player.eulerAngles.y > 1f);
    }

    [Fact]
    public void SimpleAttackEndsTheLevel2StepAndFreesTheStick()
    {
        Begin(2, false);
        // The missile button stays disabled while the level 2 attack step runs.
        Assert.False(Play.Refs._eventHandlerHUD.MissleFire.GetComponent<Button>().enabled);
        Vector3 start = Play.Refs.player.position;
        Play.Do("call HUD SimpleAttack", "stick 0 1", "wait 0.5");
        Assert.Equal(TutorialManager.TutorialState.NONE, Play.Refs._tutorialManager.currentTutorialState);
        Assert.False(Play.Refs._tutorialManager.simpleAttackTutorialPanel.activeSelf);
        Assert.True(Vector3.Distance(start, Play.Refs.player.position) > 1f);
        // Ending this step does not mark the whole tutorial as finished.
        Assert.False(UserPrefs.isTutorialFinished);
    }

    [Fact]
    public void TransformOnLevel3FinishesAndSavesTheTutorial()
    {
        Begin(3, false);
        // The saved flag is zeroed first, so reading 1 afterwards shows that the Transform call
        // saved it.
        PlayerPrefs.SetInt("IsTutorialFinished", 0);
        Play.Do("call HUD Transform");
        Assert.True(UserPrefs.isTutorialFinished);
        Assert.Equal(1, PlayerPrefs.GetInt("IsTutorialFinished"));
        Assert.True(Play.Refs._eventHandlerHUD.TailAttack.activeSelf);
    }

    [Fact]
    public void GrabFinishesAndSavesTheLevel2Tutorial()
    {
        Begin(2, false);
        PlayerPrefs.SetInt("IsTutorialFinished", 0);
        // The human is placed 6 units ahead so the grab has a target.
        Play.Put("Tutorial Human", 0f, 6f);
        Play.Do("call Robo TwinAttackStart", "call HUD GrabButton");
        Assert.Equal(2, Play.Refs.RoboAnimator.GetInteger("superattack"));
        Assert.True(UserPrefs.isTutorialFinished);
        Assert.Equal(1, PlayerPrefs.GetInt("IsTutorialFinished"));
        Assert.True(Play.Refs._eventHandlerHUD.MissleFire.GetComponent<Button>().enabled);
    }

    // STOMP by the stomp button, KILL by robot attack 3 (the level 2 tutorial plays it directly), HIT by the clip event.
    [Theory]
    [InlineData(1, true, "call HUD StompAttack", true, true)]
    [InlineData(2, false, "call HUD SimpleAttack", true, false)]
    [InlineData(1, true, "call Robo HitEnemy", false, false)]
    public void AttackKindStrikesItsTargetsInRange(int level, bool finished, string command, bool all, bool props)
    {
        Begin(level, finished);
        // Near is 2 ahead, second is about 5.7 away (4 right, 4 ahead), bench is about 4.5 away (4
        // left, 2 ahead) and far is 20 behind.
        GameObject near = Play.Put("Tutorial Human", 0f, 2f);
        GameObject second = Play.Put("Human_Male", 4f, 4f);
        GameObject far = Play.Put("Human_Female", 0f, -20f);
        GameObject bench = Play.Put("Bench", -4f, 2f);
        Play.Do(command, "wait 1");
        Assert.False(near);
        // all says whether the second, farther human also dies, and props says whether the bench
        // lost its tag; only the stomp row sets both.
        Assert.Equal(all, !second);
        Assert.Equal(props, bench.tag == "Untagged");
        Assert.True(far);
    }

    [Fact]
    public void GrabTakesTheNearestHumanIntoTheMouth()
    {
        Begin(1);
        // The car is 3 away, nearer than the human at about 3.6 (2 right, 3 ahead), yet it keeps
        // its tag, and the human beats Human_Male at about 5.7.
        GameObject car = Play.Put("TrafficCar", -3f, 0f);
        GameObject human = Play.Put("Tutorial Human", 2f, 3f);
        GameObject other = Play.Put("Human_Male", 4f, 4f);
        Play.Do("call Robo GrabEnemy", "wait 0.1");
        Assert.Same(Play.Refs._playerAttackController.Mouth.transform, human.transform.parent);
        // Grabbing at level 1 awards 8, the same as a level 5 human.
        Assert.Equal(8, Variables.points);
        Assert.Equal("Enemy", other.tag);
        Assert.Equal("TrafficCar", car.tag);
        Play.Do("wait 2.5");
        Assert.False(human);
    }

    /// <summary>
    /// Expected names are sorted ordinally and joined with spaces; an empty string means level 1
    /// spawns none of these enemies.
    /// </summary>
    [Theory]
    [InlineData(1, "")]
    [InlineData(2, "Robot-4 ThunderMan-SuperVillian")]
    [InlineData(3, "PoliceCarWithEnemy Robot-4 ThunderMan-SuperVillian")]
    [InlineData(4, "CarRobo Robot-4 ThunderMan-SuperVillian")]
    [InlineData(5, "CarRobo PoliceCarWithEnemy Robot-4 ThunderMan-SuperVillian")]
    public void LevelSpawnsItsEnemiesAroundThePlayer(int level, string enemies)
    {
        Begin(level);
        // Only clones count, so tagged objects that were already in the scene are left out.
        GameObject[] spawned = new[] { "Robot", "SuperVillian", "TrafficCar" }
            .SelectMany(GameObject.FindGameObjectsWithTag)
            .Where(g => g.name.EndsWith("(Clone)")).ToArray();
        Assert.Equal(enemies, string.Join(" ", spawned.Select(g => g.name.Replace("(Clone)", "")).OrderBy(n => n, System.StringComparer.Ordinal)));
        Assert.All(spawned, g => Assert.True(Vector3.Distance(g.transform.position, Play.Refs.player.position) <= 75f));
    }

    /// <summary>
    /// Each digit is the last character of a spawn point's parent name, so every row shows the same
    /// twelve points, three per region, in a different region order.
    /// </summary>
    [Theory]
    [InlineData(4, "111444222333")]
    [InlineData(5, "222333111444")]
    [InlineData(10, "333222444111")]
    [InlineData(19, "444111333222")]
    public void SpawnPointsTakeTheRegionsInTheOrderOfTheLevelBand(int level, string regions)
    {
        Play.Level(level);
        Assert.Equal(regions, string.Concat(LevelConfigurationManager.Instance.spawn_Points.Select(p => p.parent.name.Last())));
    }
}

/*
 * Checks the player's attacks in level 1 through the Play helper: walking and turning, the
 * following camera, switching between robot and dinosaur forms, and what each attack button does
 * to enemies, spawned projectiles, animator values and cooldowns. Every test starts with Begin. It
 * then feeds Play.Do text steps such as "stick 0 1", "swipe 90", "wait 0.5" and "call HUD
 * SimpleAttack". It reads the scene back through Play.Refs and FindObjectsOfType. Assert.True or
 * Assert.False on a GameObject uses Unity's bool conversion, so False means the object has been
 * destroyed.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;

public class AttackTests
{
    /// <summary>
    /// Matches names exactly, so "BulletFire(Clone)" counts spawned copies only, not an object
    /// named plain BulletFire.
    /// </summary>
    static int Count(string name)
    {
        return Object.FindObjectsOfType<Transform>().Count(t => t.name == name);
    }

    // Played a moment first, so the scripts have started before the first button press.
    static void Begin()
    {
        Play.Level(1);
        Play.Do("wait 0.1");
    }

    [Fact]
    public void StickWalksForwardAndBackAndTurnsSwipeTurns()
    {
        Begin();
        Transform player = Play.Refs.player;
        float z = player.position.z;
        // Full forward stick for 0.5 s must carry the player 6 units along z, which is 12 units a
        // second, with the motion float at 1.
        Play.Do("stick 0 1", "wait 0.5");
        Assert.Equal(z + 6f, player.position.z, 0.1f);
        Assert.Equal(1f, Play.Refs.RoboAnimator.GetFloat("motion"));
        // Full back stick for the next 0.5 s only brings it from z + 6 to z + 3, half the forward
        // speed, with motion at -0.8.
        Play.Do("stick 0 -1", "wait 0.5");
        Assert.Equal(z + 3f, player.position.z, 0.1f);
        Assert.Equal(-0.8f, Play.Refs.RoboAnimator.GetFloat("motion"));
        // A second of sideways stick, then a 90 swipe with the stick released, must leave the
        // world yaw at 155 degrees, within 1.
        Play.Do("stick 1 0", "wait 1", "stick 0 0", "swipe 90", "wait 1");
        Assert.Equal(155f, player.eulerAngles.y, 1f);
    }

    [Fact]
    public void CameraEasesBehindAndAboveTheBody()
    {
        Begin();
        Play.Do("stick 1 0", "wait 1.4", "stick 0 0", "wait 3");
        Transform body = Play.Refs._RoboAttackController.EmptyBody;
        // After 3 s of settling, the camera must rest within 0.3 of a point 11 units behind the
        // player's facing and 6 above the body.
        Vector3 wanted = body.position - Play.Refs.player.forward * 11f + Vector3.up * 6f;
        Assert.True(Vector3.Distance(wanted, Camera.main.transform.position) < 0.3f);
    }

    [Fact]
    public void TransformSwitchesFormButtonSpriteAndControls()
    {
        Begin();
        // One Transform call switches to the dinosaur: Dino is active and Robo inactive, the
        // button shows the robot sprite, and the tail attack replaces the stomp button. A second
        // call switches all of it back.
        Play.Do("call HUD Transform");
        EventHandlerHUD hud = Play.Refs._eventHandlerHUD;
        Assert.True(Play.Refs._playerController.Dino.activeSelf);
        Assert.False(Play.Refs._playerController.Robo.activeSelf);
        Assert.Same(hud.toRobotTransformationSprite, hud.transformationButton.GetComponent<Image>().sprite);
        Assert.True(hud.TailAttack.activeSelf);
        Assert.False(hud.StompAttackBtn.activeSelf);
        Play.Do("call HUD Transform");
        Assert.True(Play.Refs._playerController.Robo.activeSelf);
        Assert.Same(hud.toTigerTransformationSprite, hud.transformationButton.GetComponent<Image>().sprite);
        Assert.True(hud.StompAttackBtn.activeSelf);
    }

    [Fact]
    public void SimpleAttackStrikesTheNearTargetAndAimsAtAFarOne()
    {
        Begin();
        GameObject human = Play.Put("Tutorial Human", 0f, 1.5f);
        // A human 1.5 units away gets close attack 2 or 3. It is destroyed 1.1 s later, with at
        // least 8 points scored.
        Play.Do("call HUD SimpleAttack");
        Assert.InRange(Play.Refs.RoboAnimator.GetInteger("attack"), 2, 3);
        Play.Do("wait 1.1");
        Assert.False(human);
        Assert.True(Variables.points >= 8);
        Play.Put("Human_Female", 5f, 10f);
        // A target at 5, 10 gets attack 1 and the head turns toward it; 26.6 degrees matches
        // atan(5 / 10).
        Play.Do("call HUD SimpleAttack", "wait 0.1");
        Assert.Equal(1, Play.Refs.RoboAnimator.GetInteger("attack"));
        Assert.Equal(26.6f, Play.Refs._playerAttackController.Head.localEulerAngles.y, 0.5f);
        // Attack 1's clip ends the attack, so the next one still strikes.
        human = Play.Put("Human_Far", 0f, 1.5f);
        Play.Do("wait 1", "call HUD SimpleAttack", "wait 1.1");
        Assert.False(human);
    }

    [Fact]
    public void StompStrikesAroundAndCoolsDownForOverSixSeconds()
    {
        Begin();
        // One second into the cooldown, the button is disabled and its fill is between 0.75 and
        // 0.9. The bench must read Untagged and points must have been scored.
        Play.Do("call HUD StompAttack", "wait 1");
        EventHandlerHUD hud = Play.Refs._eventHandlerHUD;
        Assert.False(hud.StompAttackBtn.GetComponent<Button>().enabled);
        Assert.InRange(hud.stomp_attack_timer.fillAmount, 0.75f, 0.9f);
        Assert.Equal("Untagged", GameObject.Find("Bench").tag);
        Assert.True(Variables.points > 0);
        // A tap during the cooldown goes nowhere.
        GameObject robot = Play.Put("Robot-4", 4f, 0f);
        // Play.Do returns the run's log text, which must report the press as reaching a disabled
        // button, while the robot 4 units away keeps 100 health.
        Assert.Contains("button is turned off", Play.Do("call HUD StompAttack", "wait 1"));
        Assert.Equal(100, robot.GetComponent<EnemyHealthController>().health);
        Assert.InRange(hud.stomp_attack_timer.fillAmount, 0.7f, 0.8f);
        // At 6 s after the stomp the button is still off; at 8.5 s it is on with the fill at 0, so
        // the cooldown ends in between.
        Play.Do("wait 4");
        Assert.False(hud.StompAttackBtn.GetComponent<Button>().enabled);
        Play.Do("wait 2.5");
        Assert.True(hud.StompAttackBtn.GetComponent<Button>().enabled);
        Assert.Equal(0f, hud.stomp_attack_timer.fillAmount);
    }

    [Fact]
    public void GunsFireAVolleyEveryHalfSecondWhileHeldButNotDuringAnAttack()
    {
        Begin();
        Play.Put("Tutorial Human", 0f, 1.5f);
        // With an attack running, held fire spawns no bullet in the first 0.9 s. By 1.6 s there
        // are 4, and gun1 has turned about z.
        Play.Do("call HUD SimpleAttack", "call HUD StartBulletFire", "wait 0.9");
        Assert.Equal(0, Count("BulletFire(Clone)"));
        Play.Do("wait 0.7");
        Assert.Equal(4, Count("BulletFire(Clone)"));
        Assert.NotEqual(0f, Play.Refs._RoboAttackController.gun1.transform.localEulerAngles.z);
        // After StopBulletFire, another second adds no bullet.
        Play.Do("call HUD StopBulletFire", "wait 1");
        Assert.Equal(4, Count("BulletFire(Clone)"));
    }

    [Fact]
    public void HeavyAttackLaunchesTwoMissiles()
    {
        Begin();
        Play.Do("call HUD HeavyAttack");
        Vector3[] missiles = Object.FindObjectsOfType<Transform>().Where(t => t.name == "MissleFire(Clone)").Select(t => t.position).ToArray();
        // Assert.Equal compares the arrays in order, so the first missile found must sit at
        // FirePosition1 and the second at FirePosition2.
        Assert.Equal(new[] { Play.Refs._RoboAttackController.FirePosition1.transform.position, Play.Refs._RoboAttackController.FirePosition2.transform.position }, missiles);
    }

    [Fact]
    public void FireButtonThrowsABallAsRobotAndPouncesAsDragon()
    {
        Begin();
        // As the robot, the fire button throws one Fireball1 within 0.5 s.
        Play.Do("call HUD BulletFire", "wait 0.5");
        Assert.Equal(1, Count("Fireball1(Clone)"));
        GameObject human = Play.Put("Tutorial Human", 0f, 8f);
        // As the dinosaur the same button pounces: the effect shows and the human 8 ahead loses
        // its NavMeshAgent. It is destroyed 1.1 s later, with the dragon's attack integer back at
        // 0.
        Play.Do("call HUD Transform", "call HUD BulletFire");
        Assert.True(Play.Refs._DinoAttackController.pounceEffect1.activeSelf);
        Assert.False(human.GetComponent<NavMeshAgent>().enabled);
        Play.Do("wait 1.1");
        Assert.False(human);
        Assert.Equal(0, Play.Refs.DragonAnimator.GetInteger("attack"));
        // A pounce out of striking reach freezes its target, then lets it go for the next attack.
        Play.Put("Human_Female", 0f, -40f);
        GameObject far = Play.Put("Human_Far", 0f, 18f);
        // The human at 18 survives this pounce. After another Human_Far is put at 10, the next
        // pounce destroys it.
        Play.Do("call HUD BulletFire", "wait 1.1");
        Assert.True(far);
        Play.Put("Human_Far", 0f, 10f);
        Play.Do("call HUD BulletFire", "wait 1.1");
        Assert.False(far);
        GameObject near = Play.Put("Human_Female", 0f, 2f);
        // The bite puts a human 2 units off under headOfCroc at once, before any wait.
        Play.Do("call HUD CrocBiteAttack");
        Assert.Same(Play.Refs._DinoAttackController.headOfCroc, near.transform.parent);
        // A pounce with nothing in range strikes nothing and throws nothing.
        Play.Refs.player.position = new Vector3(0f, 0f, 500f);
        // With the player moved to z 500, away from every target, the run must log no exception.
        Assert.DoesNotContain("Exception", Play.Do("wait 2", "call HUD BulletFire", "wait 1.1"));
    }

    [Fact]
    public void TailGunFiresThenGoesBackAndFreesTheAttack()
    {
        Begin();
        DinoAttackController dino = Play.Refs._DinoAttackController;
        // In dinosaur form, StopBulletFire starts the tail gun: the gun shows and isAttack is set
        // at once. One MouthBlast appears by 0.7 s. By 1.6 s the gun is hidden and both isAttack
        // and isBusy are cleared.
        Play.Do("call HUD Transform", "call HUD StopBulletFire");
        Assert.True(dino.gun.activeSelf);
        Assert.True(Variables.isAttack);
        Play.Do("wait 0.7");
        Assert.Equal(1, Count("MouthBlast(Clone)"));
        Play.Do("wait 0.9");
        Assert.False(dino.gun.activeSelf);
        Assert.False(Variables.isAttack);
        Assert.False(Play.Refs._playerController.isBusy);
    }

    [Fact]
    public void ShoulderBlastsFireWhileHeld()
    {
        Begin();
        // Held for 0.9 s, SimpleCrocAttack spawns 4 ShoulderBlast copies, and a second after the
        // stop there are still exactly 4.
        Play.Do("call HUD Transform", "call HUD SimpleCrocAttack", "wait 0.9");
        Assert.Equal(4, Count("ShoulderBlast(Clone)"));
        Play.Do("call HUD StopSimpleCrocAttack", "wait 1");
        Assert.Equal(4, Count("ShoulderBlast(Clone)"));
    }

    [Fact]
    public void BiteCarriesTheVictimInTheJawThenSpitsAndStrikes()
    {
        Begin();
        Play.Put("Tutorial Human", 0f, -10f);
        GameObject robot = Play.Put("Robot-4", 0f, 3f);
        // With a human behind at -10, the robot 3 ahead is held in the jaw at 1.4 s with full
        // health. By 1.6 s it is released with 50.
        Play.Do("call HUD Transform", "call HUD CrocBiteAttack", "wait 1.4");
        Assert.Same(Play.Refs._DinoAttackController.headOfCroc, robot.transform.parent);
        Assert.Equal(100, robot.GetComponent<EnemyHealthController>().health);
        Play.Do("wait 0.2");
        Assert.Null(robot.transform.parent);
        Assert.Equal(50, robot.GetComponent<EnemyHealthController>().health);
        // The survivor is let go, so the next bite takes it again.
        Play.Do("call HUD CrocBiteAttack", "wait 1.6");
        // One bite strike takes 100 to 50, so the second bite's strike ends it.
        Assert.False(robot);
    }
}

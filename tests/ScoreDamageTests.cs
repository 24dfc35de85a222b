/*
 * Checks score awards, the HUD score label, and damage to the player and to a car health
 * component. Hits.Shoot spawns an alien bullet at the player's x and z, sets its collider's
 * trigger flag to choose the collision or trigger path, then waits for the hit. Hits.Car replaces
 * the player's health component with a car one. The tests call it right after Play.Level, before
 * any wait. Damage is read as the drop from a starting health of 20.
 */
using System;
using UnityEngine;
using Xunit;

static class Hits
{
    // An alien bullet spawned on the player; as a trigger it takes HealthController's trigger path.
    public static void Shoot(bool trigger)
    {
        Vector3 p = Play.Refs.player.position;
        // FormattableString.Invariant formats the coordinates with a dot decimal separator
        // whatever the culture, so the command text looks the same on every machine.
        Play.Do(FormattableString.Invariant($"spawn Enemies/Alien-Bullet {p.x} {p.z}"));
        // The flag is set before the wait because the hit happens during the waited frames.
        Play.Find("Alien-Bullet(Clone)").GetComponent<BoxCollider>().isTrigger = trigger;
        Play.Do("wait 0.04");
    }

    // The start has no car player: the player becomes one, the car's health in place of its own.
    public static HealthControllerCar Car(float health)
    {
        // Object.Destroy takes effect at the end of the frame, so the old component is still
        // present until the next wait runs.
        UnityEngine.Object.Destroy(Play.Refs._playerHealthController);
        HealthControllerCar car = Play.Refs.player.gameObject.AddComponent<HealthControllerCar>();
        car.health = health;
        return car;
    }

    public static float Health
    {
        get { return Play.Refs._playerHealthController.health; }
    }
}

public class ScoreDamageTests
{
    /// <summary>
    /// Points by level tier: level 5 gives 8, 22 gives 10 and 23 gives 30, so levels 22 and 23 fall
    /// on either side of a tier boundary.
    /// </summary>
    [Theory]
    [InlineData(5, 8)]
    [InlineData(22, 10)]
    [InlineData(23, 30)]
    public void HumanIsWorthTheLevelTiersPoints(int level, int points)
    {
        Play.Level(level);
        Play.Do("wait 0.1", "call ROCKS OnParticleCollision HUMAN");
        Assert.Equal(points, Variables.points);
        Assert.Equal("+" + points, Play.Refs._pointsmanager.points_text.text);
    }

    /// <summary>
    /// Both rows first kill one human and one alien, then the finishing pair pushes the total past
    /// the target of 30. The label shows only the part of the last award that fits under the
    /// target, +6 or +14.
    /// </summary>
    [Theory]
    [InlineData("+6", "call ROCKS OnParticleCollision Human_Male", "call ROCKS OnParticleCollision Human_Female")]
    [InlineData("+14", "call Robo HitEnemy", "call Robo HitEnemy")]
    public void AwardCrossingTheTargetShowsOnlyWhatReachesIt(string label, params string[] finish)
    {
        Play.Level(0);
        Play.Put("Robot-4", 0f, 1f);
        Play.Do("wait 0.1", "call ROCKS OnParticleCollision HUMAN", "call ROCKS OnParticleCollision ALIEN");
        Play.Do(finish);
        Assert.Equal(label, Play.Refs._pointsmanager.points_text.text);
        // After 1.8 s the count reads 30/30 and the points stay capped at 30.
        Play.Do("wait 1.8");
        Assert.Equal("30/30", Play.Refs._eventHandlerHUD.preyCountLabel.text);
        Assert.Equal(30, Variables.points);
    }

    [Fact]
    public void UnknownNameAwardsNothing()
    {
        Play.Level(0);
        // statue is not a scoring name, so points stay 0 and the label stays empty.
        Play.Do("wait 0.1", "call Manager updateScore statue");
        Assert.Equal(0, Variables.points);
        Assert.Equal("", Play.Refs._pointsmanager.points_text.text);
    }

    /// <summary>
    /// On the trigger path, levels 3, 9, 14, 19 and 20 cost 1, 2, 3, 4 and 5. The collision path at
    /// level 20 costs 1.8.
    /// </summary>
    [Theory]
    [InlineData(3, true, 1f)]
    [InlineData(9, true, 2f)]
    [InlineData(14, true, 3f)]
    [InlineData(19, true, 4f)]
    [InlineData(20, true, 5f)]
    [InlineData(20, false, 1.8f)]
    public void BulletCostsPlayerTheDamageOfItsPath(int level, bool trigger, float damage)
    {
        Play.Level(level);
        Play.Do("wait 0.1");
        Hits.Shoot(trigger);
        Assert.Equal(20f - damage, Hits.Health, 3);
        Assert.False(Play.Find("Alien-Bullet(Clone)"));
    }

    [Fact]
    public void TriggerBulletCostsCarOneAtAnyLevel()
    {
        // The car loses 1 on the trigger path even at level 20, where the player would lose 5.
        Play.Level(20);
        HealthControllerCar car = Hits.Car(20f);
        Play.Do("wait 0.1");
        Hits.Shoot(true);
        Assert.Equal(19f, car.health, 3);
    }

    /// <summary>
    /// A villain blow costs the car 6 at level 8, 3 at level 9 and 5 at level 19.
    /// </summary>
    [Theory]
    [InlineData(8, 6f)]
    [InlineData(9, 3f)]
    [InlineData(19, 5f)]
    public void VillainBlowCostsCarByLevel(int level, float damage)
    {
        Play.Level(level);
        HealthControllerCar car = Hits.Car(20f);
        Play.Put("ThunderMan-SuperVillian", 0f, 3f);
        // The blow's clip event follows the villain's strike, which starts after 10 s.
        Play.Do("wait 10.1", "call ThunderMan-SuperVillian PlayerGotHitAnimAndDecreaseHealth");
        Assert.Equal(20f - damage, car.health, 3);
        Assert.True(Play.Get<Animator>("ThunderMan-SuperVillian").GetBool("isAttack"));
    }

    /// <summary>
    /// rateCount holds earlier wins. With 2 and no rating yet, the win opens RATEUS; with 0, or
    /// once rated, it opens LEVELCOMPLETE.
    /// </summary>
    [Theory]
    [InlineData(0, false, GameManager.GameState.LEVELCOMPLETE, "LevelComplete")]
    [InlineData(2, false, GameManager.GameState.RATEUS, "RateUs")]
    [InlineData(2, true, GameManager.GameState.LEVELCOMPLETE, "LevelComplete")]
    public void ThirdWinAsksForRatingUnlessRated(int wins, bool rated, GameManager.GameState end, string popup)
    {
        Play.Level(0);
        Variables.rateCount = wins;
        UserPrefs.isRatesUS = rated;
        // The stomp's awards reach the target; LevelComplete runs at 3.4 s, its screen is due 5 s later.
        Play.Do("wait 0.1", "call HUD StompAttack", "wait 8.2");
        // At 8.3 s, the 0.1 plus 8.2 waited, the screen due at 3.4 + 5 = 8.4 s must not be up yet;
        // 0.2 s more brings it.
        Assert.False(GameObject.FindWithTag("LevelComplete"));
        Play.Do("wait 0.2");
        Assert.Equal(end, Play.State);
        Assert.True(GameObject.FindWithTag(popup));
    }
}

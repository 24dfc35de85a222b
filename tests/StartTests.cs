/*
 * Starts level 3 and checks its opening: the gameplay state, the player placed on the Level3
 * marker, the logged start line, the target count label and the spawned enemies. It also checks
 * that the loading image hides within 3 s and that after 3 s more the HUD is fully shown and the
 * mission text is gone.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void LevelStartsWithItsEnemiesMissionAndHud()
    {
        Play.Level(3);
        Assert.Equal(GameManager.GameState.GAMEPLAY, Play.State);
        Assert.Equal(GameObject.Find("Level3").transform.position, Play.Refs.player.position);
        string log = Play.Do("wait 0.1");
        // Level 3 is logged with the number 4.
        Assert.Contains("Gameplay:LevelStart:4", log);
        Assert.Equal("0/" + Constants.LevelTargetPoints[3], Play.Refs._eventHandlerHUD.preyCountLabel.text);
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Robot").Length);
        Assert.True(Play.Find("PoliceCarWithEnemy(Clone)"));
        Assert.True(Play.Refs._eventHandlerHUD.LoadingImage.activeSelf);
        Play.Do("wait 3");
        Assert.False(Play.Refs._eventHandlerHUD.LoadingImage.activeSelf);
        Play.Do("wait 3");
        Assert.Equal(1f, Play.Refs._eventHandlerHUD.GetComponent<CanvasGroup>().alpha);
        Assert.False(GameObject.Find("MissionText"));
    }
}

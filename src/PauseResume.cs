using UnityEngine;

/// <summary>
/// Stops and restarts game time and audio for the pause and rate-us dialogs.
/// </summary>
public class PauseResume : MonoBehaviour
{
    public void Freeze()
    {
        Time.timeScale = 0f;
    }

    public void UnFreeze()
    {
        Time.timeScale = 1f;
    }

    public void pauseGame()
    {
        AudioListener.pause = true;
    }

    public void resumeGame()
    {
        AudioListener.pause = false;
    }
}

using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Loads scenes behind the loading screen and reopens the menu of the current game state.
/// </summary>
public class MenuManager : SingeltonBase<MenuManager>
{
    // True while a loading screen is up; the HUD clears it once the level shows.
    public static bool loadingCalled;
    public bool isCameraShifted;
    // The load that LoadingController shows.
    public AsyncOperation async;

    /// <summary>
    /// Loads the gameplay scene again after delay seconds. The load starts before the first
    /// yield, so it begins even when the caller's object is destroyed in the same frame.
    /// </summary>
    public IEnumerator LoadScene(float delay)
    {
        loadingCalled = true;
        async = SceneManager.LoadSceneAsync("Gameplay");
        async.allowSceneActivation = false;
        // The wait runs on this kept object, not on the caller's coroutine.
        StartCoroutine(ActivateScene(delay));
        yield break;
    }

    IEnumerator ActivateScene(float delay)
    {
        yield return new WaitForSeconds(delay);
        async.allowSceneActivation = true;
    }

    // Shows the menu of the current game state again, e.g. the level selection after an unlock.
    public void StartMenu()
    {
        switch (SingeltonBase<GameManager>.Instance.GetCurrentGameState())
        {
        case GameManager.GameState.MAINMENU:
            Instantiate(Resources.Load("uGUIMenus/MainMenu"));
            break;
        case GameManager.GameState.LEVELSELECTIONMENU:
            Instantiate(Resources.Load("uGUIMenus/LevelSelectionMenu"));
            break;
        }
    }
}

/*
 * Game state changes record the state and, for five of the states, open a popup prefab. Sound
 * changes record the state and then ask SoundManager to play, and SoundManager reads that recorded
 * state back from this object. Coin changes update UserPrefs and save at once.
 */
using UnityEngine;

/// <summary>
/// Keeps the game state and the sound state. A game state that shows a popup opens it from
/// Resources.
/// </summary>
public class GameManager : SingeltonBase<GameManager>
{
    public enum GameState { GAMEPLAY, PAUSEMENU, CAMERAROTATION, RATEUS, LEVELCOMPLETE, LEVELFAIL, MAINMENU, LEVELSELECTIONMENU, OUTOFCOINS }

    // SoundManager.stateSounds is indexed by these values.
    public enum SoundState { NONE, BUTTONCLICKSOUND, GAMEPLAYSOUND, PUNCHSOUND, STOMPSOUND, THUNDERSOUND, LASERSOUND, WINROARKONG, ALIENBULLET1, ALIENBULLET2, ENEMY_FIREBALL, LEVELUPSOUND, PLAYERHITSOUND, LEVELFAIL, LEVELCOMPLETIONSOUND }

    public GameState currentGameState;
    public SoundState currentSoundState;

    public GameState GetCurrentGameState()
    {
        return currentGameState;
    }

    public void ChangeState(GameState state)
    {
        currentGameState = state;
        // States without a case, such as GAMEPLAY or MAINMENU, are only recorded: nothing opens,
        // and no open popup is closed here.
        switch (state)
        {
        case GameState.PAUSEMENU:
            OpenPopup("uGUIMenus/LevelExit");
            break;
        case GameState.RATEUS:
            OpenPopup("uGUIMenus/RateUs");
            break;
        case GameState.LEVELCOMPLETE:
            OpenPopup("uGUIMenus/LevelComplete");
            break;
        case GameState.LEVELFAIL:
            OpenPopup("uGUIMenus/LevelFail");
            break;
        case GameState.OUTOFCOINS:
            OpenPopup("uGUIMenus/OutOfCoins");
            break;
        }
    }

    // Records the sound state and plays its clip; NONE plays nothing.
    public void ChangeState(SoundState state)
    {
        // This must be set before PlaySound runs, because PlaySound takes no argument and plays
        // the clip for GameManager's currentSoundState.
        currentSoundState = state;
        SingeltonBase<SoundManager>.Instance.PlaySound();
    }

    public void ChangeState(SoundState soundState, GameState gameState)
    {
        // The sound goes first, so its clip starts before any popup is instantiated.
        ChangeState(soundState);
        ChangeState(gameState);
    }

    public void AddCoins(int coins)
    {
        // Saved at once, so the new total persists even if nothing else calls UserPrefs.Save.
        UserPrefs.totalCoins += coins;
        UserPrefs.Save();
    }

    public void SubtractCoins(int coins)
    {
        UserPrefs.totalCoins -= coins;
        UserPrefs.Save();
    }

    void OpenPopup(string path)
    {
        Instantiate(Resources.Load(path));
    }
}

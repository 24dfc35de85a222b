/*
 * Pauses the game and silences audio while a level-exit popup is open, then lets buttons undo that
 * pause and either return to play, reload a level, or go to a menu. Start runs when the popup
 * appears. It caches the object tagged "Manager", freezes and pauses the game through that
 * object's PauseResume component, and mutes music, sound and car audio. Each click handler sets
 * Time.timeScale back to 1, unmutes only the audio channels enabled in UserPrefs, unfreezes and
 * resumes through the cached manager, and updates GameManager state. Handlers need Start to have
 * run first, since they use the cached manager.
 */
using UnityEngine;
using System;
using BehaviorDesigner.Runtime.Tasks.Unity.UnityGameObject;

public class LevelExitListener : MonoBehaviour
{
    /// <summary>
    /// Set once in Start from the "Manager"-tagged object. Every handler reaches PauseResume
    /// through it, so a scene without that tag and component gives handlers nothing to resume.
    /// </summary>
    GameObject manager;

    void Start()
    {

        manager = GameObject.FindWithTag( "Manager" );
        // Name checks compare the exact object name, so renaming a button in the scene silently
        // changes which branch runs here and in BtnOnClick.
        if ( this.name.Equals( "btnCancel" ) ) {
            SingeltonBase<SubMenuManager>.Instance.EnableBackground();
        }


        if ( this.name.Equals( "btn_Restart" ) ) {
            SingeltonBase<SoundManager>.Instance.MuteMusic();
        }

        // Freeze and pauseGame are always paired, and every exit path undoes them with UnFreeze
        // then resumeGame.
        manager.GetComponent<PauseResume>().Freeze();
        manager.GetComponent<PauseResume>().pauseGame();
        
        // Muting ignores UserPrefs. Handlers later unmute only channels the player enabled, so a
        // channel switched off in preferences stays muted.
        SingeltonBase<SoundManager>.Instance.MuteMusic();
        SingeltonBase<SoundManager>.Instance.MuteSound();
        SingeltonBase<SoundManager>.Instance.CarSoundHandling( false );


    }

    /// <summary>
    /// Turns car audio back on and then destroys this component's own object, rather than searching
    /// for the "LevelExit" tag as the other handlers do.
    /// </summary>
    public void OnResumeClick()
    {
        SingeltonBase<SoundManager>.Instance.CarSoundHandling( true );
        // Restores normal game speed before audio and state are brought back.
        Time.timeScale = 1f;
        if ( UserPrefs.isSound ) {
            SingeltonBase<SoundManager>.Instance.UnMuteSound();
        }

        if ( UserPrefs.isMusic ) {
            SingeltonBase<SoundManager>.Instance.UnMuteMusic();
        }

        SingeltonBase<GameManager>.Instance.ChangeState( GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.GAMEPLAY );
        manager.GetComponent<PauseResume>().UnFreeze();
        manager.GetComponent<PauseResume>().resumeGame();

        Destroy(gameObject);
    }

    /// <summary>
    /// Changes only the game state, using the overload without a sound state.
    /// </summary>
    void SetGameplayState()
    {
        SingeltonBase<GameManager>.Instance.ChangeState( GameManager.GameState.GAMEPLAY );
    }

    public void OnCancelClick()
    {
        Time.timeScale = 1f;
        if ( UserPrefs.isSound ) {
            SingeltonBase<SoundManager>.Instance.UnMuteSound();
        }

        if ( UserPrefs.isMusic ) {
            SingeltonBase<SoundManager>.Instance.UnMuteMusic();
        }

        // Removes the popup by tag instead of destroying this object. Unlike resume, car audio is
        // not turned back on here.
        Destroy( GameObject.FindWithTag( "LevelExit" ) );
        SingeltonBase<GameManager>.Instance.ChangeState( GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.GAMEPLAY );
        manager.GetComponent<PauseResume>().UnFreeze();
        manager.GetComponent<PauseResume>().resumeGame();
    }

    public void OnRestartClick()
    {
        Time.timeScale = 1f;
        if ( UserPrefs.isSound ) {
            SingeltonBase<SoundManager>.Instance.UnMuteSound();
        }

        if ( UserPrefs.isMusic ) {
            SingeltonBase<SoundManager>.Instance.UnMuteMusic();
        }

        // An ad request comes first, before any state change or scene load.
        SingeltonBase<AdsManager>.Instance.ShowAdOnLevelEnd();
        SingeltonBase<GameManager>.Instance.ChangeState( GameManager.SoundState.BUTTONCLICKSOUND );
        manager.GetComponent<PauseResume>().UnFreeze();
        manager.GetComponent<PauseResume>().resumeGame();
        Destroy( GameObject.FindWithTag( "LevelExit" ) );
        // Shows the loading screen from Resources, then starts MenuManager's LoadScene coroutine
        // with an argument of 1. The coroutine runs on this component, so it continues only while
        // this object stays active.
        Instantiate( Resources.Load( "uGUIMenus/Loading" ) );
        StartCoroutine( SingeltonBase<MenuManager>.Instance.LoadScene( 1f ) );
        // A second ChangeState adds the gameplay state after the first call set only the click
        // sound.
        SingeltonBase<GameManager>.Instance.ChangeState( GameManager.SoundState.BUTTONCLICKSOUND,
                                                         GameManager.GameState.GAMEPLAY );
        setMissionType();
    }

    public void OnHomeClick()
    {
        Time.timeScale = 1f;
        if ( UserPrefs.isSound ) {
            SingeltonBase<SoundManager>.Instance.UnMuteSound();
        }

        if ( UserPrefs.isMusic ) {
            SingeltonBase<SoundManager>.Instance.UnMuteMusic();
        }

        // The first Find checks that an object named "MenuManager" exists before its component is
        // used.
        if ( GameObject.Find( "MenuManager" ) ) {
            GameObject.Find( "MenuManager" ).GetComponent<MenuManager>().isCameraShifted = false;
        }

        SingeltonBase<AdsManager>.Instance.ShowAdOnLevelEnd();
        manager.GetComponent<PauseResume>().UnFreeze();
        manager.GetComponent<PauseResume>().resumeGame();
        // Sound state NONE and StopEverything halt HUD activity before the "Plugins" scene is
        // requested. The following ChangeState still runs within this call.
        SingeltonBase<GameManager>.Instance.ChangeState( GameManager.SoundState.NONE );
        SingletonForScripts<References>.Instance._eventHandlerHUD.StopEverything();
        Application.LoadLevel( "Plugins" );

        SingeltonBase<GameManager>.Instance.ChangeState( GameManager.SoundState.BUTTONCLICKSOUND,
                                                         GameManager.GameState.MAINMENU );
    }

    /// <summary>
    /// Does the same work as the separate handlers, but picks a branch from this object's name. A
    /// name that matches no branch only restores time and audio.
    /// </summary>
    public void BtnOnClick()
    {
        Time.timeScale = 1f;
        if ( UserPrefs.isSound ) {
            SingeltonBase<SoundManager>.Instance.UnMuteSound();
        }

        if ( UserPrefs.isMusic ) {
            SingeltonBase<SoundManager>.Instance.UnMuteMusic();
        }

        if ( this.name.Equals( "btn_Resume" ) || this.name.Equals( "btn_Cancel" ) ) {
            SingeltonBase<SoundManager>.Instance.CarSoundHandling( true );
            
            Destroy( GameObject.FindWithTag( "LevelExit" ) );
            SingeltonBase<GameManager>.Instance.ChangeState( GameManager.SoundState.BUTTONCLICKSOUND,
                                                             GameManager.GameState.GAMEPLAY );
            manager.GetComponent<PauseResume>().UnFreeze();
            manager.GetComponent<PauseResume>().resumeGame();
        } else if ( this.name.Equals( "btn_Restart" ) ) {
            SingeltonBase<AdsManager>.Instance.ShowAdOnLevelEnd();
            SingeltonBase<GameManager>.Instance.ChangeState( GameManager.SoundState.BUTTONCLICKSOUND );
            manager.GetComponent<PauseResume>().UnFreeze();
            manager.GetComponent<PauseResume>().resumeGame();
            Destroy( GameObject.FindWithTag( "LevelExit" ) );
            // Loads "Gameplay" directly, without the loading screen or coroutine that
            // OnRestartClick uses.
            Application.LoadLevel( "Gameplay" );
            SingeltonBase<GameManager>.Instance.ChangeState( GameManager.SoundState.BUTTONCLICKSOUND,
                                                             GameManager.GameState.GAMEPLAY );
            setMissionType();
        } else if ( this.name.Equals( "btn_Home" ) ) {
            SingeltonBase<AdsManager>.Instance.ShowAdOnLevelEnd();
            manager.GetComponent<PauseResume>().UnFreeze();
            manager.GetComponent<PauseResume>().resumeGame();
            SingeltonBase<GameManager>.Instance.ChangeState( GameManager.SoundState.NONE );
            // The player's preferences are applied again before leaving for the menu.
            if ( UserPrefs.isSound ) {
                SingeltonBase<SoundManager>.Instance.UnMuteSound();
            } else {
                SingeltonBase<SoundManager>.Instance.MuteSound();
            }

            if ( UserPrefs.isMusic ) {
                SingeltonBase<SoundManager>.Instance.UnMuteMusic();
            } else {
                SingeltonBase<SoundManager>.Instance.MuteMusic();
            }

            SingletonForScripts<References>.Instance._eventHandlerHUD.StopEverything();
            Destroy( GameObject.FindWithTag( "LevelExit" ) );
            // Goes to "MenuScene", whereas OnHomeClick loads "Plugins".
            Application.LoadLevel( "MenuScene" );
            SingeltonBase<GameManager>.Instance.ChangeState( GameManager.SoundState.BUTTONCLICKSOUND,
                                                             GameManager.GameState.MAINMENU );
        }
    }

    /// <summary>
    /// Called as the last step of both restart paths, after the new scene has been requested.
    /// </summary>
    void setMissionType()
    {
        
    }
}

/*
 * Runs the end-of-level sequence for both a win and a loss. LevelComplete and LevelFail act only
 * while the game is in GAMEPLAY. Each switches the game state to CAMERAROTATION, records the
 * outcome in state, disables the player controller and sets reviveFailed. Update then takes over:
 * on the first such frame it schedules setIsLevelCompletion, and once that flag is raised it
 * routes a win to the rate prompt or the LEVELCOMPLETE state, and a loss to the LEVELFAIL state.
 * Every timed step goes through Invoke with a method name as a string, so renaming those methods
 * stops them from firing without any error.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandardAssets.Utility;

public class GameOverManager : MonoBehaviour
{

    private enum LevelState { LEVELCOMPLETE, LEVELFAIL };

    float rotate = 0f;
    private bool isRotateCamera = false;
    /// <summary>
    /// One-time latch so that setIsLevelCompletion is scheduled only once; Update runs every frame
    /// during CAMERAROTATION and would otherwise queue a new Invoke each frame.
    /// </summary>
    private bool isCompleteRotation = false;
    private int rotationAngle = 250;
    /// <summary>
    /// Raised by setIsLevelCompletion and cleared by Update in the same frame it is seen, so the
    /// outcome branch runs once per level end.
    /// </summary>
    private bool isLevelCompletion = false;
    /// <summary>
    /// Holds LEVELCOMPLETE, the first enum member, until LevelComplete2 or LevelFail2 assigns it.
    /// </summary>
    private LevelState state;

    /// <summary>
    /// Public gate read by Update; the outcome branch cannot start while this is false.
    /// </summary>
    public bool reviveFailed = false;
    public bool crossPromotionLevelCompleteCheck = false;
    private bool showAdOnce = false;

    // Use this for initialization
    void Start()
    {
        // These are reset here because the Variables members are static fields reached through the
        // type name, and static fields keep their values when a scene loads again.
        showAdOnce = false;
        crossPromotionLevelCompleteCheck = false;
        isRotateCamera = false;
        Variables.isLevelComplete = false;
        Variables.isLevelFail = false;
        reviveFailed = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (GameManager.Instance.GetCurrentGameState() == GameManager.GameState.CAMERAROTATION)
        {
            // Nothing runs in CAMERAROTATION until reviveFailed is true; LevelComplete2 and
            // LevelFail2 set it.
            if (reviveFailed == true)
            {
                Variables.isLevelComplete = true;


                if (isCompleteRotation == false)
                {
                    isCompleteRotation = true;
                    if (state == LevelState.LEVELCOMPLETE)
                    {
                        // Both outcomes wait 1.5 s. Invoke delays run on scaled time, and
                        // setIsLevelCompletion restores Time.timeScale to 1 when it fires.
                        Invoke("setIsLevelCompletion", 1.5f);
                    }
                    else if (state == LevelState.LEVELFAIL)
                    {
                        Invoke("setIsLevelCompletion", 1.5f);
                    }
                }
                if (isLevelCompletion == true)
                {
                    // The flag is cleared first, so the branch below cannot repeat on the next
                    // frame while the state is still CAMERAROTATION.
                    isLevelCompletion = false;
                    if (state == LevelState.LEVELCOMPLETE)
                    {
                        // Counts completed levels toward the rating prompt. Example: the count
                        // goes 0→1→2→3; on the third completion, if the user has not rated, the
                        // state becomes RATEUS and the count returns to 0. That completion does
                        // not schedule ChangeStateOnLevelComplete here.
                        Variables.rateCount++;
                        if (Variables.rateCount >= 3 && UserPrefs.isRatesUS == false)
                        {
                            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.GameState.RATEUS);
                            Variables.rateCount = 0;
                        }
                        else
                        {
                            Invoke("ChangeStateOnLevelComplete", 3.5f);
                        }
                    }
                    else if (state == LevelState.LEVELFAIL)
                    {
                        // The Animator is optional on the player. When it exists, the "motion"
                        // parameter is set to 0 and the "death" trigger fires before the HUD is
                        // destroyed.
                        if (SingletonForScripts<References>.Instance.player.GetComponent<Animator>())
                        {
                            SingletonForScripts<References>.Instance.player.GetComponent<Animator>().SetFloat("motion", 0f);
                            SingletonForScripts<References>.Instance.player.GetComponent<Animator>().SetTrigger("death");
                        }
                        Destroy(GameObject.FindWithTag("Hud"));
                        // The fail state arrives 2.5 s after the flag, which is about 4 s after
                        // Update first sees reviveFailed.
                        Invoke("ChangeLevelEnd", 2.5f);
                    }
                }
            }
            

        }
    }
    void ChangeLevelEnd()
    {
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.LEVELFAIL, GameManager.GameState.LEVELFAIL);
    }

    void ChangeStateOnLevelComplete()
    {
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.LEVELCOMPLETIONSOUND, GameManager.GameState.LEVELCOMPLETE);
    }



    /// <summary>
    /// Invoked by name from Update. It raises the flag that Update consumes and puts time back at
    /// normal speed.
    /// </summary>
    void setIsLevelCompletion()
    {
        isLevelCompletion = true;
        Time.timeScale = 1.0f;
    }

    /// <summary>
    /// Disables enemies through the HUD event handler, then hands off to LevelComplete2 for the
    /// state change and the reward.
    /// </summary>
    public void LevelComplete()
    {

        //PERFORM ACTIONS
        SingletonForScripts<References>.Instance._eventHandlerHUD.DisableEnemy();
        LevelComplete2();
    }

    /// <summary>
    /// Acts only in GAMEPLAY. The state switches to CAMERAROTATION right away, so a second call
    /// finds another state and does nothing. This keeps the coin reward from being granted twice.
    /// </summary>
    public void LevelComplete2()
    {
        if (SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.GAMEPLAY)
        {
            reviveFailed = true;
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.NONE, GameManager.GameState.CAMERAROTATION);
            state = LevelState.LEVELCOMPLETE;

            SingeltonBase<GameManager>.Instance.AddCoins(Constants.CHALLENGE_REWARD);
            // These settings change the SmoothFollowNew on this same object for the win view:
            // camera yaw 120, field of view 60, height 1.5 and distance 8.
            GetComponent<SmoothFollowNew>().LevelComp = true;
            GetComponent<SmoothFollowNew>().RotationY = 120;
            Camera.main.fieldOfView = 60;
            GetComponent<SmoothFollowNew>().height = 1.5f;
            GetComponent<SmoothFollowNew>().distance = 8f;

            // The Robo and Dino forms are checked independently. Each active form plays its
            // finishing attack and spawns Effect21 at the player's position.
            if (FindObjectOfType<PlayerController>().Robo.activeInHierarchy)
            {
                FindObjectOfType<PlayerController>().Robo.GetComponent<Animator>().SetInteger("superattack", 1);

                Instantiate(Resources.Load("Effects/Effect21"), SingletonForScripts<References>.Instance.player.position, Quaternion.identity);
            }
            if (FindObjectOfType<PlayerController>().Dino.activeInHierarchy)
            {
                FindObjectOfType<PlayerController>().Dino.GetComponent<DinoAttackController>().AttackFire();
                Instantiate(Resources.Load("Effects/Effect21"), SingletonForScripts<References>.Instance.player.position, Quaternion.identity);
            }
            // The controller is switched off last, so player input stops only after the finishing
            // moves are triggered.
            SingletonForScripts<References>.Instance._playerController.enabled = false;
        }
    }


    /// <summary>
    /// Fires the Robo's RoboAttackController five times, 0.5 s apart, for about 2.5 s in all. It
    /// looks up PlayerController again before each shot.
    /// </summary>
    IEnumerator delay()
    {
        yield return new WaitForSeconds(0.5f);
        FindObjectOfType<PlayerController>().Robo.GetComponent<RoboAttackController>().Fire();
        yield return new WaitForSeconds(0.5f);
        FindObjectOfType<PlayerController>().Robo.GetComponent<RoboAttackController>().Fire();
        yield return new WaitForSeconds(0.5f);
        FindObjectOfType<PlayerController>().Robo.GetComponent<RoboAttackController>().Fire();
        yield return new WaitForSeconds(0.5f);
        FindObjectOfType<PlayerController>().Robo.GetComponent<RoboAttackController>().Fire();
        yield return new WaitForSeconds(0.5f);
        FindObjectOfType<PlayerController>().Robo.GetComponent<RoboAttackController>().Fire();


    }
   
    /// <summary>
    /// Marks the level as ended and hides the HUD by setting its CanvasGroup alpha and interactable
    /// to zero. The HUD object stays active until LevelFailPopup deactivates it. After that,
    /// LevelFail2 handles the state change.
    /// </summary>
    public void LevelFail()
    {
        SingletonForScripts<References>.Instance.isLevelEnded = true;
        SingletonForScripts<References>.Instance._eventHandlerHUD.DisableEnemy();

        SingletonForScripts<References>.Instance._eventHandlerHUD.GetComponent<CanvasGroup>().alpha = 0;
        SingletonForScripts<References>.Instance._eventHandlerHUD.GetComponent<CanvasGroup>().interactable = false;
        // FindWithTag returns only active objects, so this check avoids a null reference when
        // there is no joystick or it is already hidden.
        if (GameObject.FindWithTag("Joystick"))
        {
            GameObject.FindWithTag("Joystick").SetActive(false);
        }
            
        LevelFail2();
    }

    public void LevelFail2()
    {
        // The same GAMEPLAY guard as LevelComplete2, so repeated calls from later damage do not
        // restart the fail sequence.
        if (SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.GAMEPLAY)
        {

            if (SingletonForScripts<References>.Instance.player.GetComponent<Animator>())
            {
                // The die flags are set only when layer 0 is not already in the "creature1Die"
                // state, so the death animation is not restarted.
                if (!SingletonForScripts<References>.Instance.player.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("creature1Die"))
                {
                    SingletonForScripts<References>.Instance.player.GetComponent<Animator>().SetBool("isIdle", false);
                    SingletonForScripts<References>.Instance.player.GetComponent<Animator>().SetBool("isDie", true);
                }
            }

            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.NONE, GameManager.GameState.CAMERAROTATION);
            if (SingletonForScripts<References>.Instance._playerController)
            {
                SingletonForScripts<References>.Instance._playerController.enabled = false;
            }

            state = LevelState.LEVELFAIL;
            // No revive is offered, so Update goes on to the fail screen.
            reviveFailed = true;

            StartCoroutine(cameraFail());

            // The popup runs on its own 2 s timer, alongside Update's chain of 1.5 s and then 2.5
            // s to the LEVELFAIL state.
            Invoke("LevelFailPopup", 2f);
        }
    }

    void LevelFailPopup()
    {
        // The ad call comes first; the HUD object is then deactivated.
        SingeltonBase<AdsManager>.Instance.ShowLevelEndOrCategoryAdOnFail(); //Shows ad
		SingletonForScripts<References>.Instance._eventHandlerHUD.gameObject.SetActive(false);
    }

    /// <summary>
    /// Clears both isIdle and isDie on the player's Animator, if the player has one.
    /// </summary>
    void Death()
    {
        if (SingletonForScripts<References>.Instance.player.GetComponent<Animator>())
        {
            SingletonForScripts<References>.Instance.player.GetComponent<Animator>().SetBool("isIdle", false);
            SingletonForScripts<References>.Instance.player.GetComponent<Animator>().SetBool("isDie", false);
        }
    }

    IEnumerator cameraFail()
    {
        yield return new WaitForSeconds(1.5f);
        yield return new WaitForSeconds(1.0f);
    }
}

/*
 * Drives the gameplay HUD: button handlers forward input to the attack and player controllers
 * reached through the References singleton, picking robot or dino actions by which animator is
 * active in the hierarchy. Several handlers do nothing while Variables.isAttack is set, and many
 * also close the current tutorial step on particular levels. Awake resets the shared Variables
 * flags and sound state, then Start shows the prey count and schedules the loading image to hide
 * after three seconds. setPreyCount clamps points to the level target and, on reaching it, freezes
 * enemies, hides the HUD and shows level complete a second later.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class EventHandlerHUD : SingletonForScripts<EventHandlerHUD>
{
    public Text preyCountLabel;
    private bool insidegrab;
    ReferenceScript spriteReferences;

    [ReadOnly]
    public bool jumpPunchStompAttack;

    public Image playerHealthBar;
    public Image enemyHealthBar;
    /// <summary>
    /// Added to the player bar per heart pickup; Start sets it to 0.3, so from 0.4 three pickups
    /// reach the bar's maximum of 1, where Image clamps fillAmount.
    /// </summary>
    float healthBarIncreaseFactor;
    public GameObject LoadingImage;
    public GameObject GrabCallOut;
    public GameObject enemy_health_bar;

    /// <summary>
    /// Set by ResetButtonNotinRange to cut the stomp cooldown short; FillAttackBar clears it once
    /// it acts on it.
    /// </summary>
    bool endTimer;

    public float fireRate = 1f;
    bool allowFire = true;

    [Header ("Attack Timer References")]
    public Image stomp_attack_timer;
    public Image simple_attack_timer;
    public Image special_attack_timmer;

    public GameObject TailAttack;
    public GameObject FireAttack;

    public GameObject MissleFire;
    public GameObject GunFire;

    public GameObject StompAttackBtn;
    public GameObject SimpleAttackBtn;

    public GameObject biteAttackBtn;

    public GameObject spinAttackBtn;

    public GUITexture BG;
    public GUITexture Cursor;

    public GameObject transformationButton;
    public Sprite toRobotTransformationSprite;
    public Sprite toTigerTransformationSprite;

    public Sprite toRobotTransformationPressedSprite;
    public Sprite toTigerTransformationPressedSprite;
    /// <summary>
    /// Latches once the target is reached, so later setPreyCount calls return early and the
    /// completion sequence runs only once.
    /// </summary>
    bool levelComplete;

    GameObject joystick;

    GameObject[] npc_super_villian;

    GameObject[] enemy;

    void Awake ()
    {
        // Variables members are static, so they keep their values across scene loads; resetting
        // them here stops attack, fail or complete state from an earlier run reaching this level.
        GameManager.Instance.ChangeState (GameManager.GameState.GAMEPLAY);
        insidegrab = false;
        Variables.isAttack = false;
        Variables.isLevelFail = false;
        Variables.isLevelComplete = false;
        // Shown at once and hidden by the Invoke scheduled in Start.
        LoadingImage.SetActive (true);
        AudioHandler ();
        // Stays hidden until UpdateHealthEnemy first runs.
        enemy_health_bar.SetActive (false);
    }

    void Start()
    {
        healthBarIncreaseFactor = 0.3f;
        // Called here so the label shows points and target from the first frame.
        setPreyCount();
        ReferrerHandler();
        // The string must match the method name; StopEverything cancels this if it is still
        // pending.
        Invoke("HideLoadingImage", 3);
    }

    //Called on pressing Transform Button
    public void Transform()
    {
        if (!Variables.isAttack)
        {
            // On level 3 with the tutorial unfinished, the first transform closes the tutorial,
            // marks it finished and saves.
            if (UserPrefs.currentLevel.Equals(3) && !UserPrefs.isTutorialFinished) {
                References.Instance._tutorialManager.ManageTutorials (TutorialManager.TutorialState.NONE);
                UserPrefs.isTutorialFinished = true;
                UserPrefs.Save ();
            }

            // The art is picked from the form active before ShowShift runs: robot active selects
            // the robot pair, dragon active the tiger pair.
            if (SingletonForScripts<References>.Instance.RoboAnimator.gameObject.activeInHierarchy) {
                transformationButton.GetComponent<Image> ().sprite = toRobotTransformationSprite;
                // SpriteState is a struct, so the copy is edited and assigned back; editing it
                // alone would change nothing on the button.
                SpriteState ss = transformationButton.GetComponent<Button> ().spriteState;
                ss.pressedSprite = toRobotTransformationPressedSprite;
                transformationButton.GetComponent<Button> ().spriteState = ss;
            } else if (SingletonForScripts<References>.Instance.DragonAnimator.gameObject.activeInHierarchy) {
                transformationButton.GetComponent<Image> ().sprite = toTigerTransformationSprite;
                SpriteState ss = transformationButton.GetComponent<Button> ().spriteState;
                ss.pressedSprite = toTigerTransformationPressedSprite;
                transformationButton.GetComponent<Button> ().spriteState = ss;
            }
            // Robot motion is zeroed before the shift so it does not keep its movement blend.
            SingletonForScripts<References>.Instance.RoboAnimator.SetFloat ("motion", 0f);
            SingletonForScripts<References>.Instance._playerController.ShowShift ();
        }
    }

    //Called on pressing Fire Attack Button
    public void BulletFire()
    {
        if (!Variables.isAttack) {
            if (UserPrefs.currentLevel.Equals(2)) {
                References.Instance._tutorialManager.ManageTutorials (TutorialManager.TutorialState.NONE);
            }
            // Robot form starts attack animation 1; any other form fires through the dino
            // controller. On level 2 the tutorial closes whether or not it is finished.
            if(SingletonForScripts<References>.Instance.RoboAnimator.gameObject.activeInHierarchy) {
                allowFire = false;
                SingletonForScripts<References>.Instance.RoboAnimator.SetInteger ("attack", 1);
            } else {
                SingletonForScripts<References>.Instance._DinoAttackController.AttackFire ();
            }
        }
    }

    void DelayInFire () {
        allowFire = true;
    }

    //Called on pressing Heavy Attack Button
    public void HeavyAttack() {
        // Has no isAttack guard, unlike the fire and stomp handlers.
        allowFire = true;
        SingletonForScripts<References>.Instance.RoboAnimator.SetFloat("motion", 0f);
        SingletonForScripts<References>.Instance._RoboAttackController.Fire();
    }

    //Called on every press of Light attack button
    public void LightAttack() {
        SingletonForScripts<References>.Instance._RoboAttackController.StartBulletsFire();
    }

    //Called on pressing Simple Attack Button
    public void SimpleAttack()
    {
        if (!Variables.isAttack) {
            SingletonForScripts<References>.Instance.RoboAnimator.SetFloat ("motion", 0f);
            // During the level 2 tutorial the attack animation is set directly instead of going
            // through CheckAttack.
            if (UserPrefs.currentLevel.Equals(2) && !UserPrefs.isTutorialFinished) {
                References.Instance._tutorialManager.ManageTutorials (TutorialManager.TutorialState.NONE);
                SingletonForScripts<References>.Instance.RoboAnimator.SetInteger ("attack", 3);
            } else {
                SingletonForScripts<References>.Instance._playerAttackController.CheckAttack ();
            }
        }
    }

    //Called on pressing Stomp Attack Button
    public void StompAttack()
    {
        if (!Variables.isAttack)
        {
            // The button stays disabled until FillAttackBar finishes and turns it back on.
            SingletonForScripts<References>.Instance._tutorialManager.StompAttackButton.GetComponent<Button>().enabled=false;

            // Starting full and draining 0.005 every 0.03 seconds takes about 200 steps, so
            // roughly six seconds.
            stomp_attack_timer.fillAmount = 1f;
            StartCoroutine(FillAttackBar(stomp_attack_timer, SingletonForScripts<References>.Instance._tutorialManager.StompAttackButton));

            if (UserPrefs.currentLevel.Equals(1) && !UserPrefs.isTutorialFinished) {
                References.Instance._tutorialManager.ManageTutorials (TutorialManager.TutorialState.NONE);
            }

            // Both forms use the same superattack parameter, so only the active animator receives
            // it.
            if (SingletonForScripts<References>.Instance.RoboAnimator.gameObject.activeInHierarchy)
            {
                SingletonForScripts<References>.Instance.RoboAnimator.SetInteger("superattack", 1);
            }
            else if (SingletonForScripts<References>.Instance.DragonAnimator.gameObject.activeInHierarchy)
            {
                SingletonForScripts<References>.Instance.DragonAnimator.SetInteger("superattack", 1);
            }
        }
    }

    //Called on starting fire
    public void StartBulletFire()
    {
        // Level 0 closes the tutorial here without checking whether it is finished.
        if (UserPrefs.currentLevel.Equals(0)) {
            References.Instance._tutorialManager.ManageTutorials (TutorialManager.TutorialState.NONE);
        }
        if (SingletonForScripts<References>.Instance.RoboAnimator.gameObject.activeInHierarchy)
        {
            SingletonForScripts<References>.Instance._RoboAttackController.StartBulletsFire();
        }
    }

    //Called on stopping fire
    public void StopBulletFire()
    {
        if (SingletonForScripts<References>.Instance.RoboAnimator.gameObject.activeInHierarchy){
            SingletonForScripts<References>.Instance._RoboAttackController.StopBulletsFire();
        } else {
            // Releasing the fire button in dino form triggers the tail attack instead.
            SingletonForScripts<References>.Instance._DinoAttackController.tailAttack ();
        }

        if (UserPrefs.currentLevel.Equals(0) && !UserPrefs.isTutorialFinished) {
            References.Instance._tutorialManager.ManageTutorials (TutorialManager.TutorialState.NONE);
        }
    }

    //Called on pressing Croc Simple Attack
    public void SimpleCrocAttack()
    {
        // Runs while the button is held; StopSimpleCrocAttack ends it on release.
        SingletonForScripts<References>.Instance._DinoAttackController.SimpleAttack();

        if (UserPrefs.currentLevel.Equals(0) && !UserPrefs.isTutorialFinished) {
            References.Instance._tutorialManager.ManageTutorials (TutorialManager.TutorialState.NONE);
        }
    }
    //Called on releasing croc attack button
    public void StopSimpleCrocAttack()
    {
        SingletonForScripts<References>.Instance._DinoAttackController.StopSimpleAttack();
    }
    //Called on pressing Bite Attack button
    public void CrocBiteAttack()
    {
        if(!Variables.isAttack){
            if (UserPrefs.currentLevel.Equals(2)) {
                References.Instance._tutorialManager.ManageTutorials (TutorialManager.TutorialState.NONE);
            }
            SingletonForScripts<References>.Instance.DragonAnimator.SetFloat ("motion", 0f);
            SingletonForScripts<References>.Instance._DinoAttackController.BiteAttack ();
        }
    }

    //Helper Method, called to fill attack bar on cool down
    IEnumerator FillAttackBar(Image image, GameObject button)
    {
        // Checks endTimer before each wait, so a cut lands within one 0.03 second step.
        while (image.fillAmount > 0 && !endTimer)
        {
            yield return new WaitForSeconds(0.03f);
            image.fillAmount -= .005f;
        }
        // The button is re-enabled on both exits, drained or cut short.
        button.GetComponent<Button>().enabled = true;
        if (endTimer)
        {
            // Clearing the flag here lets the next cooldown run its full length.
            image.fillAmount = 0f;
            button.GetComponent<Button>().enabled = true;
            endTimer = false;

        }
    }

    //Called to stop fill attack bar, helper method  for above method
    public void ResetButtonNotinRange() {

        // If no cooldown is running, the flag stays set and the next FillAttackBar exits on its
        // first check, re-enabling the button at once.
        endTimer = true;
        References.Instance._tutorialManager.EnablePopupNotInRange ();
    }

    //Called on pressing grap attack button
    public void GrabButton()
    {
        // Set before GrabAttack runs, so the guarded handlers ignore input until ResetAttack
        // clears it.
        Variables.isAttack = true;
        SingletonForScripts<References>.Instance._playerAttackController.GrabAttack();

        // Grabbing on level 2 ends the tutorial: all buttons come back and the finished flag is
        // saved.
        if (UserPrefs.currentLevel.Equals(2) && !UserPrefs.isTutorialFinished) {
            References.Instance._tutorialManager.ManageTutorials (TutorialManager.TutorialState.NONE);
            References.Instance._tutorialManager.EnableAllButtons (true);
            UserPrefs.isTutorialFinished = true;
            UserPrefs.Save ();
        }
    }

    //Called on canceling grab attack
    void ResetAttack()
    {
        Variables.isAttack = false;
    }

    //Called on restart, refills player health
    public void RefillHealth() {
        playerHealthBar.fillAmount = 1f;
    }

    //Called to hide the loading image
    void HideLoadingImage()
    {
        // Clears the menu's loading flag along with hiding the image.
        MenuManager.loadingCalled = false;
        LoadingImage.SetActive(false);
    }

    //Called to set enemy health
    public void setEnemyHealth(int currentHealth, int totalHealth) {

        // The float casts avoid integer division; 30 of 120 gives 0.25 rather than 0.
        enemyHealthBar.fillAmount = (float)(currentHealth) / (float)(totalHealth);
    }
    public void setEnemyHealth(float currentHealth, float totalHealth) {

        enemyHealthBar.fillAmount = (currentHealth) / (totalHealth);
    }

    //Called when pause is selected
    public void OnPauseClick()
    {
        GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.PAUSEMENU);
    }

    //upates health bar on receiving heart pickup
    public void updateHealthBar(){
        // Image clamps fillAmount at 1, so repeated pickups cannot overfill the bar.
        playerHealthBar.fillAmount += healthBarIncreaseFactor;
    }

    //updates player healthbar
    public void UpdateHealth(float currentHealth, float maxHealth)
    {
        float ratio = currentHealth / maxHealth;
        // A ratio at or below zero leaves the bar unchanged, so 0 of 100 keeps the previous fill
        // instead of emptying it.
        if (ratio > 0)
        {
            playerHealthBar.fillAmount = ratio;
        }
    }

    //called on stopping everything on level fail
    public void StopEverything(){
        // CancelInvoke stops pending Invoke calls on this behaviour, such as HideLoadingImage in
        // the first three seconds, but not running coroutines.
        CancelInvoke();
    }

    //updates enemy healthbar
    public void UpdateHealthEnemy(float currentHealth, float maxHealth)
    {
        float ratio = currentHealth / maxHealth;
        // The first enemy health update reveals the bar hidden in Awake.
        enemy_health_bar.SetActive(true);
        enemyHealthBar.fillAmount = ratio;
    }

    //Called on awake, turn on and off sounds and plays game play background sound
    private void AudioHandler()
    {
        // Saved sound and music preferences are applied before the gameplay sound set is started.
        if (UserPrefs.isSound)
        {
            SoundManager.Instance.UnMuteSound();
        }
        else
        {
            SoundManager.Instance.MuteSound();
        }

        if (UserPrefs.isMusic)
        {
            SoundManager.Instance.UnMuteMusic();
        }
        else
        {
            SoundManager.Instance.MuteMusic();
        }
        SoundManager.Instance.setGameLevelSounds(GameManager.SoundState.GAMEPLAYSOUND);
    }

    //Just a Helper Function which don't have any purpose
    private void ReferrerHandler()
    {
        if (GameObject.FindWithTag("Referrer") != null)
        {

        }
    }

    //Called to update prey count text
    public void setPreyCount()
    {
        if (levelComplete) {
            return;
        }
        // Points above the target are clamped; with a target of 10, 12 points become 10, the label
        // reads 10/10, and completion follows.
        if (Variables.points > Constants.LevelTargetPoints[UserPrefs.currentLevel])
        {
            Variables.points = Constants.LevelTargetPoints[UserPrefs.currentLevel];
        }
        preyCountLabel.text = Variables.points.ToString() + "/" + Constants.LevelTargetPoints[UserPrefs.currentLevel];


        if (Variables.points >= Constants.LevelTargetPoints[UserPrefs.currentLevel])
        {
            //Calls the gameOver script
            SingletonForScripts<References>.Instance.isLevelEnded = true;
            levelComplete = true;
            DisableEnemy();
            // Alpha 0 and non-interactable hide the HUD and block its buttons while the object
            // stays active, so the completion coroutine keeps running.
            GetComponent<CanvasGroup> ().alpha = 0;
            GetComponent<CanvasGroup> ().interactable = false;
            // Looked up by tag only at completion; the check allows the joystick to be absent.
            joystick = GameObject.FindWithTag("Joystick");
            if (joystick) {
                joystick.SetActive(false);
            }

            StartCoroutine (InvokeLevelComplete());
        }

    }

    //Invokes level Complete Panel after 1 sec when level complete
    IEnumerator InvokeLevelComplete(){
        // The one second delay lets the HUD and enemies settle before the level complete panel
        // appears.
        yield return new WaitForSeconds(1f);
        SingletonForScripts<References>.Instance.RoboAnimator.SetFloat ("motion", 0f);
        FindObjectOfType<GameOverManager>().LevelComplete();
    }

    //Called to disable enemies after level complete
    public void DisableEnemy(){

        // Every SuperVillian-tagged object must have an Animator; the agent and NPCSuperVillian
        // components are disabled only where present.
        npc_super_villian = GameObject.FindGameObjectsWithTag ("SuperVillian");

        for (int i = 0; i < npc_super_villian.Length; i++) {
            npc_super_villian [i].GetComponent<Animator> ().enabled = false;
            if(npc_super_villian [i].GetComponent<UnityEngine.AI.NavMeshAgent> ()){
                npc_super_villian [i].GetComponent<UnityEngine.AI.NavMeshAgent> ().enabled = false;
            }
            if (npc_super_villian [i].GetComponent<NPCSuperVillian> ())
            {
                npc_super_villian[i].GetComponent<NPCSuperVillian>().enabled=false;
            }
        }

        enemy = GameObject.FindGameObjectsWithTag ("Enemy");
        for (int i = 0; i < enemy.Length; i++) {
            // Only enemies whose name contains RockMan-SuperVillian get isAttack cleared; other
            // enemy animators are left running.
            if (enemy [i].GetComponent<Animator> () && enemy [i].name.Contains("RockMan-SuperVillian")) {
                enemy [i].GetComponent<Animator> ().SetBool ("isAttack", false);
            }
            // Disabling the behaviour tree stops enemy AI without removing the enemies.
            if (enemy[i].GetComponent<BehaviorDesigner.Runtime.BehaviorTree>()) {
                enemy[i].GetComponent<BehaviorDesigner.Runtime.BehaviorTree>().enabled=false;
            }
        }
    }

    //Called to show and hide joystick
    public void ShowHideJoystick(bool value) {
        // Toggles only drawing of the joystick's GUITextures, not the joystick object found in
        // setPreyCount.
        Cursor.enabled = value;
        BG.enabled = value;
    }

    //Called to show and hide GamePlay controls
    //Show Dino Controls
    public void ShowDinoControls()
    {
        // Before the tutorial is finished, button visibility is left as the tutorial set it.
        if (UserPrefs.isTutorialFinished)
        {
            TailAttack.SetActive(true);
            FireAttack.SetActive(true);
            MissleFire.SetActive(false);
            GunFire.SetActive(false);
            StompAttackBtn.SetActive(false);
            SimpleAttackBtn.SetActive(true);
        }
    }
    //Show Robo controls
    public void ShowRoboControls()
    {
        if (UserPrefs.isTutorialFinished)
        {
            TailAttack.SetActive(false);
            FireAttack.SetActive(false);
            MissleFire.SetActive(true);
            GunFire.SetActive(true);
            StompAttackBtn.SetActive(true);
            SimpleAttackBtn.SetActive(false);
        }
    }
    //All gamecontrols off
    public void Alloff()
    {
        // Unlike the show methods, this runs whether or not the tutorial is finished.
        TailAttack.SetActive(false);
        FireAttack.SetActive(false);
        MissleFire.SetActive(false);
        GunFire.SetActive(false);
        StompAttackBtn.SetActive(false);
        SimpleAttackBtn.SetActive(false);
    }

}

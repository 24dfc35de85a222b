using UnityEngine;

/// <summary>
/// The player on the object tagged Player: wires the player parts into References, places the
/// player at the level's start point and drives Player.NavigatePlayer during gameplay. Robo and
/// Dino are the two forms, children of this object.
/// </summary>
public class PlayerController : Player
{
    public GameObject Robo;
    public GameObject Dino;

    [ReadOnly]
    public bool isBusy;
    [ReadOnly]
    public bool isDead;
    // Set on the menu scene's player, where the stomp only knocks the menu figures over.
    public bool IsMainMenu;

    /// <summary>
    /// The References fields are filled in Awake, so they are set before any Start reads them.
    /// </summary>
    void Awake()
    {
        InitializeComponents();
        if (IsMainMenu)
        {
            return;
        }
        References references = SingletonForScripts<References>.Instance;
        references.player = transform;
        references._playerController = this;
        references._playerHealthController = GetComponent<HealthController>();
        references.RoboAnimator = Robo.GetComponent<Animator>();
        references.DragonAnimator = Dino.GetComponent<Animator>();
        references._RoboAttackController = Robo.GetComponent<RoboAttackController>();
        references._playerAttackController = Robo.GetComponent<PlayerAttackController>();
        references._DinoAttackController = Dino.GetComponent<DinoAttackController>();
        // Placed before any Start, so the level's enemies spawn around the start point.
        FindObjectOfType<PlayerAndLevelsPositionListener>().SetStart();
    }

    void Update()
    {
        if (SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.GAMEPLAY && !isBusy && !isDead)
        {
            NavigatePlayer();
        }
    }

    // Switches between the robot and the dragon and shows that form's HUD controls.
    public void ShowShift()
    {
        bool toDino = Robo.activeSelf;
        Robo.SetActive(!toDino);
        Dino.SetActive(toDino);
        if (toDino)
        {
            SingletonForScripts<References>.Instance._eventHandlerHUD.ShowDinoControls();
        }
        else
        {
            SingletonForScripts<References>.Instance._eventHandlerHUD.ShowRoboControls();
        }
    }

    // The menu stomp's reaction: the menu figures fall.
    public void EnemyHit()
    {
        foreach (RagdollObjectRefrence figure in FindObjectsOfType<RagdollObjectRefrence>())
        {
            if (figure.isMenu)
            {
                figure.ActivateRagdoll();
            }
        }
    }
}

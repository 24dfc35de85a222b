using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the tutorial step of the level while the tutorial is not finished: the joystick on level
/// 0, the simple attack on level 2. The HUD buttons end the steps.
/// </summary>
public class TutorialManager : MonoBehaviour
{
    public enum TutorialState { NONE, JOYSTICK_TUTORIAL, SIMPLE_ATTACK_TUTORIAL }

    [ReadOnly]
    public TutorialState currentTutorialState;

    public GameObject joystickTutorialPanel;
    public GameObject simpleAttackTutorialPanel;
    public GameObject notInRangePopup;
    public GameObject StompAttackButton;
    // The buttons held off during the simple attack step; the grab that ends it turns them on.
    public GameObject[] tutorialButtons;

    void Start()
    {
        TutorialState state = TutorialState.NONE;
        if (!UserPrefs.isTutorialFinished)
        {
            if (UserPrefs.currentLevel == 0)
            {
                state = TutorialState.JOYSTICK_TUTORIAL;
            }
            else if (UserPrefs.currentLevel == 2)
            {
                state = TutorialState.SIMPLE_ATTACK_TUTORIAL;
                EnableAllButtons(false);
            }
        }
        ManageTutorials(state);
    }

    // Shows the panel of that step; NONE hides them.
    public void ManageTutorials(TutorialState state)
    {
        currentTutorialState = state;
        joystickTutorialPanel.SetActive(state == TutorialState.JOYSTICK_TUTORIAL);
        simpleAttackTutorialPanel.SetActive(state == TutorialState.SIMPLE_ATTACK_TUTORIAL);
    }

    public void EnablePopupNotInRange()
    {
        notInRangePopup.SetActive(true);
        // A second call restarts the 2 s.
        CancelInvoke("DisablePopupNotInRange");
        Invoke("DisablePopupNotInRange", 2f);
    }

    void DisablePopupNotInRange()
    {
        notInRangePopup.SetActive(false);
    }

    public void EnableAllButtons(bool value)
    {
        foreach (GameObject button in tutorialButtons)
        {
            button.GetComponent<Button>().enabled = value;
        }
    }
}

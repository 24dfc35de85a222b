using UnityEngine;

/// <summary>
/// Plays the player's reactions on its animator.
/// </summary>
public class PlayerAnimation
{
    Animator animator;

    public PlayerAnimation(Animator animator)
    {
        this.animator = animator;
    }

    public void GetHitAnimation()
    {
        Animator target = animator;
        // The player root may have no Animator of its own; the active form's one then reacts.
        if (target == null)
        {
            if (SingletonForScripts<References>.Instance.RoboAnimator.gameObject.activeInHierarchy)
            {
                target = SingletonForScripts<References>.Instance.RoboAnimator;
            }
            else
            {
                target = SingletonForScripts<References>.Instance.DragonAnimator;
            }
        }
        target.SetTrigger("hit");
    }
}

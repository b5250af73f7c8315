using UnityEngine;

/// <summary>
/// Stands between the hero's logic and his Animator (on the hero or his model): a swing sets the
/// attack animation's index and fires the Swing trigger, and the states play their animation
/// states by name.
/// </summary>
public class PlayerAnimatorInterface : MonoBehaviour
{
    public Animator animator;

    private void Awake ()
    {
        if (animator == null)
            animator = GetComponentInChildren<Animator> ();
    }

    public void Swung (int index)
    {
        animator.SetInteger ("AttackIndex", index);
        animator.SetTrigger ("Swing");
    }

    public void Play (string animation)
    {
        animator.Play (animation);
    }
}

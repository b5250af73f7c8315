using UnityEngine;

/// <summary>
/// A hit that leaves the hero alive staggers him briefly: he can't attack, and his combo drops to
/// what the combo retention keeps. A new hit starts the stagger over.
/// </summary>
public class PlayerStaggeringState : PlayerState
{
    private float duration = 0.3f;
    private float endTime;

    public PlayerStaggeringState (PlayerController controller) : base (controller)
    {
    }

    public override void Enter ()
    {
        endTime = Time.fixedTime + duration;
        controller.animatorInterface.Play ("Stagger");
        controller.playerSounds.Stagger ();
        controller.playerParticles.Stagger (controller.MidPosition);
        GameController.gameController.ResetComboCount ();
    }

    public override void FixedUpdate ()
    {
        IdleAfter (endTime);
    }
}

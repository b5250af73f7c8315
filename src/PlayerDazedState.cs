using UnityEngine;

/// <summary>
/// After a miss the hero is dazed for DazedDuration: he can't attack, is open to hits from both
/// sides, and his combo drops to what the combo retention keeps.
/// </summary>
public class PlayerDazedState : PlayerState
{
    private float endTime;

    public PlayerDazedState (PlayerController controller) : base (controller)
    {
    }

    public override void Enter ()
    {
        endTime = Time.fixedTime + controller.DazedDuration;
        controller.animatorInterface.Play ("Dazed");
        controller.playerSounds.Daze ();
        GameController.gameController.ResetComboCount ();
        TutorialController.Instance.TriggerHeroTutorials (TutorialTriggerType.playerMiss);
    }

    public override void FixedUpdate ()
    {
        IdleAfter (endTime);
    }
}

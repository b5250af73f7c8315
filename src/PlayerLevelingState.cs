using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The hero's level-up: the board is wiped (every obstacle but balls is annihilated by the hero),
/// he is untouchable and holds the enemies off for the animation, then play resumes from idle.
/// </summary>
public class PlayerLevelingState : PlayerState
{
    private float duration = 1.5f;
    private float endTime;

    public PlayerLevelingState (PlayerController controller) : base (controller)
    {
    }

    public override bool VulnerableFromDirection (int direction)
    {
        return false;
    }

    public override bool BlockEnemyActionFromDirection (int direction)
    {
        return true;
    }

    public override void Enter ()
    {
        endTime = Time.fixedTime + duration;
        controller.animatorInterface.Play ("LevelUp");
        controller.playerSounds.LevelWindUp ();

        // Annihilating removes obstacles, so the live collection is copied first.
        List<ActorController> obstacles = new List<ActorController> (GameController.obstacleMovementController.Obstacles);

        foreach (ActorController obstacle in obstacles) {
            if (!(obstacle is BallController))
                obstacle.Annihilate (controller);
        }
    }

    public override void FixedUpdate ()
    {
        if (Time.fixedTime < endTime)
            return;

        controller.playerSounds.LevelWindDown ();
        controller.State = controller.idlingState;
    }
}

using UnityEngine;

/// <summary>
/// The hero lunges at the nearest active obstacle in the direction he faces, at TargetingSpeed and
/// for at most TargetingLength. Once it is in attack range he resolves the attack (then winds down
/// in the attacking state, unless the attack sent him elsewhere); if the lunge ends first it is a
/// miss (then he idles, unless the miss dazed him). He guards the side he lunges to.
/// </summary>
public class PlayerTargetingState : PlayerState
{
    private float distanceMoved;

    public PlayerTargetingState (PlayerController controller) : base (controller)
    {
    }

    public override bool VulnerableFromDirection (int direction)
    {
        return direction != controller.Direction;
    }

    public override bool BlockEnemyActionFromDirection (int direction)
    {
        return direction == controller.Direction;
    }

    public override void Enter ()
    {
        distanceMoved = 0;
        controller.animatorInterface.Play ("Target");
    }

    public override void FixedUpdate ()
    {
        // Once the battle is over a lunge breaks off: it neither hits nor counts as a miss.
        if (!GameController.gameController.GameOn) {
            controller.State = controller.idlingState;
            return;
        }

        // Like the enemies and projectiles, the lunge holds still while a tutorial step blocks actions.
        if (TutorialController.blockActions)
            return;

        ActorController target = GameController.obstacleMovementController.NearestActiveObstacleInDirection (controller.Direction);

        if (!controller.InAttackRange (target)) {
            float step = Mathf.Min (controller.TargetingSpeed * controller.TimeScale * Time.deltaTime, controller.TargetingLength - distanceMoved);

            if (step <= 0) {
                controller.ResolveMiss ();

                if (controller.State == this)
                    controller.State = controller.idlingState;
                return;
            }

            controller.CachedPosition += Vector3.right * controller.Direction * step;
            distanceMoved += step;
            controller.ClampBackToObstacle (target);
            controller.ClampBackToDistanceGoal ();

            if (!controller.InAttackRange (target))
                return;
        }

        controller.ResolveAttack (target);

        if (controller.State == this)
            controller.State = controller.attackingState;
    }
}

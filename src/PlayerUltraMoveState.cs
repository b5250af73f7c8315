using UnityEngine;

/// <summary>
/// A super critical: after a wind-up the hero strikes every enemy on both sides at once
/// (GameController.DamageEnemies) with a super critical hit, bosses with a critical one, then
/// winds down back to idle. He is untouchable and holds the enemies off throughout.
/// </summary>
public class PlayerUltraMoveState : PlayerState
{
    private float windUpDuration = 0.5f;
    private float windDownDuration = 0.5f;
    private float strikeTime;
    private bool struck;

    public PlayerUltraMoveState (PlayerController controller) : base (controller)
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
        strikeTime = Time.fixedTime + windUpDuration;
        struck = false;
        controller.animatorInterface.Play ("Ultra");
        controller.playerSounds.UltraWindUp ();
        ParticleController.PlayParticle (User.Instance.CurrentHeroProgress.UltraIntroParticleString, controller.CachedPosition);
    }

    public override void FixedUpdate ()
    {
        if (struck) {
            IdleAfter (strikeTime + windDownDuration);
            return;
        }

        if (Time.fixedTime < strikeTime)
            return;

        struck = true;
        GameController.gameController.DamageEnemies (controller.DamageSuperCritical (), CombatUtility.PlayerCriticalDamage ());
        ParticleController.PlayParticle (User.Instance.CurrentHeroProgress.UltraParticleString, controller.CachedPosition);
        controller.playerSounds.UltraWindDown ();
    }
}

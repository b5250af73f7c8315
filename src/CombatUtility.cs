using UnityEngine;

/// <summary>
/// The hero's hits and the damage numbers shown over actors. A hit is critical with chance
/// CritFraction and then strikes with Strength * CritStrengthMultiplier; a critical is super
/// critical with the same chance again (CritFraction squared in all: 0.1 gives one hit in a
/// hundred), striking with the multiplier applied twice, unless the tutorial blocks super
/// criticals.
/// </summary>
public static class CombatUtility
{
    public static Damage PlayerRandomDamage ()
    {
        PlayerValueArray values = GameController.playerController.playerValueArray;

        if (Random.value < values.CritFraction) {
            if (!TutorialController.blockSuperCritical && Random.value < values.CritFraction)
                return PlayerSuperCriticalDamage ();

            return PlayerCriticalDamage ();
        }

        return PlayerDamage (1, DamageType.normal);
    }

    public static Damage PlayerCriticalDamage ()
    {
        return PlayerDamage (GameController.playerController.playerValueArray.CritStrengthMultiplier, DamageType.critical);
    }

    public static Damage PlayerSuperCriticalDamage ()
    {
        float multiplier = GameController.playerController.playerValueArray.CritStrengthMultiplier;
        return PlayerDamage (multiplier * multiplier, DamageType.superCritical);
    }

    private static Damage PlayerDamage (float strengthMultiplier, DamageType damageType)
    {
        PlayerController player = GameController.playerController;
        return new Damage (player.Strength * strengthMultiplier, damageType, player.StaggerForce, player.AttemptAttackAccuracy, false);
    }

    /// <summary>
    /// Floats the hit's strength, rounded, over the actor's head; criticals use their own text.
    /// </summary>
    public static void DisplayDamageText (ActorController actorController, Damage damage)
    {
        string prefabName = damage.Critical ? "CriticalDamageText" : "DamageText";
        Utility.CreateFloatingText (actorController.CachedPosition + Vector3.up * actorController.Height, Mathf.RoundToInt (damage.strength).ToString (), prefabName);
    }
}

/// <summary>
/// Fixed player rules. Level ids, the hero name and tutorial chain names name entries of MetaData:
/// a feature unlocks once its level is completed, and a HUD part stays hidden until its tutorial
/// chain is done (null shows it from the start).
/// </summary>
public static class PlayerConstants
{
    public static string defaultHero = "Rook";

    public static int subEvolutionCount = 3;

    public static float callOutTextY = 3f;

    /// <summary>
    /// The farthest the player may reach while a tutorial limits the range.
    /// </summary>
    public static float tutorialMaxRange = 4f;

    public static string pauseUnlockLevel = "1";

    public static string levelInfoCloseUnlockLevel = "1";

    public static string heroSelectUnlockLevel = "2";

    public static string autoPlayUnlockLevel = "3";

    public static string mysteryShopUnlockLevel = "2";

    public static string dailyMysteryUnlockLevel = "2";

    public static string worldMapUnlockLevel = "1";

    public static string showComboMeterAfterTutorialChain = "intro";

    public static string showPlayerHealthAfterTutorialChain = "intro";

    public static string showRangeMeterAfterTutorialChain = "intro";

    public static string showGoalMeterAfterTutorialChain = "intro";

    public static string showTopRightHudAfterTutorialChain = "intro";

    public static string showTopLeftHudAfterTutorialChain = "intro";
}

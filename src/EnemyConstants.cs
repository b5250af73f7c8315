/// <summary>
/// Enemy values from MetaData.
/// </summary>
public class EnemyConstants
{
    /// <summary>
    /// How far ahead of the player enemies appear; the player is held back this far from the
    /// level's distance goal.
    /// </summary>
    public float spawnDistance;

    public static EnemyConstants Instance
    {
        get
        {
            return Constants.Instance.enemyConstants;
        }
    }
}

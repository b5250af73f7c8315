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

    /// <summary>
    /// How far from the player an actor left behind is despawned; beyond spawnDistance, so a
    /// freshly spawned enemy stays while the player steps back.
    /// </summary>
    public float despawnDistance;

    public static EnemyConstants Instance
    {
        get
        {
            return Constants.Instance.enemyConstants;
        }
    }
}

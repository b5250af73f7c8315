/// <summary>
/// Position and prefab of one map background piece for a region.
/// </summary>
public class MapBackgroundDefinition
{
    public float xPosition;

    public float yPosition;

    public string prefabName;

    public string regionNumber;
}

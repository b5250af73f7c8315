/// <summary>
/// Map values from MetaData, in world units: the world map's size, how far a touch may move and
/// still count as a click, and the spacing of the dots joining level nodes.
/// </summary>
public class MapConstants
{
    public float worldMapWidth;

    public float worldMapHeight;

    public float maxClickTouchMovedDistance;

    public float minimumConnectionDistanceToNode;

    public float distanceBetweenConnections;

    public static MapConstants Instance
    {
        get
        {
            return Constants.Instance.mapConstants;
        }
    }
}

/// <summary>
/// The game camera's view in world units.
/// </summary>
public static class CameraConstants
{
    public static float baseWidth = 16f;

    public static float offsetY = 2f;

    public static float HalfWidth
    {
        get
        {
            return baseWidth / 2f;
        }
    }
}

/// <summary>
/// Where a tutorial dialog sits: anchored to the top, middle or bottom of the screen and moved
/// by offset, a fraction of the screen height.
/// </summary>
public class DialogPositionDefinition
{
    public VerticalAnchor anchor;
    public float offset;
}

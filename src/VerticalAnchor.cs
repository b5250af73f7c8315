/// <summary>
/// Vertical anchor choices: top, middle or bottom.
/// </summary>
public enum VerticalAnchor
{
	top, middle, bottom
}

/// <summary>
/// Exposes a single float Weight to implementing types.
/// </summary>
public interface Weighted
{
	float Weight { get; }
}

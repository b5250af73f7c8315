/// <summary>
/// Reports load progress as a float and whether loading has finished.
/// </summary>
public interface Loadable
{
	float Progress { get; }
	bool Loaded { get; }
}

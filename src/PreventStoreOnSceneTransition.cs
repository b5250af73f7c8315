/// <summary>
/// Exposes a single boolean flag, PreventStoreOnSceneTransition, to implementing types.
/// </summary>
public interface PreventStoreOnSceneTransition
{
	bool PreventStoreOnSceneTransition { get; }
}

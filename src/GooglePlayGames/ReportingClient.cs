/*
 * Declares an internal callback type that reports progress for an id and takes a bool-result
 * continuation.
 */
namespace GooglePlayGames
{
	internal delegate void ReportProgress(string id, double progress, System.Action<bool> callback);
}

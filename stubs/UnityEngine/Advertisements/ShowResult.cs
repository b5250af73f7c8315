// Stands in for the ad service (Unity Ads): how showing an ad ended.
namespace UnityEngine.Advertisements
{
    /// <summary>
    /// The outcome of an ad.
    /// </summary>
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }
}

// Stands in for the ad service (Unity Ads), which is not rebuilt: every ad is ready and is watched to the end at once.
namespace UnityEngine.Advertisements
{
    /// <summary>
    /// Ads. Show calls the result callback at once with Finished.
    /// </summary>
    public static class Advertisement
    {
        public static bool IsReady(string placementId = null)
        {
            return true;
        }

        public static void Show(string placementId = null, ShowOptions showOptions = null)
        {
            if (showOptions != null && showOptions.resultCallback != null)
            {
                showOptions.resultCallback(ShowResult.Finished);
            }
        }
    }
}

// Stands in for the ad service (Unity Ads): options for showing an ad.
using System;

namespace UnityEngine.Advertisements
{
    /// <summary>
    /// What to call when the ad ends.
    /// </summary>
    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }
}

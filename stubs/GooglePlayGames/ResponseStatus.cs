// Stands in for the Google Play Games plug-in's GooglePlayGames.BasicApi.ResponseStatus, named by the plug-in's interfaces in src/GooglePlayGames.
namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// The status of a Play Games request.
    /// </summary>
    public enum ResponseStatus
    {
        Success = 1,
        SuccessWithStale = 2,
        LicenseCheckFailed = -1,
        InternalError = -2,
        NotAuthorized = -3,
        VersionUpdateRequired = -4,
        Timeout = -5
    }
}

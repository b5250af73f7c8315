namespace GooglePlayGames.BasicApi.Quests {

    /// <summary>
    /// Status codes for Quests Accept Requests.
    /// </summary>
    public enum QuestAcceptStatus {
        /// <summary>
        /// Operation succeeded.
        /// </summary>
        Success = 0,

        /// <summary>
        /// Operation failed because input was bad.
        /// </summary>
        BadInput = 1,

        /// <summary>
        /// Operation failed because of an internal problem,
        /// such as a network error.
        /// </summary>
        InternalError = 2,

        /// <summary>
        /// Operation failed because user is not authorized to access.
        /// </summary>
        NotAuthorized = 3,

        /// <summary>
        /// Operation timed out and failed.
        /// </summary>
        Timeout = 4,

        /// <summary>
        /// Quest no longer available to accept.
        /// </summary>
        QuestNoLongerAvailable = 5,

        /// <summary>
        /// Quest not started.
        /// </summary>
        QuestNotStarted = 6,
    }
}

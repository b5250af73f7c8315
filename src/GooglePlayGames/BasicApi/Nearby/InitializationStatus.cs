namespace GooglePlayGames.BasicApi.Nearby {

    /// <summary>
    /// No explicit values, so Success is 0 and InternalError is 2.
    /// </summary>
    public enum InitializationStatus {
        /// <summary>
        /// Client Nearby Connection was successfully initialized
        /// </summary>
        Success,
        
        /// <summary>
        /// The Nearby Connections API was not updated.
        /// </summary>
        VersionUpdateRequired,

        /// <summary>
        /// There was an internal error initializing the client.
        /// </summary>
        InternalError
    }
}

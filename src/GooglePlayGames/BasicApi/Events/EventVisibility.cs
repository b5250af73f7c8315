namespace GooglePlayGames.BasicApi.Events {

    /// <summary>
    /// Used to determine the visibility of event.
    /// </summary>
    public enum EventVisibility {
        /// <summary>
        /// Event is hidden from UI.
        /// </summary>
        Hidden = 1,

        /// <summary>
        /// Event is revealed and visible on UI.
        /// </summary>
        Revealed = 2,
    }
}

namespace GooglePlayGames.BasicApi.Quests {

    /// <summary>
    /// Used to represents the status of a milestone.
    /// </summary>
    public enum MilestoneState {
        /// <summary>
        /// Milestone has not yet been started.
        /// </summary>
        NotStarted = 1,

        /// <summary>
        /// Milestone has not been completed.
        /// </summary>
        NotCompleted = 2,

        /// <summary>
        /// Milestone completed and available for claiming.
        /// </summary>
        CompletedNotClaimed = 3,

        /// <summary>
        /// Milestone Claimed.
        /// </summary>
        Claimed = 4,
    }
}

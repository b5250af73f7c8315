namespace GooglePlayGames.BasicApi.Multiplayer {

    /// <summary>
    /// A delegate that is used to handle actions related to Turn Based Match.
    /// </summary>
    public delegate void MatchDelegate(TurnBasedMatch match, bool shouldAutoLaunch);
}

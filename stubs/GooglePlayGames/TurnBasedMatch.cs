// Stands in for the Google Play Games plug-in's GooglePlayGames.BasicApi.Multiplayer.TurnBasedMatch, named by MatchDelegate.
namespace GooglePlayGames.BasicApi.Multiplayer
{
    /// <summary>
    /// A turn-based multiplayer match.
    /// </summary>
    public class TurnBasedMatch
    {
        public string MatchId { get; set; }
    }
}

// Stands in for the Google Play Games plug-in's GooglePlayGames.BasicApi.Multiplayer.Invitation, named by InvitationReceivedDelegate.
namespace GooglePlayGames.BasicApi.Multiplayer
{
    /// <summary>
    /// An invitation to a multiplayer match.
    /// </summary>
    public class Invitation
    {
        public string InvitationId { get; set; }
    }
}

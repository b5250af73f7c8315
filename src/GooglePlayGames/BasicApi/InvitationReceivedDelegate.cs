using GooglePlayGames.BasicApi.Multiplayer;

namespace GooglePlayGames.BasicApi {

    /// <summary>
    /// A delegate used to handles invitation received notification.
    /// </summary>
    public delegate void InvitationReceivedDelegate(Invitation invitation,
            bool shouldAutoAccept);
}

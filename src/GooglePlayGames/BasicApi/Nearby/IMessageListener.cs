namespace GooglePlayGames.BasicApi.Nearby {

    /// <summary>
    /// Receives payloads from Advertiser or Discoverer endpoints and remote disconnect notices. A
    /// remote disconnect ends only that endpoint's link; others stay connected.
    /// </summary>
    public interface IMessageListener {
        /// <summary>
        /// Callback for incoming payloads from Advertiser or Discoverer.
        /// Use <code>SendMessage</code> or <code>SendMessageReliable</code>
        /// to send messages.
        /// </summary>
        /// <param name="remoteEndpointId">Origin Id.</param>
        /// <param name="data">Raw data sent in payload.</param>
        /// <param name="isReliableMessage">If set to <c>true</c> is reliable message.</param>
        void OnMessageReceived(string remoteEndpointId, byte[] data,
            bool isReliableMessage);

        /// <summary>
        /// Callback to let you know an endpoint you have a connection with
        /// has disconnected from you. Does not mean you are disconnected.
        /// You may continue communication with other endpoints connected
        /// </summary>
        /// <param name="remoteEndpointId">Id of lost endpoint</param>
        void OnRemoteEndpointDisconnected(string remoteEndpointId);
    }
}

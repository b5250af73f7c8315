namespace GooglePlayGames.BasicApi.Nearby {

    /// <summary>
    /// Callbacks for connection discovery.
    /// </summary>
    public interface IDiscoveryListener {
        /// <summary>
        /// Callback for found endpoint to let you know an endpoint has been
        /// discovered. You should use <code>ConnectToEndpoint</code> as a
        /// response to this event.
        /// </summary>
        /// <param name="discoveredEndpoint">information relevant to
        /// discovered endpoint</param>
        void OnEndpointFound(EndpointDetails discoveredEndpoint);

        /// <summary>
        /// Callback for lost endpointId to let you know an endpoint has lost
        /// connectivity.
        /// </summary>
        /// <param name="lostEndpointId"> Id of lost endpoint</param>
        void OnEndpointLost(string lostEndpointId);
    }
}

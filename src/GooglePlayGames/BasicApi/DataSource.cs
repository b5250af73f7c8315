namespace GooglePlayGames.BasicApi {

    /// <summary>
    /// Represents the data sources of an SDK data request.
    /// </summary>    
    public enum DataSource {
        /// <summary>
        /// Read cache and refresh only if new data is available.
        /// </summary>    
        ReadCacheOrNetwork,

        /// <summary>
        /// Force a read from the network.
        /// </summary>    
        ReadNetworkOnly
    }
}

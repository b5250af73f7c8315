// Stands in for the Google Play Games plug-in's GooglePlayGames.BasicApi.Nearby.EndpointDetails, named by IDiscoveryListener.
namespace GooglePlayGames.BasicApi.Nearby
{
    /// <summary>
    /// A device found by Nearby Connections discovery.
    /// </summary>
    public struct EndpointDetails
    {
        public EndpointDetails(string endpointId, string name, string serviceId)
        {
            EndpointId = endpointId;
            Name = name;
            ServiceId = serviceId;
        }

        public string EndpointId { get; }

        public string Name { get; }

        public string ServiceId { get; }
    }
}

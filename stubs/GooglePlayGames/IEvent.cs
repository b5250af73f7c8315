// Stands in for the Google Play Games plug-in's GooglePlayGames.BasicApi.Events.IEvent, named by IEventsClient.
namespace GooglePlayGames.BasicApi.Events
{
    /// <summary>
    /// A Play Games event: a counter the game increments.
    /// </summary>
    public interface IEvent
    {
        string Id { get; }

        string Name { get; }

        string Description { get; }

        ulong CurrentCount { get; }
    }
}

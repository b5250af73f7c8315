using System;
using System.Collections.Generic;

namespace GooglePlayGames.BasicApi.Events {

    /// <summary>
    /// API for accessing events. See
    /// <a href='http://developer.android.com/games/services/events.html'>
    /// Events</a> for detailed documentation.
    /// </summary>
    public interface IEventsClient {
        /// <summary>
        /// Fetches all events associated with the player that are currently
        /// visible on the player's games hub UI.
        /// </summary>
        void FetchAllEvents(DataSource source,
            Action<ResponseStatus, List<IEvent>> callback);

        /// <summary>
        /// Fetches the specified event. If the requested event is not
        /// successfully loaded from either the local cache or server, a
        /// default object will be passed to the callback.
        /// </summary>
        void FetchEvent(DataSource source, string eventId, Action<ResponseStatus, IEvent> callback);

        /// <summary>
        /// Increments the specified event by a specified number of steps.
        /// Increment is one way, and cannot be undone.
        /// </summary>
        void IncrementEvent(string eventId, uint stepsToIncrement);
    }
}

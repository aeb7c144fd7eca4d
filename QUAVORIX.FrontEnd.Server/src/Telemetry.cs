/*
 * Forwards request timing reports to any handlers subscribed to TrackRequestEvent; with no
 * subscriber, TrackRequest does nothing.
 */
using System;

namespace QUAVORIX.FrontEnd.Server
{
    public static class Telemetry
    {
        public static event Action<string, DateTimeOffset, TimeSpan, string, bool> TrackRequestEvent;

        public static void TrackRequest(string requestName, DateTimeOffset startTime, TimeSpan duration, string responseCode, bool success)
        {
            if (TrackRequestEvent != null)
            {
                TrackRequestEvent(requestName, startTime, duration, responseCode, success);
            }
        }
    }
}

/*
 * Each factory owns one segment cache that all its builders share, so one builder can find
 * segments started by another.
 */
namespace BeatSaber.Analytics.Gameplay
{
    public class EventsBuilderFactory
    {
        private readonly EventsBuilderSharedCache _eventsBuilderSharedCache = new EventsBuilderSharedCache();

        public EventsBuilder Create()
        {
            return new EventsBuilder(_eventsBuilderSharedCache);
        }
    }
}

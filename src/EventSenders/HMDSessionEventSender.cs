/*
 * Headset-session sender that keeps the builder factory, the headset platform string given at
 * construction, and, through its base, the analytics manager.
 */
using OSCE.Analytics;

namespace BeatSaber.Analytics.Gameplay.EventSenders
{
    public class HMDSessionEventSender : EventSenderBase, IHMDSessionEventSender
    {
        private readonly EventsBuilderFactory _eventsBuilderFactory;
        private readonly string _hmdPlatform;

        public HMDSessionEventSender(AnalyticsManager analyticsManager, EventsBuilderFactory eventsBuilderFactory, string hmdPlatform) : base(analyticsManager)
        {
            _eventsBuilderFactory = eventsBuilderFactory;
            _hmdPlatform = hmdPlatform;
        }
    }
}

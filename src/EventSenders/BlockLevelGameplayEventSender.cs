/*
 * Block-level gameplay sender that keeps a builder factory and, through its base, the analytics
 * manager. It declares no send methods.
 */
using OSCE.Analytics;

namespace BeatSaber.Analytics.Gameplay.EventSenders
{
    public class BlockLevelGameplayEventSender : EventSenderBase, IBlockLevelGameplayEventSender
    {
        private readonly EventsBuilderFactory _eventsBuilderFactory;

        public BlockLevelGameplayEventSender(AnalyticsManager analyticsManager, EventsBuilderFactory eventsBuilderFactory) : base(analyticsManager)
        {
            _eventsBuilderFactory = eventsBuilderFactory;
        }
    }
}

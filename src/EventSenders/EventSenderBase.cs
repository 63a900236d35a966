using OSCE.Analytics;

namespace BeatSaber.Analytics.Gameplay.EventSenders
{
    public abstract class EventSenderBase
    {
        private readonly AnalyticsManager _analyticsManager;

        protected EventSenderBase(AnalyticsManager analyticsManager)
        {
            _analyticsManager = analyticsManager;
        }

        /// <summary>
        /// Builds the batch and hands every event to the analytics manager, in order.
        /// </summary>
        protected void SendEventsBatch(EventsBuilder events)
        {
            foreach (var evt in events.Build())
            {
                _analyticsManager.SendEvent(evt);
            }
        }

        /// <summary>
        /// The level id names the segment, so the finish and the abort of a level find the segment
        /// that its start opened.
        /// </summary>
        protected static string GetSegmentName(GameAnalyticsBeatmapLevelData levelData)
        {
            return levelData.levelID;
        }
    }
}

/*
 * Does-nothing attempt sender. With the gameplay flag off, starts, finishes and aborts write no
 * events.
 */
namespace BeatSaber.Analytics.Gameplay.EventSenders
{
    public class NoopBeatmapAttemptEventSender : IBeatmapAttemptEventSender
    {
        public void SendStartedLevel(GameAnalyticsBeatmapLevelData levelData)
        {
        }

        public void SendFinishedLevel(GameAnalyticsBeatmapAttemptEventData eventData)
        {
        }

        public void SendAbortedLevel(GameAnalyticsBeatmapLevelData levelData)
        {
        }
    }
}

/*
 * The three calls of one level attempt. A start opens a segment, and a later finish or abort with
 * the same level id closes it.
 */
namespace BeatSaber.Analytics.Gameplay.EventSenders
{
    public interface IBeatmapAttemptEventSender
    {
        void SendStartedLevel(GameAnalyticsBeatmapLevelData levelData);
        void SendFinishedLevel(GameAnalyticsBeatmapAttemptEventData eventData);
        void SendAbortedLevel(GameAnalyticsBeatmapLevelData levelData);
    }
}

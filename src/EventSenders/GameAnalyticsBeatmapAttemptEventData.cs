/*
 * Carries the results of one beatmap attempt to BeatmapAttempt.SendFinishedLevel. That method
 * turns the fields into metrics and uses the quit flag to choose between the end and abort events.
 */
namespace BeatSaber.Analytics.Gameplay.EventSenders
{
    public class GameAnalyticsBeatmapAttemptEventData
    {
        public readonly uint duration;
        public readonly bool isClear;
        public readonly long score;
        public readonly long modifiedScore;
        public readonly int maxCombo;
        public readonly int rank;
        public readonly bool isFullCombo;
        public readonly int goodCuts;
        public readonly int badCuts;
        public readonly int misses;
        public readonly int bombsHit;
        public readonly bool isEndStateRestart;
        public readonly bool isEndStateQuit;
        /// <summary>
        /// These three fields are not set by the constructor, unlike the readonly results, and stay
        /// false, 0 and null unless a caller assigns them afterwards. A null matchID means no match
        /// id is recorded.
        /// </summary>
        public bool isMissionComplete;
        public uint missionCompletionMask;
        public string matchID;
        public readonly GameAnalyticsBeatmapLevelData levelData;

        /// <summary>
        /// score and modifiedScore arrive as int and are widened into the long fields.
        /// </summary>
        public GameAnalyticsBeatmapAttemptEventData(
            GameAnalyticsBeatmapLevelData levelData,
            bool isEndStateQuit,
            bool isEndStateRestart,
            bool isClear,
            int rank,
            int modifiedScore,
            int score,
            bool isFullCombo,
            int maxCombo,
            uint duration,
            int goodCuts,
            int badCuts,
            int misses,
            int bombsHit
        )
        {
            this.maxCombo = maxCombo;
            this.rank = rank;
            this.isFullCombo = isFullCombo;
            this.goodCuts = goodCuts;
            this.badCuts = badCuts;
            this.misses = misses;
            this.bombsHit = bombsHit;
            this.isEndStateRestart = isEndStateRestart;
            this.isEndStateQuit = isEndStateQuit;
            this.duration = duration;
            this.isClear = isClear;
            this.score = score;
            this.modifiedScore = modifiedScore;
            this.levelData = levelData;
        }
    }
}

/*
 * Describes the level being played. It is passed to the start and abort calls and serialized whole
 * as the change_setting payload.
 */
namespace BeatSaber.Analytics.Gameplay.EventSenders
{
    /// <summary>
    /// The level being played; missionID is null outside campaign levels.
    /// </summary>
    public class GameAnalyticsBeatmapLevelData
    {
        public readonly string gameMode;
        /// <summary>
        /// levelID is also the segment name, so a finish or abort carrying a different id finds no
        /// open segment and writes nothing.
        /// </summary>
        public readonly string levelID;
        public readonly string difficulty;
        public readonly string missionID;

        public GameAnalyticsBeatmapLevelData(
            string gameMode,
            string levelID,
            string difficulty,
            string missionID
        )
        {
            this.gameMode = gameMode;
            this.levelID = levelID;
            this.difficulty = difficulty;
            this.missionID = missionID;
        }
    }
}

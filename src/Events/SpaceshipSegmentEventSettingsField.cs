/*
 * Segment settings; one instance is shared by a segment's cached state and all of its segment
 * events.
 */
using Newtonsoft.Json;

namespace BeatSaber.Analytics.Gameplay.Events
{
    public class SpaceshipSegmentEventSettingsField
    {
        public string difficulty;
        public string game_mode;
        public string match_id;
        public string[] cosmetics;
    }
}

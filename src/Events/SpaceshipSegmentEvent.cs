/*
 * Segment lifecycle event that EventsBuilder fills for a start, end or end_abort. It holds the
 * segment's name, type string, shared settings instance and duration in seconds, which is 0 on
 * start, and ApplyBasicFields adds the build version.
 */
using OSCE.Analytics;

namespace BeatSaber.Analytics.Gameplay.Events
{
    public class SpaceshipSegmentEvent : SpaceshipUserEventBase
    {
        public string build_version;
        public string seg_name;
        public string seg_type;
        public uint duration_s;
        public string event_type;
        public SpaceshipSegmentEventSettingsField settings;

        public SpaceshipSegmentEvent()
        {
            logger = "OCSpaceshipFirstPartySegmentEventsFunctionalLogger";
        }

        public override void ApplyBasicFields(AnalyticsManager manager)
        {
            base.ApplyBasicFields(manager);
            build_version = SpaceshipGlobalFields.buildVersion;
        }
    }
}

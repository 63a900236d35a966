/*
 * Custom event carrying a free-form string payload and an event type string. ApplyBasicFields adds
 * the build version after the base class fills the session and user fields.
 */
using OSCE.Analytics;

namespace BeatSaber.Analytics.Gameplay.Events
{
    public class SpaceshipCustomEvent : SpaceshipUserEventBase
    {
        public string build_version;
        public string payload;
        public string event_type;

        public SpaceshipCustomEvent()
        {
            logger = "OCSpaceshipFirstPartyCustomEventsFunctionalLogger";
        }

        public override void ApplyBasicFields(AnalyticsManager manager)
        {
            base.ApplyBasicFields(manager);
            build_version = SpaceshipGlobalFields.buildVersion;
        }
    }
}

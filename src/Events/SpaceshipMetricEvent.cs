/*
 * Metric event with a name, a type string and a float value, filled by EventsBuilder.WithMetric.
 * ApplyBasicFields adds the build version after the base fields.
 */
using OSCE.Analytics;

namespace BeatSaber.Analytics.Gameplay.Events
{
    public class SpaceshipMetricEvent : SpaceshipUserEventBase
    {
        public string build_version;
        public string metric_name;
        public string metric_type;
        public float value;

        public SpaceshipMetricEvent()
        {
            logger = "OCSpaceshipFirstPartyMetricEventsFunctionalLogger";
        }

        public override void ApplyBasicFields(AnalyticsManager manager)
        {
            base.ApplyBasicFields(manager);
            build_version = SpaceshipGlobalFields.buildVersion;
        }
    }
}

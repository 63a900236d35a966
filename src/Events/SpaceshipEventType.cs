/*
 * Closed set of event type strings. The private constructor means only these static instances
 * exist, and EventsBuilder writes their Value into each event's event_type field.
 */
namespace BeatSaber.Analytics.Gameplay.Events
{
    /// <summary>
    /// Without an Equals override, instances compare by reference. EventsBuilder instead compares
    /// event_type strings against End.Value and EndAbort.Value to detect end events.
    /// </summary>
    public sealed class SpaceshipEventType
    {
        [DoesNotRequireDomainReloadInit]
        public static readonly SpaceshipEventType Start = new SpaceshipEventType("start");
        [DoesNotRequireDomainReloadInit]
        public static readonly SpaceshipEventType End = new SpaceshipEventType("end");
        /// <summary>
        /// Written by AbortSegment. Like End, it counts as an end event, and one builder accepts
        /// only one end event of either kind.
        /// </summary>
        [DoesNotRequireDomainReloadInit]
        public static readonly SpaceshipEventType EndAbort = new SpaceshipEventType("end_abort");
        [DoesNotRequireDomainReloadInit]
        public static readonly SpaceshipEventType Pause = new SpaceshipEventType("pause");
        [DoesNotRequireDomainReloadInit]
        public static readonly SpaceshipEventType Resume = new SpaceshipEventType("resume");
        /// <summary>
        /// BeatmapAttempt tags the JSON payload sent at level start with this type.
        /// </summary>
        [DoesNotRequireDomainReloadInit]
        public static readonly SpaceshipEventType ChangeSetting = new SpaceshipEventType("change_setting");
        [DoesNotRequireDomainReloadInit]
        public static readonly SpaceshipEventType Heartbeat = new SpaceshipEventType("heartbeat");
        [DoesNotRequireDomainReloadInit]
        public static readonly SpaceshipEventType Update = new SpaceshipEventType("update");
        [DoesNotRequireDomainReloadInit]
        public static readonly SpaceshipEventType ColorsOverride = new SpaceshipEventType("colors_override");
        [DoesNotRequireDomainReloadInit]
        public static readonly SpaceshipEventType EnvironmentOverride = new SpaceshipEventType("environment_override");
        [DoesNotRequireDomainReloadInit]
        public static readonly SpaceshipEventType AttemptMetadata = new SpaceshipEventType("attempt_metadata");
        public string Value { get; }

        private SpaceshipEventType(string value)
        {
            Value = value;
        }

        public override string ToString() => Value;
    }
}

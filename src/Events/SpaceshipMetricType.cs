/*
 * Closed set of metric type strings. The private constructor allows only these static instances,
 * and WithMetric copies an instance's Value into the event's metric_type field.
 */
namespace BeatSaber.Analytics.Gameplay.Events
{
    /// <summary>
    /// Instances compare by reference because Equals is not overridden. Events carry only the
    /// string, so changing a Value changes what is logged for every metric of that type.
    /// </summary>
    public sealed class SpaceshipMetricType
    {
        [DoesNotRequireDomainReloadInit]
        public static readonly SpaceshipMetricType Action = new SpaceshipMetricType("action");
        [DoesNotRequireDomainReloadInit]
        public static readonly SpaceshipMetricType Click = new SpaceshipMetricType("click");
        [DoesNotRequireDomainReloadInit]
        public static readonly SpaceshipMetricType Damage = new SpaceshipMetricType("damage");
        [DoesNotRequireDomainReloadInit]
        public static readonly SpaceshipMetricType Death = new SpaceshipMetricType("death");
        [DoesNotRequireDomainReloadInit]
        public static readonly SpaceshipMetricType Discovery = new SpaceshipMetricType("discovery");
        [DoesNotRequireDomainReloadInit]
        public static readonly SpaceshipMetricType Distance = new SpaceshipMetricType("distance");
        [DoesNotRequireDomainReloadInit]
        public static readonly SpaceshipMetricType Friction = new SpaceshipMetricType("friction");
        /// <summary>
        /// BeatmapAttempt sends every per-attempt result under this type, including clear or fail,
        /// the scores, combo, cut counts and end-state flags.
        /// </summary>
        [DoesNotRequireDomainReloadInit]
        public static readonly SpaceshipMetricType Outcome = new SpaceshipMetricType("outcome");
        /// <summary>
        /// BeatmapAttempt uses this type only for the campaign_completion metric of a completed
        /// mission.
        /// </summary>
        [DoesNotRequireDomainReloadInit]
        public static readonly SpaceshipMetricType Progression = new SpaceshipMetricType("progression");
        [DoesNotRequireDomainReloadInit]
        public static readonly SpaceshipMetricType Rate = new SpaceshipMetricType("rate");
        [DoesNotRequireDomainReloadInit]
        public static readonly SpaceshipMetricType Purchase = new SpaceshipMetricType("purchase");
        [DoesNotRequireDomainReloadInit]
        public static readonly SpaceshipMetricType RewardCurrency = new SpaceshipMetricType("reward_currency");
        [DoesNotRequireDomainReloadInit]
        public static readonly SpaceshipMetricType RewardItems = new SpaceshipMetricType("reward_items");
        [DoesNotRequireDomainReloadInit]
        public static readonly SpaceshipMetricType RewardPoints = new SpaceshipMetricType("reward_points");
        [DoesNotRequireDomainReloadInit]
        public static readonly SpaceshipMetricType RewardStatus = new SpaceshipMetricType("reward_status");
        [DoesNotRequireDomainReloadInit]
        public static readonly SpaceshipMetricType Social = new SpaceshipMetricType("social");
        [DoesNotRequireDomainReloadInit]
        public static readonly SpaceshipMetricType Preq = new SpaceshipMetricType("preq");
        [DoesNotRequireDomainReloadInit]
        public static readonly SpaceshipMetricType Other = new SpaceshipMetricType("other");
        /// <summary>
        /// Read when events are built. ToString returns the same string, so interpolating an
        /// instance into text shows its logged value.
        /// </summary>
        public string Value { get; }

        private SpaceshipMetricType(string value)
        {
            Value = value;
        }

        public override string ToString() => Value;
    }
}

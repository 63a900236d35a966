/*
 * Closed set of segment type strings. Only these static instances exist, and EventsBuilder writes
 * an instance's Value as seg_type.
 */
namespace BeatSaber.Analytics.Gameplay.Events
{
    public sealed class SpaceshipSegmentType
    {
        [DoesNotRequireDomainReloadInit]
        public static readonly SpaceshipSegmentType Loading = new SpaceshipSegmentType("loading");
        [DoesNotRequireDomainReloadInit]
        public static readonly SpaceshipSegmentType Lobby = new SpaceshipSegmentType("lobby");
        /// <summary>
        /// BeatmapAttempt starts every level segment with this type. The cache keeps it so that
        /// later end events reuse it.
        /// </summary>
        [DoesNotRequireDomainReloadInit]
        public static readonly SpaceshipSegmentType Main = new SpaceshipSegmentType("main");
        [DoesNotRequireDomainReloadInit]
        public static readonly SpaceshipSegmentType Menu = new SpaceshipSegmentType("menu");
        [DoesNotRequireDomainReloadInit]
        public static readonly SpaceshipSegmentType Store = new SpaceshipSegmentType("store");
        [DoesNotRequireDomainReloadInit]
        public static readonly SpaceshipSegmentType Tutorial = new SpaceshipSegmentType("tutorial");
        [DoesNotRequireDomainReloadInit]
        public static readonly SpaceshipSegmentType Cutscene = new SpaceshipSegmentType("cutscene");
        [DoesNotRequireDomainReloadInit]
        public static readonly SpaceshipSegmentType Other = new SpaceshipSegmentType("other");

        /// <summary>
        /// Kept by reference in the cached segment state, so end events written after ForSegment
        /// take this Value from the cached instance.
        /// </summary>
        public string Value { get; }

        private SpaceshipSegmentType(string value)
        {
            Value = value;
        }

        public override string ToString() => Value;
    }
}

/*
 * Tests the events builder on its own. Every builder comes from one factory per test instance, and
 * builders created later see segment state recorded by earlier ones. The tests pin down when Build
 * and the segment calls throw, and show that a segment stays ongoing until its end is built.
 */
using System;
using BeatSaber.Analytics.Gameplay;
using BeatSaber.Analytics.Gameplay.Events;
using Xunit;

namespace GameplayAnalytics.Tests
{
    public class EventsBuilderTests
    {
        private readonly EventsBuilderFactory _factory = new EventsBuilderFactory();

        [Fact]
        public void Build_WithoutEventsOrSegment_Throws()
        {
            // An empty builder throws, and so does a lone metric, which has no segment to belong
            // to.
            Assert.Throws<InvalidOperationException>(() => _factory.Create().Build());
            Assert.Throws<InvalidOperationException>(() =>
                _factory.Create().WithMetric("score", SpaceshipMetricType.Outcome, 1).Build());
        }

        [Fact]
        public void StartSegment_OnUnfinishedName_Throws()
        {
            _factory.Create().StartSegment("level", SpaceshipSegmentType.Main).Build();

            // Once a start is built the name stays open, so a second StartSegment throws at the
            // call itself, before Build.
            Assert.Throws<InvalidOperationException>(() => _factory.Create().StartSegment("level", SpaceshipSegmentType.Main));
        }

        [Fact]
        public void EndingSegmentTwice_Throws()
        {
            _factory.Create().StartSegment("level", SpaceshipSegmentType.Main).Build();
            var builder = _factory.Create().ForSegment("level").EndSegment();
            // A builder that already holds an end rejects an abort of the same segment.
            Assert.Throws<InvalidOperationException>(() => builder.AbortSegment());

            var second = _factory.Create().ForSegment("level").EndSegment();
            builder.Build();
            // Two builders both end the same open segment. After the first is built, building the
            // second throws.
            Assert.ThrowsAny<Exception>(() => second.Build());
        }

        [Fact]
        public void ForSegment_StartedButNotBuilt_ContinuesAfterStart()
        {
            _factory.Create().StartSegment("level", SpaceshipSegmentType.Main);
            var end = _factory.Create().ForSegment("level").EndSegment().Build();

            // The start is never built, yet the end gets seq_num 2. This shows StartSegment
            // records the segment when called, not at Build.
            Assert.Equal(2, end[0].seq_num);
        }

        [Fact]
        public void HasOngoingSegment_UntilEndIsBuilt()
        {
            var builder = _factory.Create();
            Assert.False(builder.HasOngoingSegment("level"));
            builder.StartSegment("level", SpaceshipSegmentType.Main).Build();

            var end = _factory.Create().ForSegment("level").EndSegment();
            // Creating the end leaves the segment ongoing, and only building it closes the
            // segment. The change is seen through the earlier builder.
            Assert.True(builder.HasOngoingSegment("level"));
            end.Build();
            Assert.False(builder.HasOngoingSegment("level"));
        }
    }
}

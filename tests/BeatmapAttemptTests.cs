/*
 * Drives the beatmap-attempt flow end to end. Each test builds a fresh dispatcher over the local
 * flag service and an analytics manager writing into a StringWriter. It then sends level calls and
 * parses every written line back as JSON. The checks cover the feature-flag gate, the order and
 * sequence numbers of segment events, the metrics a finish emits, and how finish and abort behave
 * with no open segment or after a repeated start.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using BeatSaber.Analytics.Gameplay;
using BeatSaber.Analytics.Gameplay.EventSenders;
using BeatSaber.FeatureFlags;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using OSCE.Analytics;
using Xunit;

namespace GameplayAnalytics.Tests
{
    /// <summary>
    /// Drives the dispatcher as the host does and reads back the JSON lines the analytics manager
    /// stand-in writes.
    /// </summary>
    public class BeatmapAttemptTests
    {
        /// <summary>
        /// xUnit creates a new class instance for each test, so each test reads only its own
        /// output.
        /// </summary>
        private readonly StringWriter _output = new StringWriter();

        /// <summary>
        /// Shared level whose levelID "level1" names the segment every test opens. Its missionID
        /// "m1" appears in the campaign_completion|m1 metric name.
        /// </summary>
        private static readonly GameAnalyticsBeatmapLevelData Level =
            new GameAnalyticsBeatmapLevelData("Standard", "level1", "Expert", "m1");

        /// <summary>
        /// Uses platform user "1001" and app id 620, which the start test reads back as user_rid
        /// 1001 and app_id 620 on each event.
        /// </summary>
        private async Task<IBeatmapAttemptEventSender> StartDispatcher(params Feature[] features)
        {
            var dispatcher = new GameplayEventsDispatcher(new LocalFeatureFlagService(features),
                new AnalyticsManager("1001", _output), 620);
            dispatcher.Initialize();
            await dispatcher.InitializeAsync();
            return dispatcher.beatmapAttempt;
        }

        /// <summary>
        /// WriteLine ends each event with a line break, so splitting on newlines and dropping empty
        /// entries leaves one JObject per event, in send order.
        /// </summary>
        private JObject[] Events()
        {
            return _output.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries).Select(JObject.Parse).ToArray();
        }

        /// <summary>
        /// Only the three flags vary between attempts. The 120 among the fixed values is what the
        /// finish test reads back as duration_s.
        /// </summary>
        private static GameAnalyticsBeatmapAttemptEventData Attempt(bool isEndStateQuit, bool isClear, bool isFullCombo)
        {
            return new GameAnalyticsBeatmapAttemptEventData(Level, isEndStateQuit, false, isClear, 4, 900, 1000,
                isFullCombo, 50, 120, 50, 0, 0, 0);
        }

        /// <summary>
        /// Both dispatchers write to the same _output, so the second assertion counts the whole
        /// buffer. It equals two only because the flag-off start wrote nothing.
        /// </summary>
        [Fact]
        public async Task Initialize_SwapsInRealSendersOnlyWhenFeatureIsOn()
        {
            (await StartDispatcher()).SendStartedLevel(Level);
            Assert.Empty(Events());

            (await StartDispatcher(Feature.GameplayAnalytics)).SendStartedLevel(Level);
            Assert.Equal(2, Events().Length);
        }

        [Fact]
        public async Task StartedLevel_SendsStartSegmentThenLevelAsChangeSetting()
        {
            (await StartDispatcher(Feature.GameplayAnalytics)).SendStartedLevel(Level);

            var events = Events();
            Assert.Equal(2, events.Length);
            // The start event has seq_num 1, and the change_setting event has seq_num 2 with the
            // level serialized to a JSON string as its payload. Both events share one seg_id.
            var start = events[0];
            Assert.Equal("start", (string)start["event_type"]);
            Assert.Equal(1, (int)start["seq_num"]);
            Assert.Equal("level1", (string)start["seg_name"]);
            Assert.Equal("main", (string)start["seg_type"]);
            Assert.Equal("Standard", (string)start["settings"]["game_mode"]);
            Assert.Equal("Expert", (string)start["settings"]["difficulty"]);
            var change = events[1];
            Assert.Equal("change_setting", (string)change["event_type"]);
            Assert.Equal(2, (int)change["seq_num"]);
            Assert.Equal(JsonConvert.SerializeObject(Level), (string)change["payload"]);
            Assert.Equal((string)start["seg_id"], (string)change["seg_id"]);
            // Session id, user id, app id and user type are set on each event when the manager
            // sends it.
            foreach (var e in events)
            {
                Assert.False(string.IsNullOrEmpty((string)e["session_id"]));
                Assert.Equal(1001, (long)e["user_rid"]);
                Assert.Equal(620UL, (ulong)e["app_id"]);
                Assert.Equal("public", (string)e["user_type"]);
            }
            // Both events carry the single session id the manager creates at construction.
            Assert.Equal((string)events[0]["session_id"], (string)events[1]["session_id"]);
        }

        [Fact]
        public async Task FinishedLevel_ClearedCampaignLevel_SendsOutcomeMetricsThenEnd()
        {
            var sender = await StartDispatcher(Feature.GameplayAnalytics);
            sender.SendStartedLevel(Level);
            var attempt = Attempt(false, true, true);
            attempt.isMissionComplete = true;
            attempt.missionCompletionMask = 5;
            attempt.matchID = "match-7";
            sender.SendFinishedLevel(attempt);

            // Skip(2) drops the start and change_setting events, leaving twelve metrics followed
            // by one end event.
            var events = Events().Skip(2).ToArray();
            var metrics = events.Take(events.Length - 1).ToArray();
            Assert.Equal(new[] { "clear", "score", "modified_score", "max_combo", "rank", "good_cuts", "bad_cuts",
                    "misses", "bombs_hit", "full_combo_achieved", "campaign_completion|m1", "mission_completion_objective_mask" },
                metrics.Select(m => (string)m["metric_name"]));
            // Index 10 is campaign_completion|m1, a progression metric, and index 11 carries
            // missionCompletionMask 5 as a float value.
            Assert.Equal("progression", (string)metrics[10]["metric_type"]);
            Assert.Equal(5f, (float)metrics[11]["value"]);
            // Sequence numbers continue after the start's 1 and 2. With 13 events, Range(3, 13)
            // expects 3 through 15.
            Assert.Equal(Enumerable.Range(3, events.Length), events.Select(e => (int)e["seq_num"]));
            var end = events.Last();
            Assert.Equal("end", (string)end["event_type"]);
            Assert.Equal(120, (int)end["duration_s"]);
            // The matchID set on the attempt lands in the end event's settings.
            Assert.Equal("match-7", (string)end["settings"]["match_id"]);
            // All fifteen events, start included, share one seg_id.
            Assert.Single(Events().Select(e => (string)e["seg_id"]).Distinct());
        }

        /// <summary>
        /// A quit end state emits fail and quit instead of clear, and closes with end_abort instead
        /// of end.
        /// </summary>
        [Fact]
        public async Task FinishedLevel_ByQuitting_SendsFailAndQuitThenEndAbort()
        {
            var sender = await StartDispatcher(Feature.GameplayAnalytics);
            sender.SendStartedLevel(Level);
            sender.SendFinishedLevel(Attempt(true, false, false));

            var events = Events();
            var metricNames = events.Select(e => (string)e["metric_name"]).ToArray();
            Assert.Contains("fail", metricNames);
            Assert.Contains("quit", metricNames);
            Assert.DoesNotContain("clear", metricNames);
            Assert.Equal("end_abort", (string)events.Last()["event_type"]);
        }

        [Fact]
        public async Task AbortedLevel_SendsOneEndAbortWithZeroDuration()
        {
            var sender = await StartDispatcher(Feature.GameplayAnalytics);
            sender.SendStartedLevel(Level);
            sender.SendAbortedLevel(Level);

            // The abort adds exactly one event after the start's two: end_abort with seq_num 3. It
            // takes only level data, and its duration_s reads 0.
            var abort = Assert.Single(Events().Skip(2));
            Assert.Equal("end_abort", (string)abort["event_type"]);
            Assert.Equal(0, (int)abort["duration_s"]);
            Assert.Equal(3, (int)abort["seq_num"]);
        }

        [Fact]
        public async Task FinishOrAbortOfLevelNeverStarted_WritesNothing()
        {
            // With no start, no segment named level1 is open, so both the finish and the abort
            // write nothing and raise nothing.
            var sender = await StartDispatcher(Feature.GameplayAnalytics);
            sender.SendFinishedLevel(Attempt(false, true, false));
            sender.SendAbortedLevel(Level);

            Assert.Empty(Events());
        }

        [Fact]
        public async Task StartingLevelAgainBeforeItEnds_StartsNewSegment()
        {
            var sender = await StartDispatcher(Feature.GameplayAnalytics);
            sender.SendStartedLevel(Level);
            sender.SendStartedLevel(Level);
            sender.SendAbortedLevel(Level);

            // The first start gives events 0 and 1. The second start opens a new segment, with
            // seq_num back at 1 and a new seg_id, at events 2 and 3. The abort at event 4 closes
            // that new segment.
            var events = Events();
            Assert.Equal(5, events.Length);
            Assert.Equal("start", (string)events[2]["event_type"]);
            Assert.Equal(1, (int)events[2]["seq_num"]);
            Assert.NotEqual((string)events[0]["seg_id"], (string)events[2]["seg_id"]);
            Assert.Equal((string)events[2]["seg_id"], (string)events[4]["seg_id"]);
        }
    }
}

/*
 * Turns a beatmap level's start, finish and abort into batches of segment, custom and metric
 * events. Each call gets a fresh EventsBuilder, and the factory's shared cache lets a later call
 * find the segment by name: SendStartedLevel must run first, and SendFinishedLevel or
 * SendAbortedLevel then look the segment up with ForSegment. Each public method catches
 * InvalidOperationException and logs it as a warning instead of throwing, and passes its finished
 * batch to the base class's SendEventsBatch.
 */
using BeatSaber.Analytics.Gameplay.Events;
using Newtonsoft.Json;
using OSCE.Analytics;
using UnityEngine;

namespace BeatSaber.Analytics.Gameplay.EventSenders
{
    public class BeatmapAttempt : EventSenderBase, IBeatmapAttemptEventSender
    {
        private readonly EventsBuilderFactory _eventsBuilderFactory;

        public BeatmapAttempt(AnalyticsManager analyticsManager, EventsBuilderFactory eventsBuilderFactory) : base(analyticsManager)
        {
            _eventsBuilderFactory = eventsBuilderFactory;
        }

        private EventsBuilder NewEventsBuilder()
        {
            return _eventsBuilderFactory.Create();
        }

        public void SendStartedLevel(GameAnalyticsBeatmapLevelData levelData)
        {
            var seg_settings = new SpaceshipSegmentEventSettingsField
            {
                game_mode = levelData.gameMode,
                difficulty = levelData.difficulty,
            };

            var seg_name = GetSegmentName(levelData);

            var events = NewEventsBuilder();

            try
            {
                // A name still cached means the last attempt never had its end event built,
                // because building an end event removes the name and makes this return false.
                // Flushing the name lets StartSegment go ahead instead of throwing for an
                // unfinished segment with the same name.
                if (events.TryFlushSegmentData(seg_name))
                {
                    Debug.LogWarning($"[GameplayAnalytics] Starting segment with name {seg_name} while not properly finished," +
                        $"SendFinishedLevel was not called for the segment when the level is completed / aborted");
                }

                // The whole level data becomes the JSON payload of a change_setting custom event.
                // The start event takes sequence number 1 and this custom event takes 2.
                string payload = JsonConvert.SerializeObject(levelData);
                events.StartSegment(seg_name, SpaceshipSegmentType.Main, seg_settings)
                    .WithCustomEvent(payload, SpaceshipEventType.ChangeSetting);

                // Log segment and user event
                SendEventsBatch(events);
            }
            catch (System.InvalidOperationException e)
            {
                Debug.LogWarning($"[GameplayAnalytics] Failed to send event: {e.Message}");
            }
        }

        public void SendFinishedLevel(GameAnalyticsBeatmapAttemptEventData eventData)
        {
            try
            {
                // Throws InvalidOperationException, caught below, when no segment with this name
                // is cached, for example when SendStartedLevel never ran.
                var events = GetBuilderForBeatmapAttempt(eventData);

                // A quit ends as end_abort, while a clear, a fail or a restart ends with a normal
                // end event. That event is added after the outcome metrics, so it takes the
                // highest sequence number.
                if (eventData.isEndStateQuit)
                {
                    events.AbortSegment(eventData.duration);
                }
                else
                {
                    events.EndSegment(eventData.duration);
                }

                // The end event already holds the same settings instance, so it still carries the
                // match id set here. SetMatchId does nothing when the segment has no settings.
                if (eventData.matchID != null)
                {
                    events.SetMatchId(eventData.matchID);
                }

                SendEventsBatch(events);
            }
            catch (System.InvalidOperationException e)
            {
                Debug.LogWarning($"[GameplayAnalytics] Could not send level finish event: {e.Message}");
            }
        }

        public void SendAbortedLevel(GameAnalyticsBeatmapLevelData levelData)
        {
            var segment_name = GetSegmentName(levelData);

            try
            {
                // The duration defaults to 0 here, unlike SendFinishedLevel, which logs the
                // attempt's duration.
                var events = NewEventsBuilder()
                        .ForSegment(segment_name)
                        .AbortSegment();

                SendEventsBatch(events);
            }
            catch (System.InvalidOperationException e)
            {
                Debug.LogWarning($"[GameplayAnalytics] Could not abort segment {segment_name}: {e.Message}");
            }
        }

        /// <summary>
        /// Finds the level's segment and adds outcome metrics as float values. Exactly one of clear
        /// or fail is always sent, while full combo, restart and quit appear as a metric of value 1
        /// only when they are true.
        /// </summary>
        private EventsBuilder GetBuilderForBeatmapAttempt(GameAnalyticsBeatmapAttemptEventData eventData)
        {
            var seg_name = GetSegmentName(eventData.levelData);

            var builder = NewEventsBuilder().ForSegment(seg_name);
            // The level finish browser expects the outcome of a level to be either clear or fail
            if (eventData.isClear)
            {
                builder.WithMetric("clear", SpaceshipMetricType.Outcome, 1);
            }
            else
            {
                builder.WithMetric("fail", SpaceshipMetricType.Outcome, 1);
            }

            builder.WithMetric("score", SpaceshipMetricType.Outcome, eventData.score);
            builder.WithMetric("modified_score", SpaceshipMetricType.Outcome, eventData.modifiedScore);
            builder.WithMetric("max_combo", SpaceshipMetricType.Outcome, eventData.maxCombo);
            builder.WithMetric("rank", SpaceshipMetricType.Outcome, eventData.rank);
            builder.WithMetric("good_cuts", SpaceshipMetricType.Outcome, eventData.goodCuts);
            builder.WithMetric("bad_cuts", SpaceshipMetricType.Outcome, eventData.badCuts);
            builder.WithMetric("misses", SpaceshipMetricType.Outcome, eventData.misses);
            builder.WithMetric("bombs_hit", SpaceshipMetricType.Outcome, eventData.bombsHit);

            if (eventData.isFullCombo)
            {
                builder.WithMetric("full_combo_achieved", SpaceshipMetricType.Outcome, 1);
            }

            // Mission metrics are added only for levels with a mission id. For example, a
            // completed mission "m1" gives a progression metric named campaign_completion|m1, and
            // the objective mask is sent either way.
            if (eventData.levelData.missionID != null)
            {
                if (eventData.isMissionComplete)
                {
                    builder.WithMetric($"campaign_completion|{eventData.levelData.missionID}", SpaceshipMetricType.Progression, 1);
                }

                builder.WithMetric("mission_completion_objective_mask", SpaceshipMetricType.Outcome, eventData.missionCompletionMask);
            }

            // Restart is checked first, so if both end-state flags are set, only the restart
            // metric is sent.
            if (eventData.isEndStateRestart)
            {
                builder.WithMetric("restart", SpaceshipMetricType.Outcome, 1);
            }
            else if (eventData.isEndStateQuit)
            {
                builder.WithMetric("quit", SpaceshipMetricType.Outcome, 1);
            }

            return builder;
        }
    }
}

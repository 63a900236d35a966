using System;
using System.Collections.Generic;
using BeatSaber.Analytics.Gameplay.Events;

namespace BeatSaber.Analytics.Gameplay
{
    /// <summary>
    /// Builds one batch of analytics events for a single segment; segment identity and sequence
    /// numbers persist across builders through the shared cache.
    /// </summary>
    public class EventsBuilder
    {
        private string _segmentId;
        private string _segmentName;
        private SpaceshipSegmentType _segmentType;
        private SpaceshipSegmentEventSettingsField _segmentSettings;
        private EventsBuilderSharedCache _cache;
        /// <summary>
        /// Sequence numbers start at 1 for a fresh segment; ForSegment overwrites this with the
        /// cached value so numbering continues across batches.
        /// </summary>
        private int _currentSeqNum = 1;
        private readonly List<SpaceshipUserEventBase> _events = new List<SpaceshipUserEventBase>();

        internal EventsBuilder(EventsBuilderSharedCache cache)
        {
            _cache = cache;
        }

        /// <summary>
        /// Linear scan, so cost grows with the number of queued events; true if any segment event
        /// is an end or end_abort.
        /// </summary>
        private bool HasEndEvent
        {
            get
            {
                foreach (var evt in _events)
                {
                    if (IsEndEvent(evt))
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Ignored until a segment is started or resolved. The settings object is shared with the
        /// cache, so events already queued in this builder also see the new match id.
        /// </summary>
        public void SetMatchId(string matchId)
        {
            if (_segmentSettings == null || _segmentId == null)
            {
                return;
            }

            _segmentSettings.match_id = matchId;
            _cache.UpdateSettings(_segmentId, _segmentSettings);
        }

        /// <summary>
        /// Set fields used when building events to the specified values.
        /// Should be only called by StartSegment() and ForSegment()
        /// </summary>
        /// <param name="segmentName"></param>
        /// <param name="segmentId"></param>
        /// <param name="currentSegmentType"></param>
        private void SetupSegmentFields(string segmentName, string segmentId,
            SpaceshipSegmentType currentSegmentType, SpaceshipSegmentEventSettingsField currentSegmentSettings)
        {
            _segmentName = segmentName;
            _segmentId = segmentId;
            _segmentType = currentSegmentType;
            _segmentSettings = currentSegmentSettings;
        }

        /// <summary>
        /// Start a new segment.
        /// </summary>
        /// <param name="segmentName">A name identifier for the segment. Common values are "main", "lobby" or something similar</param>
        /// <param name="type">The type of the segment</param>
        /// <param name="settings">Segment settings</param>
        /// <returns></returns>
        public EventsBuilder StartSegment(string segmentName, SpaceshipSegmentType type,
            SpaceshipSegmentEventSettingsField settings = null)
        {
            // The id is generated before the duplicate check, so a throw discards it without
            // touching the cache.
            string segmentId = Guid.NewGuid().ToString();
            // A name whose previous segment was finished by Build may be reused; an unfinished one
            // throws and leaves the cache untouched.
            if(_cache.TryGetSegmentId(segmentName, out string value) && !_cache.IsSegmentFinished(value))
            {
                throw new InvalidOperationException($"Segment with name = {segmentName} is being started while there is unfinished segment" +
                    $"for the same name (id = {value}. This indicates a bug where either the segment " +
                    $"isn't finished or aborted properly, or a new segment start is called too early.");
            }

            // The cache entry is written before any Build call, so a later ForSegment can find
            // this segment even if this builder is never built.
            _cache.AddSegment(segmentId, segmentName, type, settings);
            SetupSegmentFields(segmentName, segmentId, type, settings);

            _events.Add(new SpaceshipSegmentEvent
            {
                seg_id = segmentId,
                seq_num = _currentSeqNum++,
                seg_name = segmentName,
                seg_type = type.Value,
                event_type = SpaceshipEventType.Start.Value,
                settings = settings,
                duration_s = 0
            });
            _cache.UpdateSeqNum(segmentId, _currentSeqNum);

            return this;
        }

        /// <summary>
        /// Build an event for a segment with name segmentName, that's unfinished.
        /// 
        /// Note: the segment with the specified name needs to be started by StartSegment() first, but Build doesn't need to be called for it since
        /// it's a cache.
        /// </summary>
        /// <param name="segmentName"></param>
        /// <exception cref="InvalidOperationException"></exception>
        public EventsBuilder ForSegment(string segmentName)
        {
            if (!_cache.TryGetSegmentId(segmentName, out var segmentId))
            {
                throw new InvalidOperationException($"Segment (name = {segmentName}) not found. Need to call StartSegment first.");
            }

            var segmentState = _cache.GetSegmentState(segmentId);

            if (segmentState == null)
            {
                throw new InvalidOperationException($"Segment (name = {segmentName}, id = {segmentId}) does not have a valid " +
                    $"cached state. Some bug might be causing the segment state to be flushed for active segment.");
            }
        
            SetupSegmentFields(segmentName, segmentId, segmentState.Type, segmentState.Settings);
            // Continues numbering from the last Build, or after the start event for a segment
            // never built.
            _currentSeqNum = segmentState.SeqNum;

            return this;
        }

        /// <summary>
        /// End the segment and log durationInSeconds as the time duration of the segment.
        /// </summary>
        /// <param name="durationInSeconds">Playtime in seconds</param>
        /// <returns></returns>
        public EventsBuilder EndSegment(uint durationInSeconds = 0)
        {
            // Only one end or end_abort may be queued per builder; a second one throws here rather
            // than at Build.
            ThrowIfAlreadyContainsEndEvent();
            _events.Add(new SpaceshipSegmentEvent
            {
                seg_id = _segmentId,
                seq_num = _currentSeqNum++,
                seg_name = _segmentName,
                seg_type = _segmentType?.Value,
                settings = _segmentSettings,
                event_type = SpaceshipEventType.End.Value,
                duration_s = durationInSeconds
            });
            return this;
        }

        /// <summary>
        /// Abort the segment and set the "duration" of the segment to durationInSeconds.
        /// </summary>
        /// <param name="durationInSeconds">Playtime in seconds</param>
        /// <returns></returns>
        public EventsBuilder AbortSegment(uint durationInSeconds = 0)
        {
            ThrowIfAlreadyContainsEndEvent();
            _events.Add(new SpaceshipSegmentEvent
            {
                seg_id = _segmentId,
                seq_num = _currentSeqNum++,
                seg_name = _segmentName,
                settings = _segmentSettings,
                seg_type = _segmentType?.Value,
                event_type = SpaceshipEventType.EndAbort.Value,
                duration_s = durationInSeconds
            });
            return this;
        }

        /// <summary>
        /// True only while the name maps to an id that has not been built with an end event.
        /// </summary>
        public bool HasOngoingSegment(string segmentName)
        {
            return _cache.TryGetSegmentId(segmentName, out var val) && !_cache.IsSegmentFinished(val);
        }

        private void ThrowIfAlreadyContainsEndEvent()
        {
            if (HasEndEvent)
            {
                throw new InvalidOperationException("Cannot build multiple end or end_abort events");
            }
        }

        /// <summary>
        /// Add a metric event.
        /// </summary>
        /// <param name="metricName">Metric name, for example renovate_completion</param>
        /// <param name="spaceshipMetricType"></param>
        /// <param name="value">Metric value</param>
        /// <returns></returns>
        public EventsBuilder WithMetric(string metricName,
            SpaceshipMetricType spaceshipMetricType, float value)
        {
            _events.Add(new SpaceshipMetricEvent
            {
                seg_id = _segmentId,
                seq_num = _currentSeqNum++,
                metric_name = metricName,
                metric_type = spaceshipMetricType.Value,
                value = value
            });
            return this;
        }

        public EventsBuilder WithCustomEvent(string payload, SpaceshipEventType eventType = null)
        {
            _events.Add(new SpaceshipCustomEvent
            {
                event_type=eventType?.Value,
                seg_id = _segmentId,
                seq_num = _currentSeqNum++,
                payload = payload
            });
            return this;
        }

        /// <summary>
        /// Build spaceship events from segment and user event.
        /// </summary>
        /// <returns>List of SpaceshipUserEventBase objects</returns>
        public IReadOnlyList<SpaceshipUserEventBase> Build()
        {
            if (_events.Count == 0)
            {
                throw new InvalidOperationException(
                    "Cannot call Build() on empty set of events. Call With...Event() first");
            }

            // Checked after the empty check, so a builder with events but no StartSegment or
            // ForSegment still fails here.
            if (_segmentId == null || _segmentName == null)
            {
                throw new InvalidOperationException("Cannot build events with null segment id or name. " +
                    "Possibly a bug where event is built without calling StartSegment or ForSegment operations first.");
            }

            // Stores the next free sequence number, e.g. start took 1 and a custom event 2, so 3
            // is cached for the next ForSegment.
            _cache.UpdateSeqNum(_segmentId, _currentSeqNum);

            if (HasEndEvent)
            {
                // Guards against a second builder ending the same segment after the first already
                // built its end event.
                if (_cache.IsSegmentFinished(_segmentId))
                {
                    throw new InvalidOperationException($"Segment with id {_segmentId} was already built with end event. " +
                        $"This possibly indicates a bug where multiple built events from End or EndAbort are called for the same segment.");
                }
    

                // The name and state are dropped but the id stays in the finished set, so the name
                // can be started again with a new id.
                _cache.RemoveSegment(_segmentName);
                _cache.MarkSegmentAsFinished(_segmentId);
            }

            // Returns the live list; Build does not reset it, so calling it again returns and
            // rebuilds the same events.
            return _events;
        }

        private bool IsEndEvent(SpaceshipUserEventBase evt)
        {
            SpaceshipSegmentEvent seg = evt as SpaceshipSegmentEvent;

            if (seg == null)
            {
                return false;
            }

            return seg.event_type == SpaceshipEventType.End.Value ||
                    seg.event_type == SpaceshipEventType.EndAbort.Value;
        }

        /// <summary>
        /// True only when both the state and the name mapping existed and were removed.
        /// </summary>
        public bool TryFlushSegmentData(string segmentName)
        {
            return _cache.RemoveSegment(segmentName);
        }
    }
}

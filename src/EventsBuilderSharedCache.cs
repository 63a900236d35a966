/*
 * Keeps segment state across EventsBuilder instances. A name maps to its latest segment id, each
 * id maps to its type, settings and next sequence number, and ids whose end event was built are
 * remembered. StartSegment adds a segment and ForSegment reads it back, while Build with an end
 * event removes the name and state but records the id as finished.
 */
using System.Collections.Generic;
using BeatSaber.Analytics.Gameplay.Events;

namespace BeatSaber.Analytics.Gameplay
{
    internal class SegmentState
    {
        public SpaceshipSegmentType Type;
        public SpaceshipSegmentEventSettingsField Settings = null;
        /// <summary>
        /// Next sequence number to hand out; StartSegment stores 2 here after its start event takes
        /// 1.
        /// </summary>
        public int SeqNum;

        public SegmentState(SpaceshipSegmentType type)
        {
            Type = type;
        }
    }

    internal class EventsBuilderSharedCache
    {
        // maps segment name to a segment id
        private readonly Dictionary<string, string> _segmentNameToId = new Dictionary<string, string>();

        // contains ids of all segments where end event was build via a final call to Build
        private readonly HashSet<string> _finishedSegmentIds = new HashSet<string>();

        private readonly Dictionary<string, SegmentState> _segmentIdToState = new Dictionary<string, SegmentState>();

        public void Clear()
        {
            _segmentNameToId.Clear();
            _finishedSegmentIds.Clear();
            _segmentIdToState.Clear();
        }

        public void AddSegment(string segmentId, string segmentName,
            SpaceshipSegmentType type, SpaceshipSegmentEventSettingsField settings)
        {
            // Overwrites any earlier mapping for the same name, so only the latest segment with
            // that name can be reached.
            _segmentNameToId[segmentName] = segmentId;
            _segmentIdToState[segmentId] = new SegmentState(type)
            {
                Settings = settings
            };
        }

        public bool TryGetSegmentId(string segmentName, out string segmentId)
        {
            return _segmentNameToId.TryGetValue(segmentName, out segmentId);
        }

        public bool IsSegmentFinished(string segmentId)
        {
            return _finishedSegmentIds.Contains(segmentId);
        }

        public SegmentState GetSegmentState(string segmentId)
        {
            _segmentIdToState.TryGetValue(segmentId, out var result);
            return result;
        }

        public void UpdateSeqNum(string segmentId, int seqNum)
        {
            // Throws KeyNotFoundException for an id with no state, for example one that has
            // already been removed.
            _segmentIdToState[segmentId].SeqNum = seqNum;
        }

        public void UpdateSettings(string segmentId, SpaceshipSegmentEventSettingsField settings)
        {
            var state = GetSegmentState(segmentId);
            if (state == null)
            {
                return;
            }
            state.Settings = settings;
        }

        public bool RemoveSegment(string segmentName)
        {
            bool statesRemoved = false;
            // State is removed first, and the name is removed only if that state existed. A name
            // whose state is already gone therefore stays mapped, and the call returns false.
            if (TryGetSegmentId(segmentName, out var segmentId))
            {
                // Remove the segment states
                statesRemoved = _segmentIdToState.Remove(segmentId);
            }

            return statesRemoved && _segmentNameToId.Remove(segmentName);
        }

        public void MarkSegmentAsFinished(string segmentId)
        {
            // Only Clear empties this set, so finished ids otherwise accumulate.
            _finishedSegmentIds.Add(segmentId);
        }
    }
}

/*
 * Base of the segment, metric and custom events, holding the segment id, sequence number, and
 * session, user and app identity.
 */
using OSCE.Analytics;

namespace BeatSaber.Analytics.Gameplay.Events
{
    public class SpaceshipUserEventBase : BaseAnalyticsEvent
    {
        public string seg_id;
        public ulong? app_id;
        public string session_id;
        public long? user_rid;
        public string user_type;
        public int? seq_num;

        public override IDType GetIDType()
        {
            return IDType.PlatformRIDPropertyName;
        }

        /// <summary>
        /// user_rid comes from long.Parse of the platform RID string, which throws for text that is
        /// not a whole number within long's range.
        /// </summary>
        public override void ApplyBasicFields(AnalyticsManager manager)
        {
            base.ApplyBasicFields(manager);
            session_id = manager.GetSessionId();
            user_rid = long.Parse(manager.GetPlatformRID());
            app_id = SpaceshipGlobalFields.appId;
            user_type = SpaceshipGlobalFields.userType;
        }

        /// <summary>
        /// Only seg_id is reset, to an empty string; every other field keeps its value.
        /// </summary>
        public override void ReturnEventToPool()
        {
            seg_id = "";
        }
    }
}

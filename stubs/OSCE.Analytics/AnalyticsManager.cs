// Stand-in for the analytics client's manager: writes each event as one line of JSON to a writer in
// place of posting it to the analytics service.
using System;
using System.IO;
using Newtonsoft.Json;

namespace OSCE.Analytics
{
    public class AnalyticsManager
    {
        private readonly string _sessionId = Guid.NewGuid().ToString();
        private readonly string _platformRID;
        private readonly TextWriter _writer;

        /// <param name="platformRID">The platform user id, as the platform hands it over</param>
        public AnalyticsManager(string platformRID, TextWriter writer)
        {
            _platformRID = platformRID;
            _writer = writer;
        }

        public string GetSessionId()
        {
            return _sessionId;
        }

        public string GetPlatformRID()
        {
            return _platformRID;
        }

        public void SendEvent(BaseAnalyticsEvent analyticsEvent)
        {
            analyticsEvent.ApplyBasicFields(this);
            _writer.WriteLine(JsonConvert.SerializeObject(analyticsEvent));
        }
    }
}

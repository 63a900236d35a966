/*
 * Runs the gameplay analytics dispatcher as a console program. The first argument is the app id,
 * the second is the platform user id, and any further arguments name features to switch on. Each
 * input line is split at its first space into a verb and a JSON body. The body is deserialized and
 * passed to the matching beatmapAttempt method, and the resulting events are written to standard
 * output.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using BeatSaber.Analytics.Gameplay;
using BeatSaber.Analytics.Gameplay.EventSenders;
using BeatSaber.FeatureFlags;
using Newtonsoft.Json;
using OSCE.Analytics;

namespace Example
{
    /// <summary>
    /// Plays the host's part: creates the dispatcher and initializes it as the container does, then
    /// reads "start|finish|abort &lt;json&gt;" lines and calls beatmapAttempt as the game does.
    /// </summary>
    public static class Program
    {
        public static async Task Main(string[] args)
        {
            var appId = ulong.Parse(args[0]);
            var manager = new AnalyticsManager(args[1], Console.Out);
            // Enum.Parse throws on any name that Feature lacks. Passing GameplayAnalytics is what
            // gets real senders rather than silent ones.
            var flags = new LocalFeatureFlagService(args.Skip(2).Select(Enum.Parse<Feature>));
            var dispatcher = new GameplayEventsDispatcher(flags, manager, appId);
            // Initialize runs before InitializeAsync, the same order the tests use, and the
            // senders are read only after both.
            dispatcher.Initialize();
            await dispatcher.InitializeAsync();

            string line;
            while ((line = Console.ReadLine()) != null)
            {
                var parts = line.Split(' ', 2);
                // Unknown verbs are ignored. A verb with no body leaves parts with one element, so
                // parts[1] throws.
                switch (parts[0])
                {
                    case "start":
                        dispatcher.beatmapAttempt.SendStartedLevel(JsonConvert.DeserializeObject<GameAnalyticsBeatmapLevelData>(parts[1]));
                        break;
                    case "finish":
                        dispatcher.beatmapAttempt.SendFinishedLevel(JsonConvert.DeserializeObject<GameAnalyticsBeatmapAttemptEventData>(parts[1]));
                        break;
                    case "abort":
                        dispatcher.beatmapAttempt.SendAbortedLevel(JsonConvert.DeserializeObject<GameAnalyticsBeatmapLevelData>(parts[1]));
                        break;
                }
            }
        }
    }
}

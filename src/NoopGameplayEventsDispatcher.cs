/*
 * A dispatcher that does nothing. Initialization completes at once, and each property returns a
 * no-op sender created once per instance.
 */
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using BeatSaber.Analytics.Gameplay.EventSenders;

namespace BeatSaber.Analytics.Gameplay
{
    public class NoopGameplayEventsDispatcher : IGameplayEventsDispatcher
    {
        public Task InitializeAsync()
        {
            return Task.CompletedTask;
        }

        public IBeatmapAttemptEventSender beatmapAttempt { get; } = new NoopBeatmapAttemptEventSender();
        public IBlockLevelGameplayEventSender blockLevel { get; } = new NoopBlockLevelGameplayEventSender();
        public IHMDSessionEventSender hmdSession { get; } = new NoopHMDSessionEventSender();
    }
}

/*
 * What a host reads from once InitializeAsync has completed: one sender for each event family,
 * either real or silent according to the feature flags.
 */
using System.Threading.Tasks;
using BeatSaber.Analytics.Gameplay.EventSenders;

namespace BeatSaber.Analytics.Gameplay
{
    public interface IGameplayEventsDispatcher
    {
        Task InitializeAsync();
        IBeatmapAttemptEventSender beatmapAttempt { get; }
        IBlockLevelGameplayEventSender blockLevel { get; }
        IHMDSessionEventSender hmdSession { get; }
    }
}

/*
 * Exposes the three gameplay event senders. They start as no-op senders and are replaced by
 * working ones once initialization finds the GameplayAnalytics feature enabled. Initialize and
 * InitializeAsync store the initialization task, and later calls reuse it.
 */
using System.Threading.Tasks;
using BeatSaber.Analytics.Gameplay.Events;
using BeatSaber.Analytics.Gameplay.EventSenders;
using BeatSaber.FeatureFlags;
using Zenject;
using OSCE.Analytics;

namespace BeatSaber.Analytics.Gameplay
{
    public class GameplayEventsDispatcher : IGameplayEventsDispatcher, IInitializable
    {
        private readonly IFeatureFlagService _featureFlags;
        private readonly AnalyticsManager _analyticsManager;
        private Task _initializationTask;

        public GameplayEventsDispatcher(IFeatureFlagService featureFlags, AnalyticsManager analyticsManager, ulong appId)
        {
            _featureFlags = featureFlags;
            _analyticsManager = analyticsManager;
            // Stored globally, so every event's app_id carries it, including events from senders
            // created later.
            SpaceshipGlobalFields.SetGlobalAppID(appId);

            // The no-op senders let callers use these properties before initialization, or without
            // it.
            this.beatmapAttempt = new NoopBeatmapAttemptEventSender();
            blockLevel = new NoopBlockLevelGameplayEventSender();
            hmdSession = new NoopHMDSessionEventSender();
        }

        public IBeatmapAttemptEventSender beatmapAttempt { get; private set; }
        public IBlockLevelGameplayEventSender blockLevel { get; private set; }
        public IHMDSessionEventSender hmdSession { get; private set; }

        public void Initialize()
        {
            // Starts initialization without awaiting it and keeps the task, so InitializeAsync can
            // await the same work.
            if (_initializationTask == null)
            {
                _initializationTask = InitializeAsync();
            }
        }

        public async Task InitializeAsync()
        {
            if (_initializationTask == null)
            {
                _initializationTask = InitializeInternalAsync();
            }

            await _initializationTask;
        }

        private async Task InitializeInternalAsync()
        {
            if (_initializationTask != null)
            {
                await _initializationTask;
                return;
            }

            // With the flag off, the no-op senders stay in place. The three real senders share one
            // factory and therefore one segment cache.
            if (await _featureFlags.IsFeatureEnabledAsync(Feature.GameplayAnalytics))
            {
                var factory = new EventsBuilderFactory();
                this.beatmapAttempt = new BeatmapAttempt(_analyticsManager, factory);
                blockLevel = new BlockLevelGameplayEventSender(_analyticsManager, factory);
                hmdSession = new HMDSessionEventSender(_analyticsManager, factory, HMDDeviceDetector.DetectHMDPlatform());
            }
        }
    }
}

// Stand-in for the game's remote feature flags: made with the features that are on.
using System.Collections.Generic;
using System.Threading.Tasks;

namespace BeatSaber.FeatureFlags
{
    public class LocalFeatureFlagService : IFeatureFlagService
    {
        private readonly HashSet<Feature> _enabledFeatures;

        public LocalFeatureFlagService(IEnumerable<Feature> enabledFeatures)
        {
            _enabledFeatures = new HashSet<Feature>(enabledFeatures);
        }

        public Task<bool> IsFeatureEnabledAsync(Feature feature)
        {
            return Task.FromResult(_enabledFeatures.Contains(feature));
        }
    }
}

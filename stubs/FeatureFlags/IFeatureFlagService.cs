// Stand-in for the game's feature-flag service interface.
using System.Threading.Tasks;

namespace BeatSaber.FeatureFlags
{
    public interface IFeatureFlagService
    {
        Task<bool> IsFeatureEnabledAsync(Feature feature);
    }
}

// Stand-in for the game's feature-flag service: the features it knows.
namespace BeatSaber.FeatureFlags
{
    public enum Feature
    {
        GameplayAnalytics
    }
}

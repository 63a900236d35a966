/*
 * Holds values stamped on every event. The app id is stored by GameplayEventsDispatcher's
 * constructor and is 0 before that, the build version is read from Application.version on each
 * access, and the user type is fixed.
 */
using Application = UnityEngine.Application;

namespace BeatSaber.Analytics.Gameplay.Events
{
    internal static class SpaceshipGlobalFields
    {
        [DoesNotRequireDomainReloadInit]
        private static ulong _appId = 0;
        public static void SetGlobalAppID(ulong appId)
        {
            _appId = appId;
        }

        public static string buildVersion => Application.version;
        public static ulong appId => _appId;
        public static string userType => "public";
    }
}

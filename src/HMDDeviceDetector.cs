using UnityEngine;
using Zenject;

namespace BeatSaber.Analytics.Gameplay
{
    public static class HMDDeviceDetector
    {
        [DoesNotRequireDomainReloadInit]
        private static string _osVersion;
        [DoesNotRequireDomainReloadInit]
        private static string _osBuildNumber;

        /// <summary>
        /// Returns the OS version.
        /// </summary>
        /// <returns></returns>
        public static string GetOSVersion()
        {
            EnsureOSBuildInfoCached();
            return _osVersion;
        }

        /// <summary>
        /// Returns the OS build number.
        /// </summary>
        /// <returns></returns>
        public static string GetOSBuildNumber()
        {
            EnsureOSBuildInfoCached();
            return _osBuildNumber;
        }

        /// <summary>
        /// Runs once: after the first call both fields are non-null empty strings and stay so.
        /// </summary>
        private static void EnsureOSBuildInfoCached()
        {
            if (_osBuildNumber != null)
            {
                return;
            }

            _osVersion = "";
            _osBuildNumber = "";
        }

        /// <summary>
        /// Returns the platform head-mounted device name e.g. SteamVR.
        /// </summary>
        public static string DetectHMDPlatform()
        {
            return "SteamVR";
        }
    }
}

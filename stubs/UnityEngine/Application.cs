// Stand-in for the Unity engine's Application: the version is the running program's own.
using System.Reflection;

namespace UnityEngine
{
    public static class Application
    {
        public static string version => Assembly.GetEntryAssembly()?.GetName().Version?.ToString();
    }
}

// Stand-in for the Unity engine's Debug: writes warnings to standard error instead of the engine's console.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void LogWarning(object message)
        {
            Console.Error.WriteLine(message);
        }
    }
}

// Stand-in for Unity's Debug: logs go to stdout, warnings and errors to stderr.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.Error.WriteLine("Warning: " + message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine("Error: " + message);
        }

        public static void LogException(Exception e)
        {
            Console.Error.WriteLine("Exception: " + e);
        }

        // Pauses the editor; there is none here.
        public static void Break()
        {
        }
    }
}

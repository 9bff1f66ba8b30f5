// Stand-in for UnityEngine.Debug: the log goes to the console's error stream.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.Error.WriteLine("Warning: " + message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine("Error: " + message);
        }

        public static void LogException(Exception exception)
        {
            Frames.Errors.Add(exception);
            Console.Error.WriteLine("Exception: " + exception);
        }
    }
}

// Stand-in for UnityEngine.Application, RuntimePlatform, Time, Debug and RenderSettings: the members
// the game's scripts call. The game runs as on its own platform, Android.
using System;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        IPhonePlayer,
        Android,
    }

    public static class Application
    {
        public static int targetFrameRate = 30;

        public static RuntimePlatform platform
        {
            get { return RuntimePlatform.Android; }
        }
    }

    public static class Time
    {
        public static float deltaTime
        {
            get { return Engine.DeltaTime; }
        }

        public static float time
        {
            get { return (float)Engine.time; }
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine("error: " + message);
        }
    }

    public static class RenderSettings
    {
        public static float fogStartDistance;
        public static float fogEndDistance;
        public static Color fogColor;
    }
}

// Stand-in for UnityEngine's Time, Input, Screen, Application and Debug: plain values the host sets, logs to stderr (Unity can't be had here).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime
        {
            // Always the fixed PlayerLoop.FrameTime of 0.02 s in this stub, unlike Unity, which
            // reports the measured duration of the last frame.
            get { return PlayerLoop.FrameTime; }
        }

        public static float realtimeSinceStartup
        {
            // Simulated here as frame count times 0.02 since PlayerLoop.Reset, unlike Unity, which
            // reads a real clock that keeps running between frames.
            get { return (float)PlayerLoop.Now; }
        }

        public static int frameCount
        {
            get { return PlayerLoop.Frame; }
        }
    }

    public enum KeyCode
    {
        Escape = 27,
    }

    public enum DeviceOrientation
    {
        Unknown = 0,
        Portrait = 1,
        PortraitUpsideDown = 2,
    }

    public enum ScreenOrientation
    {
        Portrait = 1,
        LandscapeLeft = 3,
        AutoRotation = 5,
    }

    public enum RuntimePlatform
    {
        WindowsEditor = 7,
        WindowsPlayer = 2,
        Android = 11,
    }

    // Settable by the host: PressKey makes GetKeyDown true during the next frame only.
    public static class Input
    {
        static HashSet<KeyCode> sPressed = new HashSet<KeyCode>();
        static HashSet<KeyCode> sDown = new HashSet<KeyCode>();

        /// <summary>
        /// Settable by the host in this stub, whereas Unity's acceleration and deviceOrientation
        /// are read-only sensor values.
        /// </summary>
        public static Vector3 acceleration { get; set; }

        public static DeviceOrientation deviceOrientation { get; set; }

        public static bool GetKeyDown(KeyCode key)
        {
            return sDown.Contains(key);
        }

        public static void PressKey(KeyCode key)
        {
            sPressed.Add(key);
        }

        internal static void BeginFrame()
        {
            sDown = sPressed;
            sPressed = new HashSet<KeyCode>();
        }

        internal static void EndFrame()
        {
            sDown.Clear();
        }

        internal static void Reset()
        {
            sPressed.Clear();
            sDown.Clear();
            acceleration = Vector3.zero;
            deviceOrientation = DeviceOrientation.Unknown;
        }
    }

    public static class Screen
    {
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;

        public static bool autorotateToPortrait { get; set; } = true;

        public static bool autorotateToPortraitUpsideDown { get; set; } = true;

        public static bool autorotateToLandscapeLeft { get; set; } = true;

        public static bool autorotateToLandscapeRight { get; set; } = true;

        internal static void Reset()
        {
            orientation = ScreenOrientation.Portrait;
            autorotateToPortrait = true;
            autorotateToPortraitUpsideDown = true;
            autorotateToLandscapeLeft = true;
            autorotateToLandscapeRight = true;
        }
    }

    public static class Application
    {
        public static string identifier { get; set; } = "com.valravik.poker";

        public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;

        internal static void Reset()
        {
            identifier = "com.valravik.poker";
            platform = RuntimePlatform.Android;
        }
    }

    // Every message goes to standard error (never to standard output).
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
            Console.Error.WriteLine(exception);
        }
    }
}

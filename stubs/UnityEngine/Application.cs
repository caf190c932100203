// Stand-in for UnityEngine.Application: paths, platform and the log event; the host sets the data folder.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        private static string sPersistentDataPath;

        public static event LogCallback logMessageReceived;

        public static string persistentDataPath
        {
            get
            {
                if (sPersistentDataPath == null)
                {
                    // Defaults to a folder under the system temp path, not Unity's per-app data
                    // folder.
                    sPersistentDataPath = Path.Combine(Path.GetTempPath(), "game-data");
                }
                Directory.CreateDirectory(sPersistentDataPath);
                return sPersistentDataPath;
            }
            internal set { sPersistentDataPath = value; }
        }

        public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;

        public static bool isPlaying
        {
            get { return true; }
        }

        public static bool isMobilePlatform
        {
            get { return platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer; }
        }

        public static string version { get; set; } = "1.0.0";

        public static string identifier { get; set; } = "com.game.football";

        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

        public static void OpenURL(string url)
        {
            // Only prints the address; nothing is opened.
            Console.WriteLine("OpenURL: " + url);
        }

        public static void Quit()
        {
            // Only prints; the process keeps running.
            Console.WriteLine("Application.Quit");
        }

        internal static void RaiseLog(string condition, string stackTrace, LogType type)
        {
            logMessageReceived?.Invoke(condition, stackTrace, type);
        }
    }
}

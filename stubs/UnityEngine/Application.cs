// Stand-in for UnityEngine's Application, Screen and Debug (Unity is not available here).
// Settings: GAME_DATA_PATH (persistentDataPath), GAME_LANGUAGE (systemLanguage, a SystemLanguage name).
// Scenes are the ones the host registered with Engine.RegisterScene.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        static string dataFolder;

        /// <summary>GAME_DATA_PATH, else "save" under the current directory; created when missing. Settable for tests.</summary>
        public static string persistentDataPath
        {
            get
            {
                if (dataFolder == null)
                {
                    string env = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
                    dataFolder = string.IsNullOrEmpty(env) ? Path.Combine(Directory.GetCurrentDirectory(), "save") : env;
                }
                Directory.CreateDirectory(dataFolder);
                return dataFolder;
            }
            set { dataFolder = value; }
        }

        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static bool isEditor { get { return false; } }

        public static SystemLanguage systemLanguage { get; set; } =
            Enum.TryParse(Environment.GetEnvironmentVariable("GAME_LANGUAGE"), true, out SystemLanguage lang) ? lang : SystemLanguage.English;

        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static int targetFrameRate { get; set; } = -1;
        public static int loadedLevel { get; internal set; }

        public static void LoadLevel(string name)
        {
            int index = Engine.SceneIndex(name);
            if (index < 0) Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been registered.");
            else Engine.RequestScene(index);
        }

        /// <summary>Progress climbs to 0.9 over 9 frames; then, once allowSceneActivation is true, the scene switches and isDone is set.</summary>
        public static AsyncOperation LoadLevelAsync(int index)
        {
            if (index < 0 || index >= Engine.SceneCount)
            {
                Debug.LogError("Level " + index + " couldn't be loaded because it has not been registered.");
                return null;
            }
            return Engine.RequestSceneAsync(index);
        }

        public static void OpenURL(string url) { Console.Out.WriteLine("[OpenURL] " + url); }

        public static void Quit()
        {
            Console.Out.WriteLine("[Quit]");
            Engine.quitRequested = true;
        }
    }

    public enum RuntimePlatform { Android = 11 }

    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English,
        Estonian, Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian,
        Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian,
        Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified,
        ChineseTraditional, Unknown,
    }

    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork = 2 }

    public static class Screen
    {
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 720;
        public static int sleepTimeout { get; set; }
    }

    /// <summary>Prints to standard output with a prefix per kind: "[Log] ", "[Warning] ", "[Error] ", "[Exception] ".</summary>
    public static class Debug
    {
        public static bool isDebugBuild { get { return true; } }

        static string Text(object message) { return message == null ? "Null" : message.ToString(); }

        public static void Log(object message) { Console.Out.WriteLine("[Log] " + Text(message)); }
        public static void LogError(object message) { Console.Out.WriteLine("[Error] " + Text(message)); }

        /// <summary>The exception's type and message, and the top of its stack.</summary>
        public static void LogException(Exception exception)
        {
            string top = exception.StackTrace?.Split('\n')[0].Trim() ?? "";
            Console.Out.WriteLine("[Exception] " + exception.GetType().Name + ": " + exception.Message + (top.Length > 0 ? "\n  " + top : ""));
        }
    }
}

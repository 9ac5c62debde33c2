// Stand-in for Unity's Time: the engine loop's clock (1/30 s frames, scaled by timeScale); Screen;
// Application (its data folder kept between launches).
namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float timeScale { get; set; } = 1f;
        public static float fixedDeltaTime { get; set; } = 0.02f;

        internal static void Reset()
        {
            deltaTime = unscaledDeltaTime = time = realtimeSinceStartup = 0f;
            frameCount = 0;
            timeScale = 1f;
            fixedDeltaTime = 0.02f;
        }
    }

    public static class Screen
    {
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 720;
        public static int sleepTimeout { get; set; } = -2;
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
        public static bool autorotateToLandscapeLeft { get; set; } = true;
        public static bool autorotateToLandscapeRight { get; set; } = true;
        public static bool autorotateToPortrait { get; set; }
        public static bool autorotateToPortraitUpsideDown { get; set; }
    }

    public static class Application
    {
        static string persistent;

        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static bool isPlaying { get { return true; } }
        public static int targetFrameRate { get; set; } = -1;
        public static string dataPath { get { return System.AppContext.BaseDirectory.TrimEnd('/', '\\'); } }

        // The game's data folder, kept between launches: ZOMBIE_RACING_DATA where set, else ZombieRacing in the user's
        // local application data folder; a test chooses its own.
        public static string persistentDataPath
        {
            get
            {
                if (persistent == null)
                    persistentDataPath = System.Environment.GetEnvironmentVariable("ZOMBIE_RACING_DATA")
                        ?? System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData), "ZombieRacing");
                return persistent;
            }
            set { persistent = value; if (value != null) System.IO.Directory.CreateDirectory(value); }
        }

        // What the game asked of the player: quit count and the last URL opened.
        public static int QuitCount { get; set; }
        public static string LastOpenedURL { get; set; }
        public static void Quit() { QuitCount++; }
        public static void OpenURL(string url) { LastOpenedURL = url; }
    }
}

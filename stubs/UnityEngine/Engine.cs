// A stand-in for Unity's input, time, log, application and scenes, not Unity: only what the game's scripts and the example call.
using System;

namespace UnityEngine
{
    public enum KeyCode
    {
        W,
        A,
        S,
        D,
        UpArrow,
        DownArrow,
        LeftArrow,
        RightArrow,
        Escape
    }

    public static class Input
    {
        internal static KeyCode[] keysDown = Array.Empty<KeyCode>();

        // True in the frame in which that key went down.
        public static bool GetKeyDown(KeyCode key) => Array.IndexOf(keysDown, key) >= 0;
    }

    public static class Time
    {
        public static float timeScale = 1;

        // A fixed frame, so that a run repeats exactly.
        public static float deltaTime => 0.02f * timeScale;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    public static class Application
    {
        // Set when the game asks to quit; the host ends then.
        public static bool quitRequested;

        public static void Quit()
        {
            quitRequested = true;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    public static class SceneManager
    {
        // The build settings' scene names in order, and what fills a scene once loaded: the host's to set.
        public static string[] scenesInBuild = Array.Empty<string>();
        public static Action<Scene> sceneLoaded;
        private static Scene activeScene;

        public static Scene GetActiveScene() => activeScene;

        public static void LoadScene(int sceneBuildIndex)
        {
            LoadScene(scenesInBuild[sceneBuildIndex]);
        }

        // Drops the current scene's objects and makes that scene the active one.
        public static void LoadScene(string sceneName)
        {
            // The load happens at once, within this call. Unity finishes a LoadScene in the next
            // frame.
            GameObject.scene.Clear();
            activeScene = new Scene { name = sceneName, buildIndex = Array.IndexOf(scenesInBuild, sceneName) };
            sceneLoaded?.Invoke(activeScene);
        }
    }
}
